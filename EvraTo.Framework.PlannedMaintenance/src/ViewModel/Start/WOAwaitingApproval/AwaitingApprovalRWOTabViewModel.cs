/*
 * Lists the work orders of one vessel whose reported work waits for head-of-department approval,
 * and offers view, complete, reopen and reject actions on the selected row. The list loads each
 * time the tab is selected, and again whenever a bool message is sent under this tab's ID token.
 * Each load replaces the whole collection. Changing the selection re-evaluates all four commands.
 * Each availability check combines a module security-key permission with the state of the selected
 * job, and defect-type work orders are sent to defect screens instead of the normal work order
 * screens.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Vessel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WOAwaitingApproval
{
    public class AwaitingApprovalRWOTabViewModel : TabItemViewModel
    {
        #region Fields
        private string _vesselId;
        private string _vesselName;
        private UserMenuItem _selectedVessel;
        private string _parentId;
        /// <summary>
        /// Replaced with a new collection on every load rather than refilled, so views bind to the
        /// new instance through the property change.
        /// </summary>
        private SpecialisedObservableCollection<ReportWorkdoneDetailListViewModel> _jobDescriptionList;
        private ReportWorkdoneDetailListViewModel _selectedJob;
        private RelayCommand _viewRWDCommand;
        private RelayCommand _completeWOCommand;
        private RelayCommand _reopenCommand;
        private RelayCommand _rejectRWDCommand;
        #endregion Fields

        public SpecialisedObservableCollection<ReportWorkdoneDetailListViewModel> JobDescriptionList
        {
            get { return _jobDescriptionList; }
            set { Set(() => JobDescriptionList, ref _jobDescriptionList, value); }
        }

        public ReportWorkdoneDetailListViewModel SelectedJob
        {
            get { return _selectedJob; }
            // Set returns true only when the value actually changes, so choosing the same row
            // again does not re-raise command availability.
            set { if (Set(() => SelectedJob, ref _selectedJob, value)) OnSelectedJobChanged(); }
        }



        public RelayCommand ViewRWDCommand
        {
            // Created lazily on first access and kept until Cleanup; the second delegate decides
            // whether the view enables the button.
            get { return _viewRWDCommand ?? (_viewRWDCommand = new RelayCommand(View, CanView)); }
        }

        public RelayCommand CompleteWOCommand
        {
            get { return _completeWOCommand ?? (_completeWOCommand = new RelayCommand(CompleteWorkOrder, CanCompleteWorkOrder)); }
        }

        public RelayCommand ReopenCommand
        {
            get { return _reopenCommand ?? (_reopenCommand = new RelayCommand(Reopen, CanReopen)); ; }
        }

        public RelayCommand RejectRWDCommand
        {
            get { return _rejectRWDCommand ?? (_rejectRWDCommand = new RelayCommand(RejectRWD, CanRejectRWD)); }
        }




        public AwaitingApprovalRWOTabViewModel(INavigationContext context, string vesselId, string vesselName, UserMenuItem selectedVessel, string parentId)
            : base(context, "REPORT WORK DONE - HOD APPROVAL", false)
        {
            // The registration is keyed by this tab's ID, so only bool messages sent with that
            // token reach RefreshList. The same ID is passed to the screens opened from this tab.
            Messenger.Default.Register<bool>(this, ID, RefreshList);
            _vesselId = vesselId;
            _vesselName = vesselName;
            _selectedVessel = selectedVessel;
            _parentId = parentId;
        }

        protected override void OnSelected()
        {
            // The list is reloaded each time the tab is selected, so switching back to it shows
            // fresh data.
            GetJobListing();
            base.OnSelected();
        }

        /// <summary>
        /// The bool value is ignored; any message under this tab's token triggers a full reload.
        /// </summary>
        public void RefreshList(bool obj)
        {
            GetJobListing();
        }

        #region Reopen
        private bool CanReopen()
        {
            // Needs the reopen security key and a selected job that is not a defect work order. An
            // empty indication type counts as non-defect, so a job with a null MlaIndicationTypeId
            // can be reopened, while one equal to the Defect key cannot.
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "499F24FF-A41C-4698-B03A-6C06C54EC5A0").Permission &&
                SelectedJob != null &&
                (string.IsNullOrWhiteSpace(SelectedJob.MlaIndicationTypeId) ||
                (!string.IsNullOrWhiteSpace(SelectedJob.MlaIndicationTypeId) && SelectedJob.MlaIndicationTypeId != EnumsHelper.GetKeyValue(WorkOrderIndicationType.Defect)));
        }
        
        private void Reopen()
        {
            if (SelectedJob != null)
            {
                // This tab's ID goes along as the parent, tying the reopen screen to this tab's
                // message token.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateReopenRescheduleWorkOrder(this.NavigationContext, SelectedJob.WorkOrderId, this.ID);
            }
        }
        #endregion

        #region Work Order Complete
        private bool CanCompleteWorkOrder()
        {
            // Only a job whose status equals the Approved key can be completed, and only with the
            // completion security key.
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "01EEB3D1-CD56-4D9F-B182-31AFBDCA3748").Permission &&
                SelectedJob != null && SelectedJob.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Approved);
        }

        private void CompleteWorkOrder()
        {
            // Defect-type work orders are closed through the defect close screen using DwoId. All
            // other work orders are closed here after the user confirms.
            if (SelectedJob != null && SelectedJob.MlaIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Defect))
            {
                VMService.ModuleNavigationService.Common.NavigateCloseDefectWorkOrder(this.NavigationContext, _vesselId, SelectedJob.DwoId, ID);
            }
            else
            {
                VMService.DialogService.Confirm("Close work order.", ConfirmCloseWorkOrder);
            }
        }

        private void ConfirmCloseWorkOrder(bool? confirm)
        {
            // Only an explicit true proceeds; a false or null answer leaves the work order
            // untouched.
            if (confirm.HasValue && confirm.Value)
            {
                // The returned task is not awaited, so the dialog callback returns before the
                // close request finishes.
                CloseWorkOrder();
            }
        }

        private async Task CloseWorkOrder()
        {
            List<string> workIds = new List<string>();
            List<string> defectWorkIds = new List<string>();
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            // The status is checked again here because the selection may have changed while the
            // confirmation dialog was open. If the job is no longer approved, no request is sent
            // and nothing is shown.
            if (SelectedJob != null && SelectedJob.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Approved))
            {
                workIds.Add(SelectedJob.WorkOrderId);
            }
            UpdateResponse<bool> result = null;
            if (workIds.Any())
            {
                AddIsBusy();
                WorkOrderStatusUpdateRequest request = new WorkOrderStatusUpdateRequest()
                {
                    WorkOrderIds = workIds,
                    JobStatus = JobStatus.Closed
                };

                try
                {


                    // A cancelled request is swallowed below and leaves result null, so no success
                    // message or reload follows.
                    result = await CommonFunctions.CloseCOWAfterWO(request, token, _vesselId, SelectedJob.WorkOrderId, null);


                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    // The busy counter is decremented in finally, so it stays balanced even when
                    // the call throws.
                    RemoveIsBusy();
                }
            }
            // The success alert and the reload run only when the service reports OperationSuccess.
            if (result != null && result.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Work order completed successfully.");
                GetJobListing();
            }
        }
        #endregion

        #region Job View
        private bool CanView()
        {
            return SelectedJob != null;
        }

        private void View()
        {
            if (SelectedJob != null)
            {
                // Jobs with a schedule task id go through the counter check and then open the work
                // order screen. Jobs without one open either the defect form, when they are defect
                // work orders with a DwoId, or the unplanned work order screen in view mode.
                if (!string.IsNullOrWhiteSpace(SelectedJob.PstId))
                {
                    ReleaseCurrentCancelationToken();
                    // Any earlier check is cancelled first. The task is not awaited, so View
                    // returns while the counter query is still running.
                    CheckIfComponentCounterUpdated(CreateCurrentCancelationToken());
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(SelectedJob.DwoId) && !string.IsNullOrWhiteSpace(SelectedJob.MlaIndicationTypeId) && SelectedJob.MlaIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Defect))
                    {
                        VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(this.NavigationContext, this.ID, SelectedJob.SystemAreaId, SelectedJob.ComponentId, this._vesselId, this._vesselName, SelectedJob.DwoId, VMService.ModuleService.GlobalSettings.DefectFormName
                                                                                     , SelectedJob.ParentPtrId, false, true, null);
                    }
                    else
                    {
                        // These keys are the parameters NavigateUnplannedWorkOrder reads; the
                        // flags ask for viewing rather than adding.
                        Dictionary<string, object> param = new Dictionary<string, object>()
                                        {
                                            { "VesselId", _vesselId},
                                            { "ComponentId",SelectedJob.ComponentId},
                                            { "CategoryId", SelectedJob.SystemAreaId},
                                            { "AddSWO", false},
                                            { "ViewSWO",true},
                                            { "WorkOrderId", SelectedJob.WorkOrderId},
                                            { "VesselName", _vesselName},
                                            { "ComponentListKey",null}

                                        };
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateUnplannedWorkOrder(this.NavigationContext, param);
                    }
                }
            }

        }
        private async Task CheckIfComponentCounterUpdated(CancellationToken cancelToken)
        {
            ReportWorkdoneDetailListViewModel job = SelectedJob;
            bool counterUpdated = true;

            NonUpdatedCounterComponentRequest request = new NonUpdatedCounterComponentRequest()
            {
                VesselId = _vesselId,
                IsFromHotelMaintenance = false
            };

            AddIsBusy();
            List<NonUpdatedCounterComponentResponse> componentList = null;
            try
            {
                // On cancellation componentList stays null, which the code below treats like an
                // empty result, and the navigation still happens.
                componentList = await VMService.DataService.VesselServiceCoreAPI.GetNonUpdatedCounterComponent(request, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            // Any returned component means at least one counter on the vessel is not up to date.
            if (componentList != null && componentList.Any())
            {
                counterUpdated = false;
            }
            else
            {
                counterUpdated = true;
            }

            // The row selected when View was pressed is opened, whatever is selected when the
            // query finishes.
            PMSNavigationParameter navigationParameters = new PMSNavigationParameter()
            {
                WorkOrderId = job.WorkOrderId,
                ScheduleTaskId = job.PstId,
                ComponentId = job.ComponentId,
                ParentId = this.ID,
                ShowBlueRibbonActions = true,
                SelectedVessel = new UserMenuItem
                {
                    Identifier = _vesselId,
                    DisplayText = _vesselName,
                    UserMenuItemType = UserMenuItemType.Vessel
                }
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(navigationParameters);


        }

        #endregion

        /// <summary>
        /// Clears the old rows, cancels any earlier load, fetches the awaiting list for the vessel
        /// and wraps each record in a row view model. Without a vessel id no request is made and an
        /// empty list is shown.
        /// </summary>
        private async Task GetJobListing()
        {
            if (JobDescriptionList != null && JobDescriptionList.Any())
            {
                // The items are cleaned up before they are removed, because Clear alone would only
                // drop them from the collection.
                JobDescriptionList.CleanupItems();
                JobDescriptionList.Clear();
            }
            AddIsBusy();
            List<ReportWorkdoneDetailList> jobRequest = null;
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    jobRequest = await VMService.DataService.VesselServiceCoreAPI.GetAwaitingReportWorkDoneList(_vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (jobRequest != null && jobRequest.Any())
            {
                JobDescriptionList = new SpecialisedObservableCollection<ReportWorkdoneDetailListViewModel>(NavigationContext, jobRequest.Select(req => new ReportWorkdoneDetailListViewModel(req, NavigationContext)));

            }
            else
            {
                // An empty collection rather than null is assigned when nothing came back or the
                // load was cancelled, so bindings always see a list.
                JobDescriptionList = new SpecialisedObservableCollection<ReportWorkdoneDetailListViewModel>(NavigationContext);
            }
        }

        #region SelectedJobChanged
        private void OnSelectedJobChanged()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Each command's availability depends on SelectedJob, so all four are re-queried whenever
        /// the selection changes.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (ViewRWDCommand != null)
                ViewRWDCommand.RaiseCanExecuteChanged();

            if (CompleteWOCommand != null)
                CompleteWOCommand.RaiseCanExecuteChanged();

            if (ReopenCommand != null)
                ReopenCommand.RaiseCanExecuteChanged();

            if (RejectRWDCommand != null)
                RejectRWDCommand.RaiseCanExecuteChanged();
        }
        #endregion

        #region Reject
        private bool CanRejectRWD()
        {
            // Uses the same defect rule as reopen, with its own security key: only non-defect jobs
            // can be rejected.
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "BF04B473-B189-40AB-B706-670B4D579AE2").Permission &&
                 SelectedJob != null &&
                (string.IsNullOrWhiteSpace(SelectedJob.MlaIndicationTypeId) ||
                SelectedJob.MlaIndicationTypeId != EnumsHelper.GetKeyValue(WorkOrderIndicationType.Defect));

        }

        private void RejectRWD()
        {
            if (SelectedJob != null)
            {
                // Passes the selected vessel and parent id received in the constructor, not this
                // tab's ID.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistoryDetail(this.NavigationContext, _selectedVessel, SelectedJob.WorkOrderId, null, SelectedJob.PstId, SelectedJob.ComponentId, SelectedJob.JobId, true, this._parentId, false, false);
            }


        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Releases the row collection and the selected row, then drops the cached commands so they
        /// are rebuilt if accessed again.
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
            _rejectRWDCommand = null;
            _reopenCommand = null;
            _viewRWDCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
