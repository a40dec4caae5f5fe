/*
 * Lists the work plans awaiting office approval for a fleet, menu type and vessel, and opens the
 * selected plan either read-only or for approval. RefreshAsync stores the navigation values,
 * creates the scroll collection once, then refreshes it and fetches the current user's
 * work-planning detail concurrently. The collection calls back on selection changes so that
 * OfficeApprovalCommand is re-evaluated. Both navigation paths pass the cached user detail and use
 * the selected row to choose between the work-order dialog and the ad hoc job view. Approval also
 * passes a callback that reloads the list after a save.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning
{
    #region Using Directives
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.DataServiceContracts.Custom;
    using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
    using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
    #endregion

    public class PendingOfficeApprovalDialogViewModel : BaseNavigationViewModel
    {
        #region Private Members

        private Action _onSaveAction;
        private string _vesselId;
        private string _fleetId;
        private string _vesselMenuTypeId;
        /// <summary>
        /// Fetched at most once, then reused by both navigation paths; only Cleanup clears it.
        /// </summary>
        private WorkPlanningCurrentUserDetail _userAuthorityDetail;

        #endregion

        #region Commands
        private RelayCommand<WorkPlannedDetailResponseViewModel> _viewAdhocJobCommand;
        private RelayCommand _officeApprovalCommand;

        public RelayCommand<WorkPlannedDetailResponseViewModel> ViewAdhocJobCommand => _viewAdhocJobCommand ?? (_viewAdhocJobCommand = new RelayCommand<WorkPlannedDetailResponseViewModel>(ViewAdhocJob));
        /// <summary>
        /// Built lazily; CanOfficeApprove is re-checked through RaiseCommandChanges whenever the
        /// selection changes.
        /// </summary>
        public RelayCommand OfficeApprovalCommand => _officeApprovalCommand ?? (_officeApprovalCommand = new RelayCommand(OfficeApprove, CanOfficeApprove));

        #endregion

        #region Collections

        private COWPendingOfficeApprovalScrollCollectionViewModel _pendingOfficeApprovalCollection;
        public COWPendingOfficeApprovalScrollCollectionViewModel PendingOfficeApprovalCollection { get => _pendingOfficeApprovalCollection; set => Set(() => PendingOfficeApprovalCollection, ref _pendingOfficeApprovalCollection, value); }

        #endregion

        #region Constructor
        public PendingOfficeApprovalDialogViewModel() : base("Awaiting Office Approval", "Awaiting Office Approval", null)
        {

        }
        #endregion

        #region Public Methods

        public override async Task RefreshAsync(object parameter)
        {

            // Any other parameter keeps the values from the previous refresh.
            if (parameter is PMSNavigationParameter param)
            {
                _vesselMenuTypeId = param.VesselMenuTypeId;
                _fleetId = param.FleetId;
                _vesselId = param.VesselId;
                _onSaveAction = param.SaveAction;
            }
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // A new token for each refresh; only the user-detail fetch receives it.
            var token = CreateCurrentCancelationToken();
            try
            {
                InitialisePendingOfficeApprovalCollection();
                // The list refresh and the user-detail fetch run concurrently, and the busy state
                // holds until both finish.
                await Task.WhenAll(RefreshPendingOfficeApprovalCollection(), GetWorkPlanningApprovalDetail(token));

            }
            finally
            {
                RemoveIsBusy();
            }
        }
        public override void RaiseCommandChanges()
        {
            if (_officeApprovalCommand != null) OfficeApprovalCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        #endregion

        #region Collections
        private void InitialisePendingOfficeApprovalCollection()
        {
            // Built only once and reused across refreshes, so the selection callback is wired a
            // single time.
            if (_pendingOfficeApprovalCollection == null)
            {
                PendingOfficeApprovalCollection = new COWPendingOfficeApprovalScrollCollectionViewModel(NavigationContext)
                {
                    RaiseExternalChanges = OnSelectedItemChanged
                };
            }
        }

        private void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
        }

        private async Task RefreshPendingOfficeApprovalCollection()
        {
            if (_pendingOfficeApprovalCollection != null)
            {
                // The request is rebuilt from the current fleet, menu type and vessel, because
                // RefreshAsync may have changed them.
                _pendingOfficeApprovalCollection.SetRequest(GetCowPendingApprovalRequest());
                await _pendingOfficeApprovalCollection.RefreshAsync();
            }
        }
        private COWPendingApprovalsRequest GetCowPendingApprovalRequest() => new COWPendingApprovalsRequest()
        {
            Identifier = _fleetId,
            MenuType = _vesselMenuTypeId,
            VesselId = _vesselId
        };
        #endregion

        #region Private Methods

        private void ViewAdhocJob(WorkPlannedDetailResponseViewModel selectedItem)
        {
            if (selectedItem == null) return;

            var navigationParameters = new PMSNavigationParameter()
            {
                VesselId = selectedItem.VesId,
                ParentId = ID,
                UserAuthorityDetail = _userAuthorityDetail,
                WorkPlanningId = selectedItem.PpwId,

                StatusId = selectedItem.StatusId,
                IsInViewMode = true,
                SourceId = selectedItem.SourceId,
                SourceTypeId = selectedItem.SourceTypeId,
                ScheduleTaskId = selectedItem.PstId,
                JobId = selectedItem.PjbId,
                JobName = selectedItem.TaskName,
                HasSimOps = selectedItem.HasSimOps,
                ComponentId = selectedItem.PtrId
            };

            if (selectedItem.IsWorkOrder)
            {
                // Work orders use ParentPpwId when it is not blank, and otherwise the row's own
                // PpwId.
                navigationParameters.WorkPlanningId = !string.IsNullOrWhiteSpace(selectedItem.ParentPpwId) ? selectedItem.ParentPpwId : selectedItem.PpwId;
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(NavigationContext, navigationParameters);
            }
            else
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(NavigationContext, navigationParameters);
            }
        }
        private async Task GetWorkPlanningApprovalDetail(CancellationToken token)
        {
            // Only fetch data when the permission has not been fetch yet.
            if (_userAuthorityDetail != null) { return; }

            AddIsBusy();
            try
            {
                // With no vessel id nothing is fetched and the detail stays null, so the next
                // refresh tries again.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    _userAuthorityDetail = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningCurrentUserDetails(_vesselId, token);
                }

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion

        #region Office Approval
        private bool CanOfficeApprove()
        {
            // Every condition must hold: a row is selected, its status is NotApproved, the module
            // security key grants permission, and its work order status is not Finished.
            return PendingOfficeApprovalCollection != null && PendingOfficeApprovalCollection.SelectedItem != null
                && PendingOfficeApprovalCollection.SelectedItem.StatusId == WorkPlanningStatus.NotApproved.GetKeyValue()
                && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "69A733DF-968B-47EB-8157-FE8EB8B63CAC").Permission
                && PendingOfficeApprovalCollection.SelectedItem.WorkOrderStatusId != JobStatus.Finished.GetKeyValue();
        }

        private void OfficeApprove()
        {
            var selectedItem = PendingOfficeApprovalCollection?.SelectedItem;
            if (selectedItem != null)
            {
                // Same values as ViewAdhocJob, but editable and without the ParentPpwId
                // substitution. The save callback reloads this list.
                var navigationParameters = new PMSNavigationParameter()
                {
                    VesselId = selectedItem.VesId,
                    ParentId = ID,
                    UserAuthorityDetail = _userAuthorityDetail,
                    WorkPlanningId = selectedItem.PpwId,
                    StatusId = selectedItem.StatusId,
                    IsInViewMode = false,
                    SourceId = selectedItem.SourceId,
                    SourceTypeId = selectedItem.SourceTypeId,
                    ScheduleTaskId = selectedItem.PstId,
                    JobId = selectedItem.PjbId,
                    JobName = selectedItem.TaskName,
                    OnWorkPlanningDetailsSaved=RefreshListing,
                    HasSimOps=selectedItem.HasSimOps,
                    ComponentId = selectedItem.PtrId
                };

                if (selectedItem.IsWorkOrder)
                {
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(NavigationContext, navigationParameters);
                }
                else
                {
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(NavigationContext, navigationParameters);
                }

            }
        }
        private void RefreshListing(string obj)
        {
            // The string argument is ignored; the whole list reloads.
            if (PendingOfficeApprovalCollection != null)
            {
                PendingOfficeApprovalCollection.Refresh();
            }
        }
        #endregion
        public override void Cleanup()
        {
            // Clearing the collection and the cached user detail means a later RefreshAsync builds
            // the collection again and refetches the detail. The nulled commands are likewise
            // rebuilt on their next read.
            if (_pendingOfficeApprovalCollection != null)
            {
                _pendingOfficeApprovalCollection.Cleanup();
                _pendingOfficeApprovalCollection = null;
            }
            if (_userAuthorityDetail != null)
            {
                _userAuthorityDetail = null;
            }
            _onSaveAction = null;
            _viewAdhocJobCommand = null;
            _officeApprovalCommand = null;
            base.Cleanup();
        }
    }
}
