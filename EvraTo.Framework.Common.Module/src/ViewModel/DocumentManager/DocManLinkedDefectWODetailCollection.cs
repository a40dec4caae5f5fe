/*
 * Fetches, on request, the defect work orders linked to one document folder and fills this
 * observable list with them. LoadListing marks the list initialised, shows busy during the core
 * API call, and appends a view model per returned record.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.DefectManager;
using EvraTo.Framework.Common.DataServiceContracts.Custom.DefectManager;
using EvraTo.Framework.Common.Services;
using System.Linq;
using EvraTo.Framework.Common.Model.DocumentManager.Interface;

namespace EvraTo.Framework.Common.Module.ViewModel.DocumentManager
{
    public class DocManLinkedDefectWODetailCollection : SpecialisedObservableCollection<DocManLinkedDefectWODetailResponseViewModel>, IDocManLinkedModuleDetailList
    {
        /// <summary>
        /// The document folder whose links are listed; the service is called with this value.
        /// </summary>
        private string _dmfId = string.Empty;

        /// <summary>
        /// Becomes true as soon as LoadListing begins, even if the call is later cancelled or
        /// fails.
        /// </summary>
        private bool _isInitialized = false;

        public bool IsInitialized => _isInitialized;

        public DocManLinkedDefectWODetailCollection(INavigationContext navigationContext, string dmfId) : base(navigationContext)
        {
            _dmfId = dmfId;
        }

        public async Task LoadListing()
        {
            _isInitialized = true;
            var response = new List<DocManLinkedDefectWODetailResponse>();
            AddIsBusy();
            // Cancellation leaves the response as an empty list. Other exceptions propagate, but
            // only after the busy flag is removed.
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetDocManLinkedDefectWODetail(_dmfId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // Nothing is appended when the service returns null or no rows.
            if (response != null && response.Any())
            {
                AddRange(response.Select(x => new DocManLinkedDefectWODetailResponseViewModel(x, NavigationContext)));
            }
        }
    }
}
