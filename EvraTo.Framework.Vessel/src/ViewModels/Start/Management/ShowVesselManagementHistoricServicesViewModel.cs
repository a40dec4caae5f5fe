/*
 * Loads the office management service history for one vessel and exposes it as HistoryList.
 * RefreshAsync takes the vessel ID and the other required ID from a VesselListParameter and then
 * runs the fetch under a fresh cancellation token. GetRequest builds the filter and returns null
 * when either ID is blank; in that case the service is not called. HistoryList is always replaced
 * with a new collection, which is empty when there is no request, no data or the load is
 * cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using ViewModelBase = EvraTo.Framework.Common.Module.ViewModelBase;
using System.Threading;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Management
{
    public class ShowVesselManagementHistoricServicesViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Both IDs are kept between refreshes, so a call with a different parameter type reuses
        /// the ones from the last VesselListParameter.
        /// </summary>
        private string _vesselId;
        private string _welnerenId;
        #region Properties
        private SpecialisedObservableCollection<ViewModelBase.VesselManagementOfficeHistoryResponseViewModel> _historyList;
        public SpecialisedObservableCollection<ViewModelBase.VesselManagementOfficeHistoryResponseViewModel> HistoryList
        {
            get { return _historyList; }
            set { Set(() => HistoryList, ref _historyList, value); }
        }
        #endregion Properties

        #region Constructors
        public ShowVesselManagementHistoricServicesViewModel()
            : base("View History", "View History", null)
        {
        }
        #endregion Constructors
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter is VesselListParameter)
            {
                var param = parameter as VesselListParameter;
                _vesselId = param.VesselId;
                _welnerenId = param.WelnerenId;
            }
            // The previous token is released before a new one is created, so each refresh runs
            // under its own token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            await GetVesselManagementServiceHistory(token);
        }
        private async Task GetVesselManagementServiceHistory(CancellationToken token)
        {
            AddIsBusy();
            var request = GetRequest();
            List<Framework.Common.Model.Marine.VesselManagementOfficeHistoryResponse> result = null;
            try
            {
                // A null request skips the service call, and result stays null.
                if (request != null)
                {
                    result = await VMService.DataService.SSMarineAPI.GetVesselManagementOfficeHistory(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                // Each refresh builds a new collection instead of updating the existing one, so
                // the setter raises a change for HistoryList.
                HistoryList = new SpecialisedObservableCollection<ViewModelBase.VesselManagementOfficeHistoryResponseViewModel>(NavigationContext, result.Select(x => new ViewModelBase.VesselManagementOfficeHistoryResponseViewModel(x, NavigationContext)));
            }
            else
            {
                // Empty rather than null, so views bound to HistoryList always have a collection.
                HistoryList = new SpecialisedObservableCollection<ViewModelBase.VesselManagementOfficeHistoryResponseViewModel>(NavigationContext);
            }
        }

        private Common.Model.Marine.VesselManagementOfficeHistoryRequest GetRequest()
        {
            // Both VesselId and WelnerenId are required; a blank one gives a null request.
            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_welnerenId))
            {
                // The ServiceOnVessel event type is converted to its key value and sent as the
                // only excluded event type, alongside the Office service type filter.
                var vmsshValue = EnumsHelper.GetKeyValue<ManagementServiceHistoryEventType>(ManagementServiceHistoryEventType.ServiceOnVessel);
                return new Common.Model.Marine.VesselManagementOfficeHistoryRequest {
                    VesselId = _vesselId,
                    WelnerenId = _welnerenId,
                    VlkIdServiceType = EnumsHelper.GetKeyValue(ManagementHistoryServiceType.Office),
                    EventTypeIdsToExclude = new List<string> { vmsshValue }
                };
            }
            else return null;
        }
        public override void Cleanup()
        {
            if(_historyList != null)
            {
                // Cleans up the collection that was assigned last and clears the field before the
                // base cleanup.
                _historyList.Cleanup();
                _historyList = null;
            }
            base.Cleanup();
        }
    }
}
