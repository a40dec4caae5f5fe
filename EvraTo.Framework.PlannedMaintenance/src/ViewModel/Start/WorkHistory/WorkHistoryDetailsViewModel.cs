/*
 * Shows the details of one work history record, chosen by the parameter the screen is navigated to
 * with. RefreshAsync turns that parameter into a navigation parameter, returns early when there is
 * no record to show, and builds a vessel item from the id and name when no vessel object came with
 * it. It then cleans up any previous details view model and creates a new one. The new one loads
 * either the history record or, in the reject view, the work order's last reported work. Cleanup
 * releases that child.
 */
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory
{
    /// <summary>
    /// View model of the work history details screen: reads the work order, history record and
    /// vessel it is opened with and shows that record's details.
    /// </summary>
    public class WorkHistoryDetailsViewModel : BaseNavigationViewModel
    {
        #region Private Fields
        /// <summary>
        /// Owned by this view model: cleaned up before each replacement and in Cleanup.
        /// </summary>
        private WorkOrderDetailsViewModel _workOrderDetails;
        #endregion

        #region Public Properties

        /// <summary>
        /// The details of the history record the screen was opened for.
        /// </summary>
        public WorkOrderDetailsViewModel WorkOrderDetails
        {
            get => _workOrderDetails;
            set => Set(() => WorkOrderDetails, ref _workOrderDetails, value);
        }

        #endregion

        #region Constructor
        public WorkHistoryDetailsViewModel() : base("Maintenance History", "Maintenance History", new ResourceIcon("WorkHistoryGeometry"))
        {
        }
        #endregion

        #region Public Methods

        public async override Task RefreshAsync(object parameter)
        {
            // A parameter that is neither this type nor a string stays null, so the method returns
            // without loading.
            PMSNavigationParameter navigationParam = parameter as PMSNavigationParameter;
            if (navigationParam == null && parameter is string)
            {
                navigationParam = await ViewModelLocator.ParameterTransform.Transform(parameter);
            }
            // Rejecting reported work done opens the work order's last report, which has no history id yet.
            if (navigationParam == null || (string.IsNullOrWhiteSpace(navigationParam.WorkOrderHistoryId) && !navigationParam.IsRejectRWDView))
            {
                return;
            }

            var selectedVessel = navigationParam.SelectedVessel;
            // A vessel item is built only from a non-blank id; with neither object nor id, null is
            // passed on.
            if (selectedVessel == null && !string.IsNullOrWhiteSpace(navigationParam.VesselId))
            {
                selectedVessel = new UserMenuItem()
                {
                    Identifier = navigationParam.VesselId,
                    DisplayText = navigationParam.VesselName,
                    UserMenuItemType = UserMenuItemType.Vessel
                };
            }

            // Releasing the old details first keeps repeated refreshes from leaving earlier
            // children uncleaned.
            if (_workOrderDetails != null)
            {
                _workOrderDetails.Cleanup();
            }
            WorkOrderDetails = new WorkOrderDetailsViewModel(NavigationContext, navigationParam.WorkOrderId, navigationParam.WorkOrderHistoryId, selectedVessel, navigationParam.ScheduleTaskId, null, true, true)
            {
                CbmExternalReportParameters = navigationParam.CbmExternalReportParameters
            };
            // After the guard above, a blank history id here means the reject view, so the last
            // report is loaded instead.
            if (string.IsNullOrWhiteSpace(navigationParam.WorkOrderHistoryId))
            {
                await WorkOrderDetails.RefreshLastReportWorkDoneDetails();
                return;
            }
            await WorkOrderDetails.RefreshWorkOrderDetails();
        }

        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            // The null check keeps a second Cleanup call, or a cleanup before any refresh, from
            // failing.
            if (_workOrderDetails != null)
            {
                _workOrderDetails.Cleanup();
                _workOrderDetails = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
