/*
 * Fills this observable list, on request, with the guidance documents linked to one document
 * folder. LoadListing flags initialisation first, keeps a busy indicator raised while the
 * maintainer service is awaited, and then converts each returned record into a view model.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.MarineMaintenance.DocumentMaintainer;
using EvraTo.Framework.Common.DataServiceContracts.Custom.MarineDocumentMaintainer;
using System.Linq;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.DocumentManager.Interface;

namespace EvraTo.Framework.Common.Module.ViewModel.DocumentManager
{
    public class DocManLinkedGuidanceDocDetailCollection : SpecialisedObservableCollection<DocManLinkedGuidanceDocDetailResponseViewModel>, IDocManLinkedModuleDetailList
    {
        /// <summary>
        /// The document folder whose links are listed; the service is called with this value.
        /// </summary>
        private string _dmfId = string.Empty;

        /// <summary>
        /// Set at the start of LoadListing, so it also reads true after a cancelled or failed load.
        /// </summary>
        private bool _isInitialized = false;

        public bool IsInitialized => _isInitialized;

        public DocManLinkedGuidanceDocDetailCollection(INavigationContext navigationContext, string dmfId) : base(navigationContext)
        {
            _dmfId = dmfId;
        }

        public async Task LoadListing()
        {
            _isInitialized = true;
            var response = new List<DocManLinkedGuidanceDocDetailResponse>();
            AddIsBusy();
            // A cancelled request is ignored and yields no rows. Any other exception leaves the
            // method after the busy indicator is cleared in the finally block.
            try
            {
                response = await VMService.DataService.MaintainerService.GetDocManLinkedGuidanceDocsDetail(_dmfId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // Guarding against null keeps a missing response from throwing in the conversion step.
            if (response != null && response.Any())
            {
                AddRange(response.Select(x => new DocManLinkedGuidanceDocDetailResponseViewModel (x, NavigationContext)));
            }
        }
    }
}
