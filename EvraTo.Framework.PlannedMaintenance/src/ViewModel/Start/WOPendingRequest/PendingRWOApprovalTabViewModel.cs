/*
 * Lists the work-done reports for one vessel that are waiting for head-of-department approval, and
 * lets the user view, complete or reopen the selected work order. Selecting the tab reloads the
 * list through GetJobListing, and so does a bool message sent with this tab's ID as its token.
 * GetJobListing replaces JobDescriptionList with a new collection each time. Changing SelectedJob
 * re-evaluates all three commands. Viewing requires a selection, while completing and reopening
 * also need a module security permission. Loading, completing and viewing a scheduled job each
 * release the current cancellation token before they start their own call.
 */
using System;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Messaging;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WOPendingRequest
{
    public class PendingRWOApprovalTabViewModel : TabItemViewModel
    {
        #region Variables

        /// <summary>
        /// Set once by the constructor; GetJobListing makes no service call while this is blank, so
        /// the tab shows an empty list.
        /// </summary>
        string _vesselId;
        /// <summary>
        /// Only forwarded to the screens that View opens; it is null when the host had no vessel
        /// detail loaded.
        /// </summary>
        string _vesselName;

        private SpecialisedObservableCollection<ReportWorkdoneDetailListViewModel> _jobDescriptionList;
        private ReportWorkdoneDetailListViewModel _selectedJob;
        #endregion

        #region Properties

        public SpecialisedObservableCollection<ReportWorkdoneDetailListViewModel> JobDescriptionList
        {
            get => _jobDescriptionList;
            set
            {
                Set(() => JobDescriptionList, ref _jobDescriptionList, value);
            }
        }

        public ReportWorkdoneDetailListViewModel SelectedJob
        {
            get => _selectedJob;
            set
            {
                // Set returns true only when the reference actually changes, so re-assigning the
                // same job does not re-raise the command states.
                if (Set(() => SelectedJob, ref _selectedJob, value))
                {
                    OnSelectedJobChanged();
                }
            }
        }

        #endregion

        #region Command

        private RelayCommand _viewRWDCommand;
        public RelayCommand ViewRWDCommand
        {
            // Created on first access; CanView is re-queried whenever RaiseCommandChanges runs
            // after a selection change.
            get { return _viewRWDCommand ?? (_viewRWDCommand = new RelayCommand(View, CanView)); }
        }

        private RelayCommand _completeWOCommand;
        public RelayCommand CompleteWOCommand
        {
            get { return _completeWOCommand ?? (_completeWOCommand = new RelayCommand(CompleteWorkOrder, CanCompleteWorkOrder)); }
        }

        private RelayCommand _reopenCommand;
        public RelayCommand ReopenCommand
        {
            get { return _reopenCommand ?? (_reopenCommand = new RelayCommand(Reopen, CanReopen)); }
        }

        #endregion

        #region Constructor

        public PendingRWOApprovalTabViewModel(INavigationContext context, string vesselId, string vesselName) : base(context, "REPORT WORK DONE - HOD APPROVAL", false)
        {
            // The token is this tab's ID, so only messages sent with that token trigger a reload;
            // the bool payload is ignored by RefreshList.
            Messenger.Default.Register<bool>(this, ID, RefreshList);
            _vesselId = vesselId;
            _vesselName = vesselName;
        }

        /// <summary>
        /// Parameterless constructor for designer use; it passes a design navigation context and
        /// leaves the vessel fields null.
        /// </summary>
        public PendingRWOApprovalTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "REPORT WORK DONE - HOD APPROVAL", false)
        {
            if (base.IsInDesignMode)
            {

            }
        }
        #endregion

        #region Method

        protected override void OnSelected()
        {
             // The load is started but not awaited, so base.OnSelected runs while the list is
             // still being fetched.
             var listingTask = GetJobListing();
            base.OnSelected();
        }

        private void RefreshList(bool obj)
        {
            var listingTask = GetJobListing();
        }
        #region Reopen

        private bool CanReopen()
        {
            // Both checks must pass: the security key must grant permission and a job must be
            // selected.
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "499F24FF-A41C-4698-B03A-6C06C54EC5A0").Permission && SelectedJob != null;
        }
        private void Reopen()
        {
            if (SelectedJob != null)
            {
                // ID is passed as the parent, the same token this tab listens on for refresh
                // messages.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateReopenRescheduleWorkOrder(NavigationContext, SelectedJob.WorkOrderId, ID);
            }
        }

        #endregion

        #region Complete Work Order

        private bool CanCompleteWorkOrder()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "D685E3F0-6059-482C-914C-E6D8RENTEVIA5A5C4").Permission && SelectedJob != null;
        }

        private void CompleteWorkOrder()
        {
            // The dialog calls back with a nullable bool; the work order is only approved when the
            // callback receives true.
            VMService.DialogService.Confirm("Complete work order.", ConfirmCompleteWorkOrder);           
        }

        private void ConfirmCompleteWorkOrder(bool? confirm)
        {
            // A null answer (dialog dismissed) and false are both treated as a refusal.
            if (confirm.HasValue && confirm.Value)
            {
                var approveTask = ApproveWorkDone();
            }
        }

        private async Task ApproveWorkDone()
        {
            // Holds only the selected job's work order id, so the Any check below sees exactly one
            // entry.
            var workIds = new List<string>();
            var result = new EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool>();

            workIds.Add(SelectedJob.WorkOrderId);
            AddIsBusy();
            // Releasing before taking the token ties this call to a fresh token, so an earlier
            // load or check started on the old one is cancelled.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            if (workIds.Any())
            {
                var request = new EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderStatusUpdateRequest();
                request.WorkOrderIds = workIds;
                // Requests that the listed work orders move to Completed status.
                request.JobStatus = JobStatus.Completed;

                try
                {
                    // A cancelled call is swallowed and execution continues to the result check
                    // with the value already held in result.
                    result = await CommonFunctions.CloseCOWAfterWO(request, token, _vesselId, SelectedJob.WorkOrderId, null);
                }
                catch(OperationCanceledException)
                {

                }
            }

            if (result != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Work order completed successfully.");               
                // Reloads the listing after completion so the grid reflects the new status; the
                // task is not awaited.
                var coTask = GetJobListing();
            }

            RemoveIsBusy();
        }
        #endregion

        #region View

        private bool CanView()
        {
            return SelectedJob != null;
        }

        private void View()
        {
            if(SelectedJob != null)
            {
                // A schedule task id marks a planned job: it goes through the counter check to the
                // work order screen. Without one, the job opens in the unplanned work order screen
                // in view-only mode (AddSWO false, ViewSWO true).
                if(!string.IsNullOrWhiteSpace(SelectedJob.PstId))
                {
                    ReleaseCurrentCancelationToken();
                    // Unlike ApproveWorkDone, this creates a new token rather than taking the
                    // current one.
                    var viewTask = CheckIfComponentCounterUpdated(CreateCurrentCancelationToken());
                }
                else
                {
                    var param = new Dictionary<string, object>
                    {
                        { "VesselId", _vesselId },
                        { "ComponentId", SelectedJob.ComponentId },
                        { "CategoryId", SelectedJob.SystemAreaId },
                        { "AddSWO", false },
                        { "ViewSWO", true },
                        { "WorkOrderId", SelectedJob.WorkOrderId },
                        { "VesselName",_vesselName },
                        { "ComponentListKey" ,null}
                    };

                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateUnplannedWorkOrder(NavigationContext,param);
                }
            }
        }

        private async Task CheckIfComponentCounterUpdated(CancellationToken cancelToken)
        {
            var counterUpdated = true;
            var request = new NonUpdatedCounterComponentRequest()
            {
                VesselId = _vesselId,
                IsFromHotelMaintenance = false
            };

            AddIsBusy();

            List<NonUpdatedCounterComponentResponse> componentList = null;

            try
            {
                // Asks for the vessel's components whose counters are not updated, excluding hotel
                // maintenance; a cancellation leaves componentList null and navigation still goes
                // ahead.
                componentList = await VMService.DataService.VesselServiceCoreAPI.GetNonUpdatedCounterComponent(request, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }


            if (componentList != null && componentList.Any())
            {
                counterUpdated = false;
            }
            else
            {
                counterUpdated = true;
            }

            // SelectedJob is read after the await, so the navigation uses whatever job is selected
            // when the service call returns.
            var navigationParameters = new EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter()
            {
                WorkOrderId = SelectedJob.WorkOrderId,
                ScheduleTaskId = SelectedJob.PstId,
                ComponentId = SelectedJob.ComponentId,
                ParentId = ID,
                ShowBlueRibbonActions = true,
                SelectedVessel = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem()
                {
                    Identifier = _vesselId,
                    DisplayText = _vesselName,
                    UserMenuItemType = UserMenuItemType.Vessel
                }
            };

            // ParentId is this tab's ID and the vessel is passed as a menu item built from the
            // stored id and name.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(navigationParameters);
        }

        public async Task GetJobListing()
        {
            // Old row view models are cleaned up and removed before the reload; the collection
            // itself is then replaced below.
            if (JobDescriptionList != null && JobDescriptionList.Any())
            {
                this.JobDescriptionList.CleanupItems();
                JobDescriptionList.Clear();
            }

            AddIsBusy();

            List<ReportWorkdoneDetailList> jobRequest = null;

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // Skipped when the vessel id is blank, which leaves jobRequest null.
                    jobRequest = await VMService.DataService.VesselServiceCoreAPI.GetReportWorkDoneList(_vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty result still produces an empty collection rather than null, so
            // bindings always receive a list; each row is wrapped with the flag false.
            if (jobRequest != null && jobRequest.Any())
            {
                JobDescriptionList = new SpecialisedObservableCollection<ReportWorkdoneDetailListViewModel>(NavigationContext, jobRequest.Select(req => new ReportWorkdoneDetailListViewModel(req, NavigationContext, false)));             
            }
            else
            {
                JobDescriptionList = new SpecialisedObservableCollection<ReportWorkdoneDetailListViewModel>(NavigationContext);
            }
        }

        #endregion

        #region Property Changed

        private void OnSelectedJobChanged()
        {
            RaiseCommandChanges();
        }

        private void RaiseCommandChanges()
        {
            // The getters create the commands on first access, so these checks always pass and may
            // instantiate a command here.
            if (ViewRWDCommand != null)
            {
                ViewRWDCommand.RaiseCanExecuteChanged();
            }

            if(CompleteWOCommand!=null)
            {
                CompleteWOCommand.RaiseCanExecuteChanged();
            }

            if(ReopenCommand!=null)
            {
                ReopenCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region Clean Up

        /// <summary>
        /// Fields are cleared directly, bypassing Set, so no property change notifications are
        /// raised while tearing down; the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_jobDescriptionList != null)
            {
                _jobDescriptionList.Cleanup();
                _jobDescriptionList = null;
            }

            if (_selectedJob != null)
            {
                _selectedJob.Cleanup();
                _selectedJob = null;
            }

            base.Cleanup();
        }

        #endregion
        #endregion
    }
}
