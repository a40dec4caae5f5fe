/*
 * Brings in, on request, the maintenance jobs linked to one document folder and keeps them in this
 * observable list. LoadListing records that loading was attempted, shows busy around the
 * planned-maintenance service call, and wraps each returned job in a view model.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using System.Linq;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.DocumentManager.Interface;

namespace EvraTo.Framework.Common.Module.ViewModel.DocumentManager
{
    public class DocManLinkedJobDetailCollection : SpecialisedObservableCollection<DocManLinkedJobDetailResponseViewModel>, IDocManLinkedModuleDetailList
    {
        /// <summary>
        /// The document folder whose links are listed; the service is called with this value.
        /// </summary>
        private string _dmfId = string.Empty;

        /// <summary>
        /// Turned on when LoadListing starts, before the service call, whatever its outcome.
        /// </summary>
        private bool _isInitialized = false;

        public bool IsInitialized => _isInitialized;

        public DocManLinkedJobDetailCollection(INavigationContext navigationContext, string dmfId) : base(navigationContext)
        {
            _dmfId = dmfId;
        }

        public async Task LoadListing()
        {
            _isInitialized = true;
            var response = new List<DocManLinkedJobDetailResponse>();
            AddIsBusy();
            // Cancellation is swallowed and leaves the empty list in place. The busy state is
            // removed on every path, including when a different exception propagates.
            try
            {
                response = await VMService.DataService.VesselPMSService.GetDocManLinkedJobsDetail(_dmfId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // An absent or empty result adds no rows.
            if (response != null && response.Any())
            {
                AddRange(response.Select(x => new DocManLinkedJobDetailResponseViewModel(x, NavigationContext)));
            }
        }
    }
}
