/*
 * Backs a pending-actions screen for one vessel's job safety analyses, split into four tabs: jobs
 * overdue for closure (handed in by the caller), reopened jobs, jobs awaiting vessel approval and
 * jobs awaiting office approval. RefreshAsync loads the vessel header, the current user and a
 * vessel attribute, then builds one status-filtered collection per tab and refreshes them. Each
 * tab command makes its own flag the only true one and picks a default item. A changed reopened,
 * vessel or office selection re-fetches the job's allowed status transitions into
 * _availableActionRights, which every CanX predicate reads. Actions call the service directly or
 * navigate to another view, most passing an OnSaveAction that reloads the three tab collections.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.Vessel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using VesselAttributeSpecificValue = EvraTo.Contracts.Custom.PlannedMaintenance.VesselAttributeSpecificValue;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis
{
    public class OverdueClosureAlertNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Start parameter from the last RefreshAsync call that had a non-null parameter; it
        /// supplies the vessel and the overdue list, and the navigation methods need its
        /// SelectedVessel.
        /// </summary>
        private JobSafetyAnalysisStartParameter _param;
        /// <summary>
        /// Identifier used in every tab request and in the attribute lookup; it is only overwritten
        /// when the start parameter carries a vessel, so a refresh without one keeps the previous
        /// vessel.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Key values of the JSAStatus transitions the server allows for the currently selected
        /// job; every CanX predicate matches against these, and null or empty disables those
        /// commands.
        /// </summary>
        private List<string> _availableActionRights;
        /// <summary>
        /// Loaded user whose primary role lets CanEditJsa allow editing of jobs the user's role
        /// created.
        /// </summary>
        private User _loginUserDetail;
        private bool _isSidePanelOpen = true;        
        /// <summary>
        /// The overdue tab is the initial tab, so this starts true while the other three tab flags
        /// start false.
        /// </summary>
        private bool _isOverdueForClosureSelected = true;
        private bool _isTaskCompletionMandatory = false;
        private SpecialisedObservableCollection<JsaJobDetailResponseViewModel> _closureList;
        private bool _isReopenedJsaSelected;
        private bool _isVesselApprovalPendingSelected;
        private bool _isOfficeApprovalPendingSelected;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private JobSafetyAnalysisDetailsCollection _reopenedJsaDetail;
        private JsaJobDetailResponseViewModel _selectedReopenDetail;
        private JobSafetyAnalysisDetailsCollection _vesselApprovalPendingDetail;
        private JsaJobDetailResponseViewModel _selectedVesselApprovalDetail;
        private JobSafetyAnalysisDetailsCollection _officeApprovalPendingDetail;
        private JsaJobDetailResponseViewModel _selectedOfficeApprovalDetail;

        /// <summary>
        /// Written through the field by CheckTaskCompletionRequired, which raises the notification
        /// itself once a value has been read.
        /// </summary>
        public bool IsTaskCompletionMandatory { get => _isTaskCompletionMandatory; set => Set(() => IsTaskCompletionMandatory, ref _isTaskCompletionMandatory, value); }
        public SpecialisedObservableCollection<JsaJobDetailResponseViewModel> ClosureList { get => _closureList; set => Set(() => ClosureList, ref _closureList, value); }


        public bool IsSidePanelOpen { get => _isSidePanelOpen; set => Set(() => IsSidePanelOpen, ref _isSidePanelOpen, value); }

        public bool IsOverdueForClosureSelected { get => _isOverdueForClosureSelected; set => Set(() => IsOverdueForClosureSelected, ref _isOverdueForClosureSelected, value); }

        public bool IsReopenedJsaSelected { get => _isReopenedJsaSelected; set => Set(() => IsReopenedJsaSelected, ref _isReopenedJsaSelected, value); }

        public bool IsVesselApprovalPendingSelected { get => _isVesselApprovalPendingSelected; set => Set(() => IsVesselApprovalPendingSelected, ref _isVesselApprovalPendingSelected, value); }

        public bool IsOfficeApprovalPendingSelected { get => _isOfficeApprovalPendingSelected; set => Set(() => IsOfficeApprovalPendingSelected, ref _isOfficeApprovalPendingSelected, value); }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }
        public JobSafetyAnalysisDetailsCollection ReopenedJsaDetail
        {
            get => _reopenedJsaDetail;
            set => Set(() => ReopenedJsaDetail, ref _reopenedJsaDetail, value);
        }
        
        /// <summary>
        /// Only a real change of value reaches GetAvailableActionRights, which runs without being
        /// awaited; setting the same item again does nothing.
        /// </summary>
        public JsaJobDetailResponseViewModel SelectedReopenDetail
        {
            get => _selectedReopenDetail;
            set
            {
                if (Set(() => SelectedReopenDetail, ref _selectedReopenDetail, value))
                {
                    _ = GetAvailableActionRights();
                }
            }
        }

        public JobSafetyAnalysisDetailsCollection VesselApprovalPendingDetail
        {
            get => _vesselApprovalPendingDetail;
            set => Set(() => VesselApprovalPendingDetail, ref _vesselApprovalPendingDetail, value);
        }

        public JsaJobDetailResponseViewModel SelectedVesselApprovalDetail
        {
            get => _selectedVesselApprovalDetail;
            set
            {
                if (Set(() => SelectedVesselApprovalDetail, ref _selectedVesselApprovalDetail, value))
                {
                    _ = GetAvailableActionRights();
                }
            }
        }

        public JobSafetyAnalysisDetailsCollection OfficeApprovalPendingDetail
        {
            get => _officeApprovalPendingDetail;
            set => Set(() => OfficeApprovalPendingDetail, ref _officeApprovalPendingDetail, value);
        }

        public JsaJobDetailResponseViewModel SelectedOfficeApprovalDetail
        {
            get => _selectedOfficeApprovalDetail;
            set
            {
                if (Set(() => SelectedOfficeApprovalDetail, ref _selectedOfficeApprovalDetail, value))
                {
                    _ = GetAvailableActionRights();
                }
            }
        }       

        /// <summary>
        /// Each command below is created on first access and cached in its field; Cleanup nulls
        /// most of these fields so a later access builds a new instance.
        /// </summary>
        private RelayCommand<JsaJobDetailResponseViewModel> _navigateJSACommand;
        public RelayCommand<JsaJobDetailResponseViewModel> NavigateJSACommand
        {
            get
            {
                return _navigateJSACommand
                    ?? (_navigateJSACommand = new RelayCommand<JsaJobDetailResponseViewModel>(NavigateJSA));
            }
        }

        private RelayCommand<JsaJobDetailResponseViewModel> _navigateToTaskBreakdownSectionCommand;
        public RelayCommand<JsaJobDetailResponseViewModel> NavigateToTaskBreakdownSectionCommand
        {
            get
            {
                return _navigateToTaskBreakdownSectionCommand
                    ?? (_navigateToTaskBreakdownSectionCommand = new RelayCommand<JsaJobDetailResponseViewModel>(NavigateToTaskBreakdownSection));
            }
        }

        private RelayCommand _overdueForClosureCommand;

        public RelayCommand OverdueForClosureCommand
        {
            get
            {
                return _overdueForClosureCommand
                    ?? (_overdueForClosureCommand = new RelayCommand(OverdueForClosure));
            }
        }

        private RelayCommand _reopenedJsaCommand;
        public RelayCommand ReopenedJsaCommand
        {
            get
            {
                return _reopenedJsaCommand
                    ?? (_reopenedJsaCommand = new RelayCommand(ReopenedJsa));
            }
        }        

        private RelayCommand _vesselApprovalPendingCommand;

        public RelayCommand VesselApprovalPendingCommand
        {
            get
            {
                return _vesselApprovalPendingCommand
                    ?? (_vesselApprovalPendingCommand = new RelayCommand(VesselApprovalPending));
            }
        }       

        private RelayCommand _officeApprovalPendingCommand;

        public RelayCommand OfficeApprovalPendingCommand
        {
            get
            {
                return _officeApprovalPendingCommand
                    ?? (_officeApprovalPendingCommand = new RelayCommand(OfficeApprovalPending));
            }
        }
        

        private RelayCommand _editJsaCommand;

        public RelayCommand EditJsaCommand
        {
            get
            {
                return _editJsaCommand
                    ?? (_editJsaCommand = new RelayCommand(EditJsa, CanEditJsa));
            }
        }



        private RelayCommand _approveJsaCommand;

        public RelayCommand ApproveJsaCommand
        {
            get
            {
                return _approveJsaCommand
                    ?? (_approveJsaCommand = new RelayCommand(ApproveJsa, CanApproveJsa));
            }
        }

        /// <summary>
        /// Enabled only when the server granted the Approved transition and the office or vessel
        /// approval tab is active with a non-empty list and a selected item; the reopened and
        /// overdue tabs never enable it.
        /// </summary>
        private bool CanApproveJsa()
        {
            return (_availableActionRights != null && _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(JSAStatus.Approved))
                    && (
                    ((IsOfficeApprovalPendingSelected && OfficeApprovalPendingDetail != null && OfficeApprovalPendingDetail.Any() && SelectedOfficeApprovalDetail != null)
                    || (IsVesselApprovalPendingSelected && VesselApprovalPendingDetail != null && VesselApprovalPendingDetail.Any() && SelectedVesselApprovalDetail != null))
                    ));
        }

        /// <summary>
        /// The office tab is checked before the vessel tab; CanApproveJsa has already ensured one
        /// of them is active with a selection.
        /// </summary>
        private void ApproveJsa()
        {
            var selectedItem = IsOfficeApprovalPendingSelected ? SelectedOfficeApprovalDetail : IsVesselApprovalPendingSelected ? SelectedVesselApprovalDetail : null;

            // Only the first character of the risk description is read as a number, so a
            // description beginning "4" gives 4 and opens the warning, and "2" goes straight to
            // the approval view; the description must start with a digit.
            int riskFactorDesc = Convert.ToInt32((selectedItem.RiskFactorDescription.Substring(0, 1)));

            if (riskFactorDesc >= 3)
            {
                // OK leads to ApproveAction with true and Cancel leads to it with false or null.
                var model = new DialogParameters()
                {
                    OkButtonContent = "OK",
                    CancelButtonContent = "Cancel",
                    Content = "There are one or more hazards with risk factor 3 and above. Reducing the risk factor is recommended.\nClick on \"OK\" to continue approving JSA with risk factor 3 or above\nClick on \"Cancel\" to add further control measures.",
                    Closed = ApproveAction,
                };

                VMService.DialogService.Confirm(model);
            }
            else
            {
                // Opens the status-change view for the Approved transition; on save it reloads the
                // three tab collections so the approved job drops out of its pending list.
                VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateCancelJobSafetyAnalysis(NavigationContext, new EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter
                {
                    JobId = selectedItem.JobId,
                    status = JSAStatus.Approved,
                    sharedObject = selectedItem,
                    OnSaveAction = () => RefreshData()
                });
            }
        }

        /// <summary>
        /// Dialog callback for the risk warning; the selection is read again here, when the dialog
        /// closes, rather than carried over from ApproveJsa.
        /// </summary>
        private void ApproveAction(bool? confirmed)
        {
            var selectedItem = IsOfficeApprovalPendingSelected ? SelectedOfficeApprovalDetail : IsVesselApprovalPendingSelected ? SelectedVesselApprovalDetail : null;

            if (confirmed == true)
            {
                VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateCancelJobSafetyAnalysis(NavigationContext, new EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter
                {
                    JobId = selectedItem.JobId,
                    status = JSAStatus.Approved,
                    sharedObject = selectedItem,
                    OnSaveAction = () => RefreshData()
                });
            }
            else
            {
                // Any answer other than a confirmed true broadcasts false under the
                // "RANotAdequate" token, so only recipients registered for that token receive it.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(false, "RANotAdequate");
            }
        }

        private RelayCommand _reopenJsaCommand;
        public RelayCommand ReopenJsaCommand
        {
            get
            {
                return _reopenJsaCommand
                    ?? (_reopenJsaCommand = new RelayCommand(ReopenJsa, CanReopenJsa));
            }
        }

        /// <summary>
        /// Same condition as CanApproveJsa: the Approved right plus an active office or vessel
        /// approval tab with a selected item.
        /// </summary>
        private bool CanReopenJsa()
        {
            return (_availableActionRights != null && _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(JSAStatus.Approved))
                    && (
                    ((IsOfficeApprovalPendingSelected && OfficeApprovalPendingDetail != null && OfficeApprovalPendingDetail.Any() && SelectedOfficeApprovalDetail != null)
                    || (IsVesselApprovalPendingSelected && VesselApprovalPendingDetail != null && VesselApprovalPendingDetail.Any() && SelectedVesselApprovalDetail != null))
                    ));
        }

        /// <summary>
        /// Like approval but with the ReOpened status and no risk check; the chosen tab decides
        /// which selected item is sent.
        /// </summary>
        private void ReopenJsa()
        {
            var selectedItem = IsOfficeApprovalPendingSelected ? SelectedOfficeApprovalDetail : IsVesselApprovalPendingSelected ? SelectedVesselApprovalDetail : null;
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateCancelJobSafetyAnalysis(NavigationContext, new EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter
            {
                JobId = selectedItem.JobId,
                status = JSAStatus.ReOpened,
                sharedObject = selectedItem,
                OnSaveAction = () => RefreshData()
            });
        }

        private RelayCommand _rejectJsaCommand;
        public RelayCommand RejectJsaCommand
        {
            get
            {
                return _rejectJsaCommand
                    ?? (_rejectJsaCommand = new RelayCommand(RejectJsa, CanRejectJsa));
            }
        }

        /// <summary>
        /// Same condition as CanApproveJsa: the Approved right plus an active office or vessel
        /// approval tab with a selected item.
        /// </summary>
        private bool CanRejectJsa()
        {
            return (_availableActionRights != null && _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(JSAStatus.Approved))
                    && (
                    ((IsOfficeApprovalPendingSelected && OfficeApprovalPendingDetail != null && OfficeApprovalPendingDetail.Any() && SelectedOfficeApprovalDetail != null)
                    || (IsVesselApprovalPendingSelected && VesselApprovalPendingDetail != null && VesselApprovalPendingDetail.Any() && SelectedVesselApprovalDetail != null))
                    ));
        }

        /// <summary>
        /// Navigates to the status-change view with the Rejected status and reloads the tab
        /// collections on save.
        /// </summary>
        private void RejectJsa()
        {
            var selectedItem = IsOfficeApprovalPendingSelected ? SelectedOfficeApprovalDetail : IsVesselApprovalPendingSelected ? SelectedVesselApprovalDetail : null;
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateCancelJobSafetyAnalysis(NavigationContext, new EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter
            {
                JobId = selectedItem.JobId,
                status = JSAStatus.Rejected,
                sharedObject = selectedItem,
                OnSaveAction = () => RefreshData()
            });
        }

        private RelayCommand _submitCommand;
        public RelayCommand SubmitCommand
        {
            get
            {
                return _submitCommand
                    ?? (_submitCommand = new RelayCommand(SubmitJob, CanSubmitJob));
            }
        }
        private RelayCommand _sentOfficeCommand;
        public RelayCommand SentOfficeCommand
        {
            get
            {
                return _sentOfficeCommand
                    ?? (_sentOfficeCommand = new RelayCommand(SentToOffice, CanSendToOfficeJob));
            }
        }        

        private RelayCommand _cancelJobCommand;
        public RelayCommand CancelJobCommand
        {
            get
            {
                return _cancelJobCommand
                    ?? (_cancelJobCommand = new RelayCommand(CancelJobSafetyAnalysis, CanCancelJobSafetyAnalysis));
            }
        }

        /// <summary>
        /// Both titles given to the base are "Pending Actions"; in design mode an empty overdue
        /// list is created so the designer has something to bind to.
        /// </summary>
        public OverdueClosureAlertNavigationViewModel() : base("Pending Actions", "Pending Actions")
        {
            if (IsInDesignMode)
            {
                ClosureList = new SpecialisedObservableCollection<JsaJobDetailResponseViewModel>();
            }
        }

        /// <summary>
        /// Order matters: the vessel id must be set before the attribute lookup and before the
        /// three tab requests are built, because each of them copies _vesselId.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter is not null)
            {
                // An object that is not a JobSafetyAnalysisStartParameter makes the cast yield
                // null, which replaces any previously kept parameter.
                _param = parameter as JobSafetyAnalysisStartParameter;
            }
            if (_param is not null && _param.SelectedVessel is not null)
            {
                _vesselId = _param.SelectedVessel.Identifier;
                await GetVesselHeaderDetail(_vesselId);
            }

            await GetCurrentUser();
            await CheckTaskCompletionRequired();

            if (_param is not null && _param.SharedObject is not null)
            {
                // The overdue list is not fetched here; it comes from the caller as a List of
                // JsaJobDetailResponse and each entry is wrapped in a view model.
                var closureList = _param.SharedObject as List<JsaJobDetailResponse>;
                ClosureList = new SpecialisedObservableCollection<JsaJobDetailResponseViewModel>(NavigationContext, closureList.Select(x => new JsaJobDetailResponseViewModel(x, NavigationContext, false)));
            }

            // These build new collections each time, so a refresh drops the previous collections
            // and their selections before RefreshData reloads them.
            GetReopenedJsaDetail();
            GetVesselApprovalPendingDetail();
            GetOfficeApprovalPendingDetail();
            RefreshData();
        }

        /// <summary>
        /// Re-evaluates CanExecute on every action command built so far, so buttons follow changes
        /// in _availableActionRights and the selections; commands not yet created are skipped.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_editJsaCommand is not null)
            {
                _editJsaCommand.RaiseCanExecuteChanged();
            }

            if (_approveJsaCommand is not null)
            {
                _approveJsaCommand.RaiseCanExecuteChanged();
            }

            if (_rejectJsaCommand is not null)
            {
                _rejectJsaCommand.RaiseCanExecuteChanged();
            }

            if (_reopenedJsaCommand is not null)
            {
                _reopenedJsaCommand.RaiseCanExecuteChanged();
            }
            
            if (_sentOfficeCommand is not null)
            {
                _sentOfficeCommand.RaiseCanExecuteChanged();
            }
            if (_submitCommand is not null)
            {
                _submitCommand.RaiseCanExecuteChanged();
            }
            if (_cancelJobCommand is not null)
            {
                _cancelJobCommand.RaiseCanExecuteChanged();
            }
            if (_reopenJsaCommand is not null)
            {
                _reopenJsaCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Runs only if the active tab has a non-empty list with a selected item; otherwise the
        /// previous rights stay in place.
        /// </summary>
        private async Task GetAvailableActionRights()
        {
            if ((IsReopenedJsaSelected && ReopenedJsaDetail != null && ReopenedJsaDetail.Any() && SelectedReopenDetail != null)
                || (IsVesselApprovalPendingSelected && VesselApprovalPendingDetail != null && VesselApprovalPendingDetail.Any() && SelectedVesselApprovalDetail != null)
                || (IsOfficeApprovalPendingSelected && OfficeApprovalPendingDetail != null && OfficeApprovalPendingDetail.Any() && SelectedOfficeApprovalDetail != null)
                || (IsOverdueForClosureSelected && ClosureList != null && ClosureList.Any() && ClosureList.SelectedItem != null))
            {
                // When more than one flag is true the order reopened, vessel, office, overdue
                // decides which job is used.
                var jobId = IsReopenedJsaSelected ? SelectedReopenDetail.JobId : IsVesselApprovalPendingSelected ? SelectedVesselApprovalDetail.JobId : IsOfficeApprovalPendingSelected ? SelectedOfficeApprovalDetail.JobId : IsOverdueForClosureSelected ? ClosureList.SelectedItem.JobId : null;
                // Rights are emptied before the request, so every permission-based predicate reads
                // false while the call is pending or after it is cancelled.
                _availableActionRights = new List<string>();

                // The previous token is released before a new one is taken, so each call runs
                // under a fresh token.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                AddIsBusy();

                try
                {
                    _availableActionRights = await VMService.DataService.VesselJSAService.GetJSAControlRights(jobId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // The finally block always re-evaluates the commands, whether the fetch
                    // succeeded, was cancelled or threw.
                    RemoveIsBusy();
                    RaiseCommandChanges();
                }                   
            }
        }

        /// <summary>
        /// Opens the job view from the overdue context: unlike NavigateJSA it always sends
        /// IsClosureClicked true, the extra IsFromOpenTaskCount flag and an Approved-only status
        /// filter, whatever tab is active.
        /// </summary>
        private void NavigateToTaskBreakdownSection(JsaJobDetailResponseViewModel jobDetails)
        {
            // A null job, a blank job id or a missing start vessel makes the command do nothing.
            if (jobDetails is not null && !string.IsNullOrWhiteSpace(jobDetails.JobId) && _param is not null && _param.SelectedVessel is not null)
            {
                // The braces after this line only form a scope; all entries go into the same
                // dictionary.
                var parameters = new Dictionary<string, object>();
                {
                    parameters.Add("VesselId", _param.SelectedVessel.Identifier);
                    parameters.Add("IsVesselClickedKey", false);
                    // A blank display text is sent as an empty string, so the VesselName entry is
                    // never null.
                    parameters.Add("VesselName", !string.IsNullOrWhiteSpace(_param.SelectedVessel.DisplayText) ? _param.SelectedVessel.DisplayText : string.Empty);
                    parameters.Add("IsFromVesselDashboard", true);
                    parameters.Add("IsFromPendingActions", true);
                    parameters.Add("IsClosureClicked", true);
                    parameters.Add("IsFromOpenTaskCount", true);

                    // The estimated start and end dates of the job become the date range of the
                    // target view.
                    parameters.Add("FromDate", jobDetails.EstimatedStartDate);
                    parameters.Add("ToDate", jobDetails.EstimatedEndDate);
                    List<JSAStatus> jobStatusList = new List<JSAStatus>();
                    jobStatusList.Add(JSAStatus.Approved);
                    parameters.Add("JSAStatusList", jobStatusList);
                    parameters.Add("JobId", jobDetails.JobId);
                }
                VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateJobSafetyAnalysisView(parameters);
            }
        }

        /// <summary>
        /// Opens the job view with a status filter chosen by the active tab, so the target list
        /// shows the job under the status it currently holds.
        /// </summary>
        private void NavigateJSA(JsaJobDetailResponseViewModel jobDetails)
        {
            // Same guard as NavigateToTaskBreakdownSection: without a job id and a selected vessel
            // nothing happens.
            if (jobDetails is not null && !string.IsNullOrWhiteSpace(jobDetails.JobId) && _param is not null && _param.SelectedVessel is not null)
            {
                var parameters = new Dictionary<string, object>();
                {
                    parameters.Add("VesselId", _param.SelectedVessel.Identifier);
                    parameters.Add("IsVesselClickedKey", false);
                    parameters.Add("VesselName", !string.IsNullOrWhiteSpace(_param.SelectedVessel.DisplayText) ? _param.SelectedVessel.DisplayText : string.Empty);
                    parameters.Add("IsFromVesselDashboard", true);
                    parameters.Add("IsFromPendingActions", true);
                    parameters.Add("FromDate", jobDetails.EstimatedStartDate);
                    parameters.Add("ToDate", jobDetails.EstimatedEndDate);
                    // IsClosureClicked is true only when the overdue tab is active.
                    if (IsOverdueForClosureSelected)
                    {
                        parameters.Add("IsClosureClicked", true);
                    }
                    else
                    {
                        parameters.Add("IsClosureClicked", false);
                    }
                    List<JSAStatus> jobStatusList = new List<JSAStatus>();
                    // The status filter passed on depends on the tab: overdue passes Approved,
                    // vessel approval passes Submitted, office approval passes WaitingForApproval,
                    // reopened passes ReOpened.
                    if (IsOverdueForClosureSelected)
                    {
                        jobStatusList.Add(JSAStatus.Approved);
                    }
                    else if (IsVesselApprovalPendingSelected)
                    {
                        jobStatusList.Add(JSAStatus.Submitted);
                    }
                    else if (IsOfficeApprovalPendingSelected)
                    {
                        jobStatusList.Add(JSAStatus.WaitingForApproval);
                    }
                    else if (IsReopenedJsaSelected)
                    {
                        jobStatusList.Add(JSAStatus.ReOpened);
                    }

                    // If no tab flag is true the list is sent empty.
                    parameters.Add("JSAStatusList", jobStatusList);
                    parameters.Add("JobId", jobDetails.JobId);
                }
                VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateJobSafetyAnalysisView(parameters);
            }
        }


        /// <summary>
        /// Creates the header view model once and reuses it on later refreshes, only changing its
        /// vessel id before reloading it.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail is null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            await VesselHeaderDetail.RefreshDetail();
        }

        /// <summary>
        /// The tab flags are set before the selections, so the GetAvailableActionRights calls fired
        /// by the selection setters already see the office tab as active.
        /// </summary>
        private void OfficeApprovalPending()
        {
            IsOfficeApprovalPendingSelected = true;
            IsVesselApprovalPendingSelected = false;
            IsOverdueForClosureSelected = false;
            IsReopenedJsaSelected = false;
            // The other tabs' selections are cleared and the first office item becomes the
            // selection, or null when the list is empty.
            SelectedReopenDetail = null;
            SelectedVesselApprovalDetail = null;
            SelectedOfficeApprovalDetail = OfficeApprovalPendingDetail != null && OfficeApprovalPendingDetail.Any() ? OfficeApprovalPendingDetail.FirstOrDefault() : null;
        }
        /// <summary>
        /// Same pattern as OfficeApprovalPending for the vessel approval tab: flags first, then
        /// clear the other selections and pick the first vessel item.
        /// </summary>
        private void VesselApprovalPending()
        {
            IsOfficeApprovalPendingSelected = false;
            IsVesselApprovalPendingSelected = true;
            IsOverdueForClosureSelected = false;
            IsReopenedJsaSelected = false;
            SelectedReopenDetail = null;
            SelectedOfficeApprovalDetail = null;
            SelectedVesselApprovalDetail = VesselApprovalPendingDetail != null && VesselApprovalPendingDetail.Any() ? VesselApprovalPendingDetail.FirstOrDefault() : null;
        }
        /// <summary>
        /// Only the flags change here; the other tabs' selections stay and no rights fetch is
        /// started.
        /// </summary>
        private void OverdueForClosure()
        {
            IsOfficeApprovalPendingSelected = false;
            IsVesselApprovalPendingSelected = false;
            IsOverdueForClosureSelected = true;
            IsReopenedJsaSelected = false;
           
        }
        /// <summary>
        /// Flags first, then the approval selections are cleared and the first reopened item is
        /// selected, which fetches rights for it.
        /// </summary>
        private void ReopenedJsa()
        {
            IsOfficeApprovalPendingSelected = false;
            IsVesselApprovalPendingSelected = false;
            IsOverdueForClosureSelected = false;
            IsReopenedJsaSelected = true;
            SelectedOfficeApprovalDetail = null;
            SelectedVesselApprovalDetail = null;
            SelectedReopenDetail = ReopenedJsaDetail != null && ReopenedJsaDetail.Any() ? ReopenedJsaDetail.FirstOrDefault() : null;
        }

        /// <summary>
        /// Builds the reopened tab's collection with a filter on the ReOpened status key for the
        /// current vessel.
        /// </summary>
        private void GetReopenedJsaDetail()
        {
            var request = new JsaJobDetailRequest();
            request.VesselId = _vesselId;
            request.StatusIdList = new List<string> { EnumsHelper.GetKeyValue(JSAStatus.ReOpened) };
            ReopenedJsaDetail = new JobSafetyAnalysisDetailsCollection(NavigationContext, request);
        }

        /// <summary>
        /// Builds the vessel approval tab's collection, filtered on the Submitted status.
        /// </summary>
        private void GetVesselApprovalPendingDetail()
        {
            var request = new JsaJobDetailRequest();
            request.VesselId = _vesselId;
            request.StatusIdList = new List<string> { EnumsHelper.GetKeyValue(JSAStatus.Submitted) };
            VesselApprovalPendingDetail = new JobSafetyAnalysisDetailsCollection(NavigationContext, request);
        }

        /// <summary>
        /// Builds the office approval tab's collection, filtered on the WaitingForApproval status.
        /// </summary>
        private void GetOfficeApprovalPendingDetail()
        {
            var request = new JsaJobDetailRequest();
            request.VesselId = _vesselId;
            request.StatusIdList = new List<string> { EnumsHelper.GetKeyValue(JSAStatus.WaitingForApproval) };
            OfficeApprovalPendingDetail = new JobSafetyAnalysisDetailsCollection(NavigationContext, request);
        }

        /// <summary>
        /// Needs a selected reopened job, then either the Submitted or WaitingForApproval right, or
        /// a match between the job's creator role and the user's primary role; the active tab is
        /// not checked.
        /// </summary>
        private bool CanEditJsa()
        {
            return (ReopenedJsaDetail != null && ReopenedJsaDetail.Any() && ReopenedJsaDetail.SelectedItem != null
                && ((_availableActionRights != null && (_availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(JSAStatus.Submitted)) || _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(JSAStatus.WaitingForApproval))))
                || (_loginUserDetail != null && _loginUserDetail.PrimaryRole != null && ReopenedJsaDetail.SelectedItem.CreatorRoleIdentifier == _loginUserDetail.PrimaryRole.RoleId)));
        }

        /// <summary>
        /// Opens the job wizard in edit mode for the reopened selection; the vessel name is null
        /// when the start parameter has no vessel.
        /// </summary>
        private void EditJsa()
        {
            var vesselName = _param is not null && _param.SelectedVessel is not null ? _param.SelectedVessel.DisplayText : null;
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateCreateJobWizardView(NavigationContext, new EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter()
            {
                vesselId = _vesselId,
                JobId = ReopenedJsaDetail.SelectedItem.JobId,
                vesselName = vesselName,
                IsInEditMode = true,
                OnSaveAction = () => RefreshData()
            });
        }

        /// <summary>
        /// Reloads the three status-filtered collections; the overdue list is not touched, since it
        /// comes only from the start parameter.
        /// </summary>
        private void RefreshData()
        {
            ReopenedJsaDetail?.Refresh();
            VesselApprovalPendingDetail?.Refresh();
            OfficeApprovalPendingDetail?.Refresh();
        }

        /// <summary>
        /// The user is cleared first, so a cancelled load leaves it null and CanEditJsa then
        /// depends on the server rights alone.
        /// </summary>
        private async Task GetCurrentUser()
        {
            _loginUserDetail = null;
            AddIsBusy();
            try
            {
                _loginUserDetail = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }           
        }

        /// <summary>
        /// The field is reset without a notification; only a matching attribute leads to the single
        /// notification at the end, so a missing attribute leaves false.
        /// </summary>
        private async Task CheckTaskCompletionRequired()
        {
            _isTaskCompletionMandatory = false;
            // Uses the current token without releasing it first; a cancellation just leaves
            // attributes null.
            var token = GetCurrentCancellationToken();
            List<VesselAttributeSpecificValue> attributes = null;
            var vesselSpecificAttributes = new VesselAttributeSpecificValueReq()
            {
                VesselId = _vesselId,
                VesselSpecificAttributes = new List<string> { EnumsHelper.GetKeyValue(VesSpecificAttributeType.VesselSpecificAttribute) },
            };

            try
            {
                attributes = await VMService.DataService.SSMarineAPI.GetVesselSpecificAttributeValues(vesselSpecificAttributes, token);
            }
            catch (OperationCanceledException)
            {

            }

            if (attributes != null)
            {
                // The attribute is matched by the same key that was requested.
                var taskCompletionRequired = attributes.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(VesSpecificAttributeType.VesselSpecificAttribute));
                if (taskCompletionRequired != null)
                {
                    // A set bit value takes precedence over the global text value.
                    if (taskCompletionRequired.BitValue.HasValue == true)
                    {
                        _isTaskCompletionMandatory = taskCompletionRequired.BitValue.Value;
                    }
                    else
                    {
                        // bool.TryParse accepts "true" or "false" in any case; any other text sets
                        // the flag to false.
                        _ = bool.TryParse(taskCompletionRequired.GlobalValue, out _isTaskCompletionMandatory);
                    }
                    RaisePropertyChanged(() => IsTaskCompletionMandatory);
                }
            }
        }

        /// <summary>
        /// Enabled only when the server granted the Submitted transition for the selected job.
        /// </summary>
        private bool CanSubmitJob()
        {
            bool isEnabled = false;
          
            if (_availableActionRights != null && _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(JSAStatus.Submitted)))
            {
                isEnabled = true;
            }
            return isEnabled;
        }

        /// <summary>
        /// Submitting needs a selected reopened job; without one the command returns without any
        /// dialog.
        /// </summary>
        private void SubmitJob()
        {
            var riskRatingDesc = ReopenedJsaDetail != null && ReopenedJsaDetail.Any() && SelectedReopenDetail != null ? SelectedReopenDetail.RiskFactorDescription : null;
            if (riskRatingDesc is null)
            {
                return;
            }
            // The leading digit of the risk description decides the path: 3 or more shows the risk
            // warning first, otherwise only the final confirmation is shown.
            int riskFactorDesc = Convert.ToInt32((riskRatingDesc.Substring(0, 1)));
            if (riskFactorDesc >= 3)
            {
                var model = new DialogParameters()
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "There are one or more hazards with risk factor 3 and above.\nReducing the risk factor is recommended.\nClick \"Yes\" if you still want to submit JSA for approval or Click \"No\" if you want to add further control measures.",
                    Closed = SubmitConfirmationAction,
                };

                VMService.DialogService.Confirm(model);
            }
            else
            {
                // The job is submitted only after this confirmation, and the request runs without
                // being awaited.
                VMService.DialogService.Confirm("Please note , you cannot edit job once submitted for approval. \nSelect Yes to submit for approval.", (confirmed) =>
                {
                    if (confirmed == true)
                    {
                        _ = SubmitForApproval();
                    }
                });
            }
        }
        
        /// <summary>
        /// After the risk warning, Yes leads to the same final confirmation as the low-risk path;
        /// No or closing the dialog ends the flow.
        /// </summary>
        private void SubmitConfirmationAction(bool? value)
        {
            if (value == true)
            {
                VMService.DialogService.Confirm("Please note , you cannot edit job once submitted for approval. \nSelect Yes to submit for approval.", (confirmed) =>
                {
                    if (confirmed == true)
                    {
                        _ = SubmitForApproval();
                    }
                });     
            }
        }

        /// <summary>
        /// The job id is read again when the request starts, from the reopened selection at that
        /// moment.
        /// </summary>
        private async Task SubmitForApproval()
        {
            var jobId = ReopenedJsaDetail != null && ReopenedJsaDetail.Any() && SelectedReopenDetail != null ? SelectedReopenDetail.JobId : null;

            AddIsBusy();
            UpdateResponse<bool> response = null;

            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            try
            {
                response = await VMService.DataService.VesselJSAService.JSASubmitForApproval(jobId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            

            // A success message and a reload of the tabs follow only a true result; a false
            // result, a null response or a cancellation give no feedback here.
            if (response != null && response.Result == true)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Job successfully sent for approval");
                RefreshData();
            }
        }

        /// <summary>
        /// Cancelling needs a selected reopened job whose displayed status text is the description
        /// of Draft, ReOpened or Approved, plus the Cancelled right from the server.
        /// </summary>
        private bool CanCancelJobSafetyAnalysis()
        {
            return (ReopenedJsaDetail != null && ReopenedJsaDetail.Any() && SelectedReopenDetail != null && (SelectedReopenDetail.Status == EnumsHelper.GetDescription(JSAStatus.Draft) || SelectedReopenDetail.Status == EnumsHelper.GetDescription(JSAStatus.ReOpened) || SelectedReopenDetail.Status == EnumsHelper.GetDescription(JSAStatus.Approved))
                    && (_availableActionRights != null && _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(JSAStatus.Cancelled))));
        }

        /// <summary>
        /// Navigates to the status-change view with the Cancelled status; no OnSaveAction is given,
        /// so RefreshData is not chained to this navigation.
        /// </summary>
        private void CancelJobSafetyAnalysis()
        {
            var selectedItem = ReopenedJsaDetail != null && ReopenedJsaDetail.Any() && SelectedReopenDetail != null ? SelectedReopenDetail : null;
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateCancelJobSafetyAnalysis(NavigationContext, new EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter
            {
                JobId = selectedItem.JobId,
                status = JSAStatus.Cancelled,
                sharedObject = selectedItem
            });
        }

        /// <summary>
        /// Enabled only when the server granted the WaitingForApproval transition for the selected
        /// job.
        /// </summary>
        private bool CanSendToOfficeJob()
        {
            bool isEnabled = false;

            if (_availableActionRights != null && _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(JSAStatus.WaitingForApproval)))
            {
                isEnabled = true;
            }
            return isEnabled;
        }

        /// <summary>
        /// The confirmation text states the job can no longer be edited once sent; only a Yes
        /// starts the request.
        /// </summary>
        private void SentToOffice()
        {            
            VMService.DialogService.Confirm("Please note , you cannot edit job once sent to office for approval. \nSelect Yes to send to office.", (confirmed) =>
            {
                if (confirmed == true)
                {
                    _ = SentToOfficeApproval();
                }
            });
        }

        /// <summary>
        /// Same flow as SubmitForApproval but calls the send-to-office service for the reopened
        /// selection.
        /// </summary>
        private async Task SentToOfficeApproval()
        {
            var jobId = ReopenedJsaDetail != null && ReopenedJsaDetail.Any() && SelectedReopenDetail != null ? SelectedReopenDetail.JobId : null;

            AddIsBusy();
            UpdateResponse<bool> response = null;
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            try
            {
                 response = await VMService.DataService.VesselJSAService.SendJSAToOffice(jobId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Result == true)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Job sent to office successfully");
                RefreshData();
            }
        }

        /// <summary>
        /// Frees the overdue list and the three tab collections, then drops the cached commands so
        /// they are rebuilt on the next access.
        /// </summary>
        public override void Cleanup()
        {
            // The overdue list goes through its property, which raises a notification; the tab
            // collections below are cleared through their fields without one.
            if (ClosureList is not null)
            {
                ClosureList.Clear();
                ClosureList = null;
            }
            if (_reopenedJsaDetail is not null)
            {
                _reopenedJsaDetail.Cleanup();
                _reopenedJsaDetail = null;
            }
            if (_vesselApprovalPendingDetail is not null)
            {
                _vesselApprovalPendingDetail.Cleanup();
                _vesselApprovalPendingDetail = null;
            }
            if (_officeApprovalPendingDetail is not null)
            {
                _officeApprovalPendingDetail.Cleanup();
                _officeApprovalPendingDetail = null;
            }
            _approveJsaCommand = null;
            _cancelJobCommand = null;
            _editJsaCommand = null;
            _navigateJSACommand = null;
            _submitCommand = null;
            _sentOfficeCommand = null;
            _reopenedJsaCommand = null;
            _rejectJsaCommand = null;

            base.Cleanup();
        }
    }
}
