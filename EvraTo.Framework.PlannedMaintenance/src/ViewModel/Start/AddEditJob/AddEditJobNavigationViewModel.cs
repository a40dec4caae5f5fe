/*
 * Drives one navigation tab for adding, viewing, editing, copying, requesting or approving a
 * single planned maintenance job on a vessel. RefreshAsync reads the navigation parameter into
 * mode flags, sets labels, buttons and the title from those flags, then loads the job, its system
 * area path, the vessel header and the interval lookups before it builds the tabs. Every tab is
 * handed the same SharedObject, which holds the job. Each save or approval first has SetSave push
 * tab state into SharedObject and then calls SharedObject.Save. A successful save raises
 * SaveExecuted, which notifies the parent list, uploads attachments and closes the tab. Messenger
 * registrations receive the condition-monitoring flag and the reject comment, and Cleanup undoes
 * them.
 */
#region using directives

using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob.Rounds;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.PlannedMaintenance.View.Start.AddEditJob;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob
{
    /// <summary>
    /// Navigation view model titled "Jobs". It owns the mode flags taken from navigation, the tab
    /// collection and the shared job object that all tabs edit.
    /// </summary>
    public class AddEditJobNavigationViewModel : BaseNavigationViewModel
    {
        #region Declarations

        /// <summary>
        /// Taken from "PendingDialogParameter". When true, ShowButtons is false and SetSaveMessage
        /// reports an approval instead of an update.
        /// </summary>
        private bool _isFromPendingDialog = false;
        /// <summary>
        /// Taken from "ApproveRequestParameter". Drives the Approve/Reject buttons and, outside
        /// vessel view, the Process Request ribbon button.
        /// </summary>
        private bool _isApproveRequestMode;
        /// <summary>
        /// Taken from "ApproveTechRequestParameter" only when the dictionary has that key,
        /// otherwise false. Drives the technical review buttons and also enables the Process
        /// Request ribbon button.
        /// </summary>
        private bool _isApproveTechRequestMode;
        /// <summary>
        /// Starts at 80 and becomes 100 in request mode, where the label is the longer "Send to
        /// Office".
        /// </summary>
        private int _saveButtonWidth = 80;
        private string _vesselId;
        private string _parentId;
        /// <summary>
        /// Kept after extraction so that Cancel can rerun RefreshAsync with exactly the same
        /// navigation values. It is also handed to SetURL as the page's navigation parameter.
        /// </summary>
        private Dictionary<string, object> _parameter;
        /// <summary>
        /// Empty or whitespace means a new job. This value decides the title, request mode, the
        /// Edit button, which mapping tabs are built and whether the audit log tab appears.
        /// </summary>
        private string _jobId;
        /// <summary>
        /// Copy mode: the loaded job is not bound, SetSave clears PjbId so the save creates a new
        /// job, and no audit log tab is added.
        /// </summary>
        private bool _createCopy;
        /// <summary>
        /// Starts as the system area passed by navigation. GetJobDetails replaces it with the
        /// loaded job's PgrId when that is set.
        /// </summary>
        private string _selectedSystemAreaId;
        /// <summary>
        /// True when opened read-only. ToggleEdit sets it to false, and only a new RefreshAsync
        /// with a view-mode parameter sets it back to true.
        /// </summary>
        private bool _isInViewMode;
        /// <summary>
        /// Direct references to the tabs inside Items, used for edit-mode switching, validation and
        /// mapping checks. RefreshAsync nulls them before the tabs are rebuilt.
        /// </summary>
        private JobDetailsTabViewModel _jobDetailsTab;
        private ComponentMappingTabViewModel _componentMappingTab;
        private RoundsComponentMappingTabViewModel _roundsComponentMappingTab;
        /// <summary>
        /// When true, both save paths set SharedObject.IsDeleted to false before saving.
        /// </summary>
        private bool _retrieveJob;
        private JobParameterTabViewModel _jobParameterTab;
        /// <summary>
        /// These three flags record which action started the Report E-Form confirmation, so that
        /// its Yes handler can resume the same save: office, vessel or approval.
        /// </summary>
        private bool _isSaveInOffice;
        private bool _isSaveInVessel;
        private bool _isApproveJobRequest;
        /// <summary>
        /// Replaced by GetJobRequestControlRightsAsync from the service, and cleared first on each
        /// fetch.
        /// </summary>
        private List<string> _availableActionRights;
        private string _requestId;
        /// <summary>
        /// Technical review choice, set by ApproveTech, ApproveShortList or RejectTech.
        /// ResetReviewSelection clears all three when the comment dialog closes or is cancelled.
        /// SetSave reads them to fill the review fields on the entity.
        /// </summary>
        private bool _isTechApprove;
        private bool _isTechApproveShortlist;
        private bool _isTechReject;
        /// <summary>
        /// Comment entered in the review dialog. SetSave copies it to Entity.Comments only when a
        /// technical review flag is set.
        /// </summary>
        private string _comment;
        private bool _isRequestMode;
        private bool _showPendingRequestButtons;
        private bool _showTechRequestButtons;
        private bool _showButtons;
        private bool _processRequestButton;
        private string _saveButtonLabel;
        private ReportFormTabViewModel _reportFormTab;
        /// <summary>
        /// Lookup lists loaded once per refresh and passed by reference into the details and
        /// component mapping tabs.
        /// </summary>
        private List<Lookup> _calendarBasedList;
        private List<Lookup> _counterBasedList;
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _scheduleList;
        #endregion

        #region Public Properties

        /// <summary>
        /// Width of the Save button.
        /// </summary>
        public int SaveButtonWidth
        {
            get { return _saveButtonWidth; }
            // Set (from MvvmLight) stores the value and raises PropertyChanged when it differs, so
            // the bound button width updates.
            set { Set(() => SaveButtonWidth, ref _saveButtonWidth, value); }
        }

        /// <summary>
        /// True if job is for sending request.
        /// </summary>
        public bool IsRequestMode
        {
            // Computed by SetRequestMode. It decides the save label and width, the save message,
            // and whether a vessel save goes through the request confirmation in SaveJobOnVessel.
            get { return _isRequestMode; }
            set { Set(() => IsRequestMode, ref _isRequestMode, value); }
        }

        /// <summary>
        /// True if Approve and Reject buttons should be displayed.
        /// </summary>
        public bool ShowPendingRequestButtons
        {
            get { return _showPendingRequestButtons; }
            set { Set(() => ShowPendingRequestButtons, ref _showPendingRequestButtons, value); }
        }

        /// <summary>
        /// True if Approve and Reject buttons should be displayed.
        /// </summary>
        public bool ShowTechRequestButtons
        {
            get { return _showTechRequestButtons; }
            set { Set(() => ShowTechRequestButtons, ref _showTechRequestButtons, value); }
        }

        /// <summary>
        /// True when should display action buttons.
        /// </summary>
        public bool ShowButtons
        {
            get { return _showButtons; }
            set { Set(() => ShowButtons, ref _showButtons, value); }
        }

        /// <summary>
        /// True when should display Process Approval buttons.
        /// </summary>
        public bool ShowProcessRequestButton
        {
            // Backed by _processRequestButton, which GetProcessRequestButton reads directly rather
            // than through this property.
            get { return _processRequestButton; }
            set { Set(() => ShowProcessRequestButton, ref _processRequestButton, value); }
        }

        /// <summary>
        /// Saving button label.
        /// </summary>
        public string SaveButtonLabel
        {
            get { return _saveButtonLabel; }
            set { Set(() => SaveButtonLabel, ref _saveButtonLabel, value); }
        }

        /// <summary>
        /// Created by InitialiseTabs. SetReportFormTabVisibility controls its IsVisible, and a
        /// hidden tab makes SetSave clear SharedObject.PjlId.
        /// </summary>
        public ReportFormTabViewModel ReportFormTab
        {
            get { return _reportFormTab; }
            set { Set(() => ReportFormTab, ref _reportFormTab, value); }
        }

        /// <summary>
        /// Interval types from GetJobIntervalTypes(true). CounterBasedList holds the results of the
        /// false call.
        /// </summary>
        public List<Lookup> CalendarBasedList
        {
            get { return _calendarBasedList; }
            set
            {
                Set(() => CalendarBasedList, ref _calendarBasedList, value);
            }
        }

        public List<Lookup> CounterBasedList
        {
            get { return _counterBasedList; }
            set
            {
                Set(() => CounterBasedList, ref _counterBasedList, value);
            }
        }
        /// <summary>
        /// Job interval type and schedule type attributes. Both are filtered out of one attribute
        /// response by lookup code and ordered by SortOrder.
        /// </summary>
        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypeList
        {
            get { return _jobIntervalTypeList; }
            set { Set(() => JobIntervalTypeList, ref _jobIntervalTypeList, value); }
        }

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> ScheduleList
        {
            get { return _scheduleList; }
            set { Set(() => ScheduleList, ref _scheduleList, value); }
        }

        #endregion

        #region Observable Properties
        private string _vesselName;
        /// <summary>
        /// Name from the navigation parameter, passed to the tabs together with _vesselId.
        /// </summary>
        public string VesselName
        {
            get => _vesselName;
            set => Set(() => VesselName, ref _vesselName, value);
        }

        private List<SystemAreaHierarchyResponse> _systemAreaHierarchyList;
        /// <summary>
        /// Ancestry of the selected system area, ordered by descending Index. It is null when there
        /// is no area id or nothing was returned.
        /// </summary>
        public List<SystemAreaHierarchyResponse> SystemAreaHierarchyList
        {
            get => _systemAreaHierarchyList;
            set => Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value);
        }

        private EvraTo.Framework.Common.Module.ViewModelBase.MaintenanceJobViewModel _sharedObject;
        /// <summary>
        /// The job being edited and shared by every tab. GetJobDetails replaces it on each refresh
        /// and attaches this view model's event handlers to the new instance.
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModelBase.MaintenanceJobViewModel SharedObject
        {
            get => _sharedObject;
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        private TabCollectionViewModel _items;
        /// <summary>
        /// Rebuilt on every InitialiseTabs call. The private setter keeps replacement inside this
        /// class.
        /// </summary>
        public TabCollectionViewModel Items
        {
            get => _items;
            private set => Set(() => Items, ref _items, value);
        }

        private bool _isNewJob;
        public bool IsNewJob
        {
            get => _isNewJob;
            set => Set(() => IsNewJob, ref _isNewJob, value);
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Created on the first refresh and reused afterwards; only its VesselId changes. Its
        /// VesselDetail is passed into the report form tab.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }
        #endregion

        #region Actions Ribbon Button

        private MenuItem _toggleEditModeButton;
        /// <summary>
        /// Lazily built, but GetToggleEditModeButton returns null when the button does not apply.
        /// In that case nothing is cached and each read evaluates the conditions again.
        /// </summary>
        public MenuItem ToggleEditModeButton => _toggleEditModeButton ?? (_toggleEditModeButton = GetToggleEditModeButton());

        private MenuItem _actions;
        /// <summary>
        /// Set only by AddBlueRibbonButtons. It stays null when neither the Edit nor the Process
        /// Request button applies.
        /// </summary>
        public MenuItem Actions => _actions;

        #endregion

        #region Actions Ribbon Button Commands

        private RelayCommand _approveCommand;
        public RelayCommand ApproveCommand => _approveCommand ?? (_approveCommand = new RelayCommand(Approve, CanApprove));

        private RelayCommand _rejectCommand;
        /// <summary>
        /// Opens the reject dialog with this view model's ID. The entered comment comes back as a
        /// string message on that token and reaches Reject.
        /// </summary>
        public RelayCommand RejectCommand => _rejectCommand ?? (_rejectCommand = new RelayCommand(NavigateReject, CanReject));

        private RelayCommand _cancelRequestCommand;
        /// <summary>
        /// Closes the tab without saving, after clearing dirty state.
        /// </summary>
        public RelayCommand CancelRequestCommand => _cancelRequestCommand ?? (_cancelRequestCommand = new RelayCommand(CancelRequest, CanCancelRequest));

        #endregion

        #region Command

        private RelayCommand _saveOnOfficeCommand;
        /// <summary>
        /// The CanExecute checks depend on dirty state, so RaiseCommandChanges must be called after
        /// edits for these buttons to enable.
        /// </summary>
        public RelayCommand SaveOnOfficeCommand => _saveOnOfficeCommand ?? (_saveOnOfficeCommand = new RelayCommand(SaveOnOffice, CanSaveOnOffice));

        private RelayCommand _saveOnVesselCommand;
        public RelayCommand SaveOnVesselCommand => _saveOnVesselCommand ?? (_saveOnVesselCommand = new RelayCommand(SaveOnVessel, CanSaveOnVessel));

        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));

        private RelayCommand _toggleEditCommand;
        /// <summary>
        /// Asks for confirmation first. Confirm switches to edit mode only on an explicit Yes.
        /// </summary>
        public RelayCommand ToggleEditCommand => _toggleEditCommand ?? (_toggleEditCommand = new RelayCommand(() => VMService.DialogService.Confirm("Do you want to switch to edit mode?", Confirm), CanToggleEdit));

        private RelayCommand _enableApproveModeCommand;
        /// <summary>
        /// Guarded by a permission check and view mode in CanEnableApproveMode.
        /// </summary>
        public RelayCommand EnableApproveModeCommand => _enableApproveModeCommand ?? (_enableApproveModeCommand = new RelayCommand(EnableApproveMode, CanEnableApproveMode));

        private RelayCommand _approveTechCommand;
        /// <summary>
        /// The technical review commands have no CanExecute, so they stay enabled whenever they are
        /// bound.
        /// </summary>
        public RelayCommand ApproveTechCommand => _approveTechCommand ?? (_approveTechCommand = new RelayCommand(ApproveTech));

        private RelayCommand _approveShortListCommand;
        public RelayCommand ApproveShortListCommand => _approveShortListCommand ?? (_approveShortListCommand = new RelayCommand(ApproveShortList));

        private RelayCommand _rejectTechCommand;
        public RelayCommand RejectTechCommand => _rejectTechCommand ?? (_rejectTechCommand = new RelayCommand(RejectTech));

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditJobNavigationViewModel"/> class.
        /// </summary>
        public AddEditJobNavigationViewModel()
            : base("Jobs", "Jobs", new ResourceIcon("JobsGeometry"))
        {
            // The "ConditionBasedMonitoringJob" message carries whether condition-based monitoring
            // is selected, which hides or shows the report form tab.
            Messenger.Default.Register<bool>(this, "ConditionBasedMonitoringJob", SetReportFormTabVisibility);
            // A string sent on this instance's ID token is treated as a rejection comment. The
            // reject dialog opened by NavigateReject replies on this token.
            Messenger.Default.Register<string>(this, ID, Reject);
            // In the designer, a single placeholder details tab is shown and no data is loaded.
            if (IsInDesignMode)
            {
                Items = new TabCollectionViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), new[] { new JobDetailsTabViewModel() });
            }
        }

        /// <summary>
        /// Runs on every navigation to this tab and again on Cancel. It resets state, derives modes
        /// from the parameter, loads data in parallel and only then builds the tabs.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // dispose current tabs
            _jobDetailsTab = null;
            _jobParameterTab = null;
            _componentMappingTab = null;
            _roundsComponentMappingTab = null;
            // Clearing dirty state up front stops leftover edits from the previous job from
            // enabling Save or Cancel during the reload.
            this.ClearIsDirty();
            NavigationContext?.ClearIsDirty();
            AddIsBusy();

            // A fresh token is created for this refresh, and each load below except the vessel
            // header receives it.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            // The order of these calls matters. Later steps read fields set earlier: request mode
            // feeds the label and width, and SetButtonsVisibilities sets _showButtons and
            // _processRequestButton, which the ribbon button getters read.
            ExtractParameters(parameter);
            SetRequestMode();
            SetSaveButtonLabel();
            SetSaveButtonWidth();
            SetButtonsVisibilities();
            SetTabTitle();
            AddBlueRibbonButtons();
            try
            {
                // The loads share one cancellation token. The system area lookup runs after the
                // job details load, and the rest run in parallel. InitialiseTabs
                // must run only after all of them finish, because the tabs read SharedObject,
                // VesselHeaderDetail.VesselDetail and the lookup lists that these loads fill.
                await Task.WhenAll(GetJobDetailsAndSystemAreaPath(cancelToken), GetVesselHeaderDetail(), GetJobDropDownsBasedOnAttributes(cancelToken));
            }
            finally
            {
                // Placed in finally so the busy indicator is released even if one of the loads
                // throws.
                RemoveIsBusy();
            }
            // The tabs are built after the busy indicator is released, from the data the loads
            // just filled.
            InitialiseTabs();
            // Runs after InitialiseTabs because GetJobDetails replaced SharedObject, and the
            // message must be set on the new instance.
            SetSaveMessage();
        }

        /// <summary>
        /// Re-evaluates CanExecute for the save, cancel, edit and process request commands. It runs
        /// on every SharedObject property change and on each tab's ValueChanged callback.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            SaveOnVesselCommand?.RaiseCanExecuteChanged();
            SaveOnOfficeCommand?.RaiseCanExecuteChanged();
            CancelCommand?.RaiseCanExecuteChanged();
            ToggleEditCommand?.RaiseCanExecuteChanged();
            EnableApproveModeCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Valid only if every visible tab, the shared job and the base all pass. Hidden tabs, such
        /// as the unused mapping tab, are skipped.
        /// </summary>
        public override bool Validate()
        {
            var isValid = true;

            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(item =>
                {
                    if (item.IsVisible)
                    {
                        // Validate is called before the && so that every visible tab runs its
                        // validation and shows its errors even after an earlier tab failed. For
                        // example, if tab 1 fails, tab 2 is still validated.
                        isValid = item.Validate() && isValid;
                    }
                });
            }

            if (SharedObject != null)
            {
                isValid = SharedObject.Validate() && isValid;
            }

            return base.Validate() && isValid;
        }

        private void SetSaveButtonLabel()
        {
            SaveButtonLabel = IsRequestMode ? "Send to Office" : "Save";
        }

        private void SetSaveButtonWidth()
        {
            SaveButtonWidth = IsRequestMode ? 100 : 80;
        }

        /// <summary>
        /// Request mode applies only to a new job created from vessel view. For example, vessel
        /// view with an empty _jobId gives true; any office view or an existing job gives false.
        /// </summary>
        private void SetRequestMode()
        {
            IsRequestMode = IsVesselView && string.IsNullOrWhiteSpace(_jobId);
        }

        private void SetButtonsVisibilities()
        {
            // Jobs opened from the pending dialog show no action buttons. The Process Request
            // button needs approve-request mode and is shown only outside vessel view.
            ShowButtons = !_isFromPendingDialog;
            SetPendingRequestButtonVisibilities();
            ShowProcessRequestButton = _isApproveRequestMode && !IsVesselView;
        }

        /// <summary>
        /// Also called after switching to edit mode, because these buttons depend on _isInViewMode
        /// and appear only once it is false.
        /// </summary>
        private void SetPendingRequestButtonVisibilities()
        {
            ShowPendingRequestButtons = !_isInViewMode && _isApproveRequestMode;
            ShowTechRequestButtons = !_isInViewMode && _isApproveTechRequestMode;
        }

        #region Methods

        /// <summary>
        /// Checked in priority order: request, then pending dialog, then existing job. A new job
        /// saved in the office gets no message set here.
        /// </summary>
        private void SetSaveMessage()
        {
            if (SharedObject != null)
            {
                if (_isRequestMode)
                {
                    SharedObject.SaveMessage = "New job request sent successfully.";
                }
                else if (_isFromPendingDialog)
                {
                    SharedObject.SaveMessage = "Job approved successfully.";
                }
                else if (!string.IsNullOrWhiteSpace(SharedObject.PjbId))
                {
                    SharedObject.SaveMessage = "Job updated successfully.";
                }
            }
        }

        /// <summary>
        /// Handles both the messenger flag and direct calls that pass whether CbtId is set. The tab
        /// is visible only when condition-based monitoring, certificates and the E-Form requirement
        /// are all off. For example, false/false/false gives visible, and any true hides it.
        /// </summary>
        private void SetReportFormTabVisibility(bool isCbmSelected)
        {
            if (ReportFormTab != null)
            {
                ReportFormTab.IsVisible = !isCbmSelected && !SharedObject.IsCertificatesSelected && !SharedObject.PJBEFomRequired;
            }
        }

        /// <summary>
        /// A string parameter is parsed against the template below. A dictionary parameter is used
        /// as it is. Any other type, or null, leaves every field holding its value from the
        /// previous refresh.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter != null && parameter is string)
            {
                var parameterTemplate = new Dictionary<string, object>
                {
                    { "VesselName", string.Empty },
                    { "VesselId", string.Empty },
                    { "ParentId", string.Empty },
                    { "JobId", string.Empty },
                    { "CopyJobKey", false },
                    { "SystemAreaKey", string.Empty },
                    { "IsInViewMode", false },
                    { "RetrieveJob", false },
                    { "PendingDialogParameter", false },
                    { "ApproveRequestParameter", false }
                };

                // The template lists the keys to extract, with their defaults. The `as` cast gives
                // null if the helper's result is not a Dictionary<string, object>.
                _parameter = ContextDataHelper.GetAllSourceParameters(parameterTemplate, parameter as string) as Dictionary<string, object>;
            }
            else
            {
                _parameter = parameter as Dictionary<string, object>;
            }
            if (_parameter != null)
            {
                // The dictionary indexer throws KeyNotFoundException for a missing key, so a
                // dictionary parameter must contain these eight keys. The three keys below are
                // optional.
                VesselName = Convert.ToString(_parameter["VesselName"]);
                _vesselId = Convert.ToString(_parameter["VesselId"]);
                _parentId = Convert.ToString(_parameter["ParentId"]);
                _jobId = Convert.ToString(_parameter["JobId"]);
                _createCopy = Convert.ToBoolean(_parameter["CopyJobKey"]);
                _selectedSystemAreaId = Convert.ToString(_parameter["SystemAreaKey"]);
                _isInViewMode = Convert.ToBoolean(_parameter["IsInViewMode"]);
                _retrieveJob = Convert.ToBoolean(_parameter["RetrieveJob"]);
                // The optional flags are read only when the key is present, and the value must be
                // a boxed bool for the cast to succeed.
                _isFromPendingDialog = _parameter.ContainsKey("PendingDialogParameter") ? (bool)_parameter["PendingDialogParameter"] : false;
                _isApproveRequestMode = _parameter.ContainsKey("ApproveRequestParameter") ? (bool)_parameter["ApproveRequestParameter"] : false;
                _isApproveTechRequestMode = _parameter.ContainsKey("ApproveTechRequestParameter") ? (bool)_parameter["ApproveTechRequestParameter"] : false;
            }

            // Page tags made from the vessel id and job id, each defaulting to an empty string.
            var sourcesTags = new Tuple<string, string>(!string.IsNullOrWhiteSpace(_vesselId) ? _vesselId : string.Empty,
                    !string.IsNullOrWhiteSpace(_jobId) ? _jobId : string.Empty);

            // Registers this page's source tags and navigation details, module, view and parameter
            // dictionary, with the base class.
            SetURL(new PageSourceParameters()
            {
                PageTags = ContextDataHelper.GenerateSourceTags(sourcesTags),
                NavigationDetails = new PageSourceNavigationDetails()
                {
                    ModuleName = "PlannedMaintenance",
                    ViewName = nameof(AddEditJobNavigationView),
                    Param = _parameter
                }
            });
        }

        /// <summary>
        /// View mode takes precedence. Otherwise a job id means Edit and no job id means Add, so
        /// the last branch always applies when it is reached.
        /// </summary>
        private void SetTabTitle()
        {
            if (_isInViewMode)
            {
                Title = Constant.ViewJobTitle;
            }
            else if (!string.IsNullOrWhiteSpace(_jobId))
            {
                Title = Constant.EditJobTitle;
            }
            else if (string.IsNullOrWhiteSpace(_jobId))
            {
                Title = Constant.AddJobTitle;
            }
        }

        /// <summary>
        /// Disposes the previous ribbon menu first, then builds a new one for each button whose
        /// getter returns an item. The property change lets the ribbon rebind to the new menu.
        /// </summary>
        private void AddBlueRibbonButtons()
        {
            CleanupActions();

            if (GetToggleEditModeButton() != null)
            {
                _actions = new MenuItem();
                _actions.Items.Add(GetToggleEditModeButton());
            }
            if (GetProcessRequestButton() != null)
            {
                _actions = new MenuItem();
                _actions.Items.Add(GetProcessRequestButton());
            }
            RaisePropertyChanged(() => Actions);
        }


        private MenuItem GetProcessRequestButton()
        {
            // Shown when the process-request visibility flag or the technical approval mode is
            // set. It is wired to EnableApproveModeCommand.
            return !_processRequestButton && !_isApproveTechRequestMode ? null : new MenuItem(
                "Process Request",
                "Process Request",
                new ResourceIcon("ProcessRequestGeometry"),
                EnableApproveModeCommand)
            {
                DisplaySize = DisplaySize.Medium
            };
        }

        private MenuItem GetToggleEditModeButton()
        {
            // Returns null unless a module security key grants permission, a job id exists, the
            // page is in view mode and action buttons are shown.
            return !VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "2A4C2677-97F1-4496-A1A6-C6158657876C").Permission ||
                string.IsNullOrWhiteSpace(_jobId) || !_isInViewMode || !_showButtons
                ? null
                : new MenuItem(
                "Edit",
                "Edit",
                new ResourceIcon("EditGeometry"),
                ToggleEditCommand)
            {
                DisplaySize = DisplaySize.Medium
            };
        }

        /// <summary>
        /// Fetches the job only when both the vessel id and the job id are present. On
        /// cancellation, or for a new job, jobDetails stays null and an empty job view model is
        /// created instead.
        /// </summary>
        private async Task GetJobDetails(CancellationToken cancelToken)
        {
            AddIsBusy();

            MaintenanceJob jobDetails = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_jobId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    jobDetails = await VMService.DataService.VesselPMSService.GetJobDetailForEdit(_vesselId, _jobId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //Canceled, just ignore the results
            }
            finally
            {
                RemoveIsBusy();
            }

            if (jobDetails != null)
            {
                // In copy mode the new view model is built from the navigation context alone and
                // SetCopyDetails is called on it, instead of binding the fetched entity.
                if (_createCopy)
                {
                    SharedObject = new EvraTo.Framework.Common.Module.ViewModelBase.MaintenanceJobViewModel(NavigationContext);
                    SharedObject.SetCopyDetails();
                }
                else
                {
                    SharedObject = new EvraTo.Framework.Common.Module.ViewModelBase.MaintenanceJobViewModel(jobDetails, NavigationContext);
                }
                // The job's own group id takes precedence over the system area passed by
                // navigation. That change affects the hierarchy lookup, which runs after this load,
                // and the tabs.
                if (!string.IsNullOrWhiteSpace(SharedObject.PgrId))
                {
                    _selectedSystemAreaId = SharedObject.PgrId;
                }
            }
            else
            {
                SharedObject = new EvraTo.Framework.Common.Module.ViewModelBase.MaintenanceJobViewModel(NavigationContext);
            }
            // Runs for every new SharedObject. These handlers swap mapping tabs when the rounds
            // flag changes, finish a save, refresh command states and re-check report form
            // visibility.
            SharedObject.IsRoundsJobChanged += ChangeComponentMappingTab;
            SharedObject.SaveExecuted += SharedObject_SaveExecuted;
            SharedObject.PropertyChanged += SharedObject_PropertyChanged;
            SharedObject.OnReportEformRequiredChanged += OnReportEformRequiredChanged;
        }

        private void SharedObject_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();

        }

        /// <summary>
        /// Acts only on a successful save of a job that has an id. The id is sent on the parent
        /// token as a string, and a bool refresh is sent on both the pending count token and the
        /// parent token. MvvmLight delivers each message by its type and token.
        /// </summary>
        private void SharedObject_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PjbId))
                {
                    Messenger.Default.Send(SharedObject.PjbId, _parentId);
                    Messenger.Default.Send<bool>(true, "RefreshPendingCount");
                    Messenger.Default.Send<bool>(true, _parentId);

                    //save attachment
                    _ = SaveAttachments();
                }
            }
        }

        /// <summary>
        /// These two loads run in sequence because GetJobDetails may replace _selectedSystemAreaId
        /// with the job's PgrId, and the hierarchy lookup must use that value.
        /// </summary>
        private async Task GetJobDetailsAndSystemAreaPath(CancellationToken cancelToken)
        {
            await GetJobDetails(cancelToken);
            await GetSystemAreaPath(cancelToken);
        }

        private async Task GetSystemAreaPath(CancellationToken cancelToken)
        {
            List<SystemAreaHierarchyResponse> areaPathList = null;
            if (!string.IsNullOrWhiteSpace(_selectedSystemAreaId))
            {
                try
                {
                    areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(_selectedSystemAreaId, cancelToken);
                }
                catch (OperationCanceledException)
                {
                    //Canceled, just ignore the results
                }
            }

            if (areaPathList != null && areaPathList.Any())
            {
                // Sorted by descending Index; for example, indexes 0, 1, 2 become 2, 1, 0.
                SystemAreaHierarchyList = areaPathList.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                // An empty result or a cancelled call clears any hierarchy left from a previous
                // job.
                SystemAreaHierarchyList = null;
            }
        }

        /// <summary>
        /// Reuses the existing header view model and only points it at the current vessel before
        /// refreshing it.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Loads the counter-based intervals, the calendar-based intervals and the attribute
        /// lookups one after another with the same token.
        /// </summary>
        private async Task GetJobDropDownsBasedOnAttributes(CancellationToken token)
        {
            List<MaintenanceAttributeLookup> jobAttributeList = new List<MaintenanceAttributeLookup>();
            List<Lookup> counterBasedList = new List<Lookup>();
            List<Lookup> calenderBasedList = new List<Lookup>();

            List<JobAttributeEnum> lookupCodes = new List<JobAttributeEnum>();
            lookupCodes.Add(JobAttributeEnum.ScheduleType);
            lookupCodes.Add(JobAttributeEnum.JobIntervalType);

            // If cancellation happens part way, the lists fetched before it are still applied
            // below.
            try
            {
                counterBasedList = await VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(false, token);
                calenderBasedList = await VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(true, token);
                jobAttributeList = await VMService.DataService.VesselServiceCoreAPI.GetJobAttributes(lookupCodes, token);
            }
            catch (OperationCanceledException)
            {
                //Canceled, just ignore the results
            }

            // Empty or null results leave the properties with the lists from a previous refresh
            // instead of clearing them.
            if (calenderBasedList != null && calenderBasedList.Any())
            {
                CalendarBasedList = new List<Lookup>(calenderBasedList);
            }

            if (counterBasedList != null && counterBasedList.Any())
            {
                CounterBasedList = new List<Lookup>(counterBasedList);
            }

            if (jobAttributeList != null && jobAttributeList.Any())
            {
                // One attribute response serves both lists. Entries are split by comparing
                // LookupCode with each enum's key value and then ordered by SortOrder.
                ScheduleList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext, jobAttributeList.Where(x => x.LookupCode.Equals(JobAttributeEnum.ScheduleType.GetKeyValue())).OrderBy(x => x.SortOrder).ToList());
                JobIntervalTypeList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext, jobAttributeList.Where(x => x.LookupCode.Equals(JobAttributeEnum.JobIntervalType.GetKeyValue())).OrderBy(x => x.SortOrder).ToList());

            }
        }

        /// <summary>
        /// Does nothing in view mode. With no request id, the list is left cleared, or null if it
        /// was never filled.
        /// </summary>
        private async Task GetJobRequestControlRightsAsync(CancellationToken cancelToken)
        {
            if (!_isInViewMode)
            {
                AddIsBusy();
                if (_availableActionRights != null)
                {
                    _availableActionRights.Clear();
                }
                try
                {
                    if (!string.IsNullOrWhiteSpace(_requestId))
                    {
                        _availableActionRights = await VMService.DataService.VesselPMSService.GetJobRequestControlRights(_requestId, cancelToken);
                    }

                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

        }

        /// <summary>
        /// Disposes the old tab collection and builds a new one. The tab order is: details, mapping
        /// (one or both), parameters, report form, and the audit log for existing jobs.
        /// </summary>
        private void InitialiseTabs()
        {
            if (Items != null && Items.Any())
            {
                Items.Cleanup();
                Items.ClearIsDirty();
                Items.Clear();
                Items = null;
            }
            Items = new TabCollectionViewModel(NavigationContext, true);

            // The details tab receives the vessel, the shared job, the area id, the mode and the
            // lookup lists. Its ValueChanged callback refreshes command states.
            _jobDetailsTab = new JobDetailsTabViewModel(NavigationContext, true,  new UserMenuItem
            { Identifier = _vesselId, DisplayText = VesselName }, SharedObject, _selectedSystemAreaId, _isInViewMode)
            { IsRequestMode = _isRequestMode,
              ValueChanged = this.RaiseCommandChanges,
                JobIntervalTypeList = JobIntervalTypeList,
                CalendarBasedList = CalendarBasedList,
                CounterBasedList = CounterBasedList,
                ScheduleList = ScheduleList };
            Items.Add(_jobDetailsTab);

            // An existing job gets only the mapping tab that matches its type. For example, an
            // existing rounds job gives details, rounds mapping, parameters, report form and audit
            // log.
            if (SharedObject != null && !string.IsNullOrWhiteSpace(_jobId))
            {
                if (SharedObject.IsRoundsJob)
                {
                    _roundsComponentMappingTab = new RoundsComponentMappingTabViewModel(NavigationContext, _vesselId, VesselName)
                    { ValueChanged = this.RaiseCommandChanges,
                        SharedObject = SharedObject,
                        IsInViewMode = _isInViewMode
                    };
                    Items.Add(_roundsComponentMappingTab);
                }
                else
                {
                    _componentMappingTab = new ComponentMappingTabViewModel(NavigationContext, _vesselId, VesselName, SharedObject)
                    { ValueChanged = this.RaiseCommandChanges,
                        OnIsTabSelectedChanged = ValidateRequiredFields,
                        JobIntervalTypeList = JobIntervalTypeList,
                        CalendarBasedList = CalendarBasedList,
                        CounterBasedList = CounterBasedList,
                        IsInViewMode = _isInViewMode
                    };
                    Items.Add(_componentMappingTab);
                }
            }
            else
            {
                _componentMappingTab = new ComponentMappingTabViewModel(NavigationContext, _vesselId, VesselName, SharedObject)
                { ValueChanged = this.RaiseCommandChanges,
                    OnIsTabSelectedChanged = ValidateRequiredFields,
                    JobIntervalTypeList = JobIntervalTypeList,
                    CalendarBasedList = CalendarBasedList,
                    CounterBasedList = CounterBasedList,
                    IsInViewMode = _isInViewMode
                };
                _roundsComponentMappingTab = new RoundsComponentMappingTabViewModel(NavigationContext, _vesselId, VesselName)
                { ValueChanged = this.RaiseCommandChanges,
                    SharedObject = SharedObject,
                    IsInViewMode = _isInViewMode
                };
                Items.Add(_componentMappingTab);
                Items.Add(_roundsComponentMappingTab);
            }
            if (SharedObject != null)
            {
                if (_componentMappingTab != null)
                {
                    _componentMappingTab.IsVisible = !SharedObject.IsRoundsJob;
                }
                if (_roundsComponentMappingTab != null)
                {
                    _roundsComponentMappingTab.IsVisible = SharedObject.IsRoundsJob;
                }
            }

            _jobParameterTab = new JobParameterTabViewModel(NavigationContext, true, SharedObject, _isInViewMode);
            Items.Add(_jobParameterTab);

            // Depends on VesselHeaderDetail, which GetVesselHeaderDetail creates during the
            // refresh before this runs.
            ReportFormTab = new ReportFormTabViewModel(NavigationContext, true, SharedObject, VesselHeaderDetail.VesselDetail, this.RaiseCommandChanges, _selectedSystemAreaId, _vesselId) { IsInViewMode = _isInViewMode };
            Items.Add(ReportFormTab);
            // Initial report form visibility: condition-based monitoring counts as selected when
            // CbtId is set.
            SetReportFormTabVisibility(!string.IsNullOrWhiteSpace(SharedObject.CbtId));

            // The audit log applies only to a stored job. A copy becomes a new job, so it gets no
            // audit log tab.
            if (!string.IsNullOrWhiteSpace(_jobId) && !_createCopy)
            {
                Items.Add(new AuditLogTabViewModel(NavigationContext, _jobId));
            }
        }

        /// <summary>
        /// Handles SharedObject.IsRoundsJobChanged. It makes the matching mapping tab visible at
        /// index 1, right after the details tab, and hides the other one.
        /// </summary>
        private void ChangeComponentMappingTab()
        {
            if (SharedObject != null)
            {
                if (SharedObject.IsRoundsJob)
                {
                    if (_roundsComponentMappingTab == null)
                    {
                        _roundsComponentMappingTab = new RoundsComponentMappingTabViewModel(NavigationContext, _vesselId, VesselName)
                        {
                            ValueChanged = this.RaiseCommandChanges,
                            SharedObject = SharedObject,
                            IsInViewMode = _isInViewMode
                        };
                    }

                    if (!Items.Contains(_roundsComponentMappingTab))
                    {
                        // Inserted only if absent, so repeated switches do not add duplicates of
                        // the same instance.
                        Items.Insert(1, _roundsComponentMappingTab);
                    }
                    _roundsComponentMappingTab.IsVisible = true;
                    if (_componentMappingTab != null)
                    {
                        _componentMappingTab.IsVisible = false;
                        // Dropping the reference excludes the hidden tab from
                        // IsAtleastOneComponentMapped and from ToggleEdit. It stays in Items,
                        // hidden, and SetSave skips it because it checks visibility.
                        _componentMappingTab = null;
                    }
                }
                else
                {
                    if (_componentMappingTab == null)
                    {
                        _componentMappingTab = new ComponentMappingTabViewModel(NavigationContext, _vesselId, VesselName, SharedObject)
                        {
                            ValueChanged = this.RaiseCommandChanges,
                            OnIsTabSelectedChanged = ValidateRequiredFields,
                            JobIntervalTypeList = JobIntervalTypeList,
                            CalendarBasedList = CalendarBasedList,
                            CounterBasedList = CounterBasedList,
                            IsInViewMode = _isInViewMode
                        };
                    }

                    if (!Items.Contains(_componentMappingTab))
                    {
                        Items.Insert(1, _componentMappingTab);
                    }
                    _componentMappingTab.IsVisible = true;
                    if (_roundsComponentMappingTab != null)
                    {
                        _roundsComponentMappingTab.IsVisible = false;
                        _roundsComponentMappingTab = null;
                    }
                }
            }
        }

        private bool CanApprove()
        {
            return true;
        }

        /// <summary>
        /// Shared by plain approval and both technical approvals. The job must validate and have at
        /// least one mapped component. The entity is un-deleted and marked Approved, except in
        /// technical review, where SetSave sets a separate technical status.
        /// </summary>
        private void Approve()
        {
            if (Validate())
            {
                if (IsAtleastOneComponentMapped())
                {
                    if (SharedObject != null && SharedObject.Entity != null)
                    {
                        SharedObject.Entity.IsDeleted = false;
                        if (!_isTechApprove && !_isTechApproveShortlist)
                        {
                            SharedObject.Entity.RequestStatus = PMSRequestStatus.Approved.GetKeyValue();
                        }
                    }
                    // When an E-Form is required and a report form is linked, the user must first
                    // confirm replacing that link. _isApproveJobRequest makes the dialog's Yes
                    // call ApproveAsync.
                    if (SharedObject != null && SharedObject.PJBEFomRequired && !string.IsNullOrWhiteSpace(SharedObject.PjlId))
                    {
                        _isApproveJobRequest = true;
                        CheckIfReportEformMapped();
                    }
                    else
                    {
                        // Technical approvals go through the comment dialog, which calls Save with
                        // the comment. A plain approval saves at once.
                        if (_isTechApprove)
                        {
                            NavigateToComment("Approve only for selected vessel", false, "Approve", "Are you sure you want to approve this record?");
                        }
                        else if (_isTechApproveShortlist)
                        {
                            NavigateToComment("Approve and mark for distribution", false, "Approve", "Are you sure you want to approve this record and shortlist it for distribution?");
                        }
                        else
                        {
                            _ = ApproveAsync();
                        }
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Atleast one component should be mapped to the job.");
                }
            }
        }

        /// <summary>
        /// Opens the review comment dialog. Save receives the entered comment, and closing or
        /// cancelling resets the technical review flags.
        /// </summary>
        private void NavigateToComment(string title, bool isCommentMandatory, string saveButtonContent, string dialogQuestion)
        {
            PMSNavigationParameter navigationParameter = new PMSNavigationParameter()
            {
                OnSaveAction = Save,
                Title = title,
                IsCommentMandatory = isCommentMandatory,
                SaveButtonContent = saveButtonContent,
                DialogQuestion = dialogQuestion,
                OnCloseOrCancelAction = ResetReviewSelection
            };
            if (navigationParameter != null)
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAwaitingApprovalReviewCommentDialogView(NavigationContext, navigationParameter);
        }

        private void ResetReviewSelection(object obj)
        {
            _isTechApprove = false;
            _isTechApproveShortlist = false;
            _isTechReject = false;
        }

        /// <summary>
        /// Stores the dialog comment for SetSave, then saves through the same path as a plain
        /// approval.
        /// </summary>
        private void Save(string comment)
        {
            _comment = comment;
            _ = ApproveAsync();
        }
        /// <summary>
        /// The technical status is Rejected only for a technical rejection; both approval variants
        /// give Approved.
        /// </summary>
        private string SetStatusId()
        {
            return _isTechReject ? PMSRequestStatus.Rejected.GetKeyValue() : PMSRequestStatus.Approved.GetKeyValue();
        }

        /// <summary>
        /// SetSave must run before Save so that tab edits and review fields reach SharedObject.
        /// Follow-up work happens in SharedObject_SaveExecuted.
        /// </summary>
        private async Task ApproveAsync()
        {
            AddIsBusy();
            SetSave();
            try
            {
                await SharedObject.Save();
            }
            catch (OperationCanceledException)
            {
                //Canceled, just ignore the results
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private bool CanReject()
        {
            return true;
        }

        private void NavigateReject()
        {
            // Passes ID so that the dialog's reply returns on this instance's messenger token.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateRejectJobDialog(NavigationContext, ID);
        }

        private bool CanCancelRequest()
        {
            return true;
        }

        private void CancelRequest()
        {
            CloseJobNavigationTab();
        }

        private bool CanSaveOnOffice()
        {
            // Enabled when the job itself or any tab reports unsaved changes.
            return SharedObject != null && (SharedObject.IsDirty || CheckIsTabDirty());
        }

        /// <summary>
        /// Mirrors SaveOnVessel: validate, confirm the E-Form link if needed, then save.
        /// </summary>
        private void SaveOnOffice()
        {
            if (Validate())
            {
                if (SharedObject != null && SharedObject.PJBEFomRequired && !string.IsNullOrWhiteSpace(SharedObject.PjlId))
                {
                    _isSaveInOffice = true;
                    CheckIfReportEformMapped();
                }
                else
                {
                    _ = SaveOnOfficeAsync();
                }
            }
        }

        private bool CanSaveOnVessel()
        {
            // Same as the office check, but only in vessel view.
            return IsVesselView && SharedObject != null && (SharedObject.IsDirty || CheckIsTabDirty());
        }

        private void SaveOnVessel()
        {
            if (Validate())
            {

                if (SharedObject != null && SharedObject.PJBEFomRequired && !string.IsNullOrWhiteSpace(SharedObject.PjlId))
                {
                    _isSaveInVessel = true;
                    CheckIfReportEformMapped();
                }
                else
                {
                    SaveJobOnVessel();
                }
            }
        }

        /// <summary>
        /// Discards edits by clearing dirty state and then reloading everything from the stored
        /// navigation parameter. RefreshAsync rebuilds SharedObject and all the tabs.
        /// </summary>
        private void Cancel()
        {
            AddIsBusy();
            if (Items != null)
            {
                foreach (var tab in Items)
                {
                    tab.ClearIsDirty();
                }
                NavigationContext?.ClearIsDirty();
            }
            RemoveIsBusy();
            _ = RefreshAsync(_parameter);
        }

        private bool CanCancel()
        {
            return SharedObject != null && (SharedObject.IsDirty || CheckIsTabDirty());
        }

        /// <summary>
        /// Each tab type contributes its own check: attachments for details, schedule tasks for the
        /// mapping tabs and parameters for the parameter tab. The loop stops at the first tab whose
        /// IsDirty flag is set.
        /// </summary>
        private bool CheckIsTabDirty()
        {
            var result = false;
            if (Items != null && Items.Any())
            {
                foreach (var tab in Items)
                {
                    if (tab is JobDetailsTabViewModel)
                    {
                        var attachmentsTab = (JobDetailsTabViewModel)tab;
                        result = attachmentsTab != null && attachmentsTab.Attachments != null && attachmentsTab.Attachments.Any(x => x.IsDirty);
                    }
                    else if (tab is ComponentMappingTabViewModel)
                    {
                        var componentMappingTab = (ComponentMappingTabViewModel)tab;
                        result = componentMappingTab.CheckForDirtyScheduleTasks() || result;
                    }
                    else if (tab is RoundsComponentMappingTabViewModel)
                    {
                        var roundsComponentMappingTab = (RoundsComponentMappingTabViewModel)tab;
                        result = roundsComponentMappingTab.CheckForDirtyScheduleTasks() || result;
                    }
                    else if (tab is JobParameterTabViewModel)
                    {
                        var jobParameterTab = (JobParameterTabViewModel)tab;
                        result = jobParameterTab.CheckForDirty() || result;
                    }
                    if (tab.IsDirty)
                    {
                        result = true;
                        break;
                    }
                }

            }
            return result;
        }
        /// <summary>
        /// In request mode the user must confirm sending the request before OnRequestDialogClosed
        /// saves. Otherwise the vessel save runs at once.
        /// </summary>
        private void SaveJobOnVessel()
        {
            if (_isRequestMode)
            {
                RequestJob();
            }
            else
            {
                _ = SaveOnVesselAsync();
            }
        }

        private async Task SaveOnOfficeAsync()
        {
            AddIsBusy();
            SetSave();
            // Retrieving a job means restoring it, so the deleted flag is cleared before saving.
            if (_retrieveJob)
            {
                SharedObject.IsDeleted = false;
            }
            try
            {
                await SharedObject.Save();
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task SaveOnVesselAsync()
        {
            AddIsBusy();
            SetSave();
            if (_retrieveJob)
            {
                SharedObject.IsDeleted = false;
            }
            else if (string.IsNullOrWhiteSpace(SharedObject.PjbId))
            {
                SharedObject.IsDeleted = true;
                SharedObject.RequestStatus = PMSRequestStatus.ApprovalAwaited.GetKeyValue();
            }
            try
            {
                await SharedObject.Save();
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
        /// Before any save, each tab writes its state into SharedObject. Types are matched exactly
        /// with GetType, and a mapping tab writes only while it is visible.
        /// </summary>
        private void SetSave()
        {
            foreach (var tab in Items)
            {
                if (tab.GetType() == typeof(JobDetailsTabViewModel))
                {
                    ((JobDetailsTabViewModel)tab).SetSave();
                }
                else if (tab.GetType() == typeof(JobParameterTabViewModel))
                {
                    ((JobParameterTabViewModel)tab).SetSave();
                }
                else if (tab.GetType() == typeof(ComponentMappingTabViewModel) && tab.IsVisible)
                {
                    ((ComponentMappingTabViewModel)tab).SetSave();
                }
                else if (tab.GetType() == typeof(RoundsComponentMappingTabViewModel) && tab.IsVisible)
                {
                    ((RoundsComponentMappingTabViewModel)tab).SetSave();
                }
            }
            // Clearing the id for a copy makes the save create a new job instead of overwriting
            // the source.
            if (_createCopy)
            {
                SharedObject.PjbId = null;
            }
            SharedObject.VesId = _vesselId;
            // JobName must be non-null here, since Trim is called on it directly.
            SharedObject.JobName = SharedObject.JobName.Trim();
            // A hidden report form tab means no report form link is kept.
            if (!ReportFormTab.IsVisible)
            {
                SharedObject.PjlId = null;
            }
            // In technical review the entity gets the status from SetStatusId, the shortlist flag
            // and the comment. For example, ApproveShortList gives Approved with IsShortlisted
            // true.
            if (_isTechApprove || _isTechApproveShortlist || _isTechReject)
            {
                SharedObject.IsDeleted = false;

                SharedObject.Entity.TechnicalApprovalStatusId = SetStatusId();
                SharedObject.Entity.IsShortlisted = _isTechApproveShortlist;
                SharedObject.Entity.Comments = _comment;
            }
        }

        /// <summary>
        /// Messenger handler for the rejection comment. It starts the asynchronous rejection
        /// without awaiting it.
        /// </summary>
        private void Reject(string comment)
        {
            _ = RejectAsync(comment);
        }

        /// <summary>
        /// Takes a new cancellation token for its request. Without a job id no request is sent, the
        /// response stays null and the failure alert is shown.
        /// </summary>
        private async Task RejectAsync(string comment)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            UpdateResponse<bool> response = null;
            try
            {
                if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PjbId))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.UpdateAddEditJobRequest(new ApproveJobRequest()
                    {
                        JobId = SharedObject.PjbId,
                        RequestStatus = PMSRequestStatus.Rejected.GetKeyValue(),
                        Comment = comment
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
                //Canceled, just ignore the results
            }
            finally
            {
                RemoveIsBusy();
            }

            // On success, the parent list and the pending count are refreshed and the tab closes.
            // A cancelled or unsuccessful response shows the failure alert.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Job rejected successfully.");
                Messenger.Default.Send<bool>(true, _parentId);
                Messenger.Default.Send<bool>(true, "RefreshPendingCount");
                CloseJobNavigationTab();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Job rejection failed.");
            }
        }

        /// <summary>
        /// Dirty state is cleared on every tab and on the context before CloseAfterSave, so closing
        /// is not held up by unsaved-change tracking.
        /// </summary>
        private void CloseJobNavigationTab()
        {
            if (Items != null)
            {
                foreach (var tab in Items)
                {
                    tab.ClearIsDirty();
                }
            }
            NavigationContext?.ClearIsDirty();
            CloseAfterSave();
        }

        private void RequestJob()
        {
            if (IsAtleastOneComponentMapped())
            {
                VMService.DialogService.Confirm("Jobs requested for add cannot be utilized unless the pending request is approved.\n\nAre you sure you would like to send this request?", OnRequestDialogClosed);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Atleast one component should be mapped to the job.");
            }
        }

        /// <summary>
        /// Counts only non-deleted mapped components, checking the regular mapping tab first and
        /// then the rounds tab, through whichever references are set.
        /// </summary>
        private bool IsAtleastOneComponentMapped()
        {
            if (_componentMappingTab != null && _componentMappingTab.ComponentMappedList != null && _componentMappingTab.ComponentMappedList.Any(x => !x.IsDeleted))
                return true;
            else if (_roundsComponentMappingTab != null && _roundsComponentMappingTab.ComponentMappedList != null && _roundsComponentMappingTab.ComponentMappedList.Any(x => !x.IsDeleted))
                return true;
            else
                return false;
        }
        private void OnRequestDialogClosed(bool? isClosed)
        {
            // Only an explicit Yes (true) saves; No and closing the dialog (false or null) do
            // nothing.
            if (isClosed == true)
            {
                _ = SaveOnVesselAsync();
            }
        }

        /// <summary>
        /// Runs after a successful save, once the job has an id. It uploads job attachments and
        /// per-component documents, then clears dirty state and closes the tab.
        /// </summary>
        private async Task SaveAttachments()
        {
            AddIsBusy();
            try
            {
                if (Items != null && Items.Any())
                {
                    bool showSuccessmessage = false;
                    foreach (var item in Items)
                    {
                        if (item.GetType() == typeof(JobDetailsTabViewModel))
                        {
                            var detailsTab = (JobDetailsTabViewModel)item;
                            // Job attachments are uploaded only when the vessel header has a
                            // vessel id and the job has an id, filed under that job id.
                            if (detailsTab != null && detailsTab.Attachments != null && detailsTab.Attachments.Any() && _vesselHeaderDetail != null && !string.IsNullOrWhiteSpace(_vesselHeaderDetail.VesselId) && SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PjbId))
                            {
                                AddIsBusy();
                                try
                                {
                                    await detailsTab.Attachments.UploadAttachments(_vesselHeaderDetail.VesselId, SharedObject.PjbId, DocumentCategory.SparesPMSJobAttachments);
                                }
                                catch (OperationCanceledException)
                                {
                                }
                                finally
                                {
                                    RemoveIsBusy();
                                }
                            }
                        }
                        else
                        {
                            if (item.GetType() == typeof(ComponentMappingTabViewModel))
                            {
                                if (item is ComponentMappingTabViewModel componentsMappedTab && componentsMappedTab.ComponentMappedList != null && componentsMappedTab.ComponentMappedList.Any())
                                {
                                    // For each loaded mapped component, the schedule task with the
                                    // same PtrId supplies the PstId. Without a PstId, nothing is
                                    // uploaded for that component.
                                    foreach (var component in componentsMappedTab.ComponentMappedList.Where(x => x.IsLoaded))
                                    {
                                        string pstId = null;
                                        if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.ScheduleTask != null && SharedObject.Entity.ScheduleTask.Any())
                                        {
                                            var selectedComponent = SharedObject.Entity.ScheduleTask.FirstOrDefault(x => component.PtrId == x.PtrId);
                                            if (selectedComponent != null)
                                            {
                                                pstId = selectedComponent.PstId;
                                            }
                                        }
                                        if (!string.IsNullOrWhiteSpace(pstId))
                                        {
                                            if (component.Items != null)
                                            {
                                                if (component.Items.Any(x => x.IsDirty || x.IsNew))
                                                {
                                                    // When any item is new or dirty, every item is
                                                    // re-pointed to the schedule task and the vessel
                                                    // before the upload.
                                                    component.Items.ToList().ForEach(x =>
                                                    {
                                                        x.SourceId = pstId;
                                                        x.VesId = _vesselId;

                                                    });
                                                    // The condition-monitoring category is used when
                                                    // CbtId equals the report-form monitoring value or
                                                    // any item belongs to the recent component image
                                                    // submodule; otherwise the report form category is
                                                    // used.
                                                    var category = (SharedObject.CbtId == ConditionBasedMonitoringParameters.ReportForm.GetKeyValue()|| component.Items.Any(x=> x.SsmId== SubModule.RecentComponentImageDetails.GetKeyValue())) ? DocumentCategory.SparesPMSConditionMonitoringComponent : DocumentCategory.ReportDREFForm;
                                                    await component.Items.UploadAttachments(_vesselId, pstId, category);
                                                }
                                            }

                                            // A changed component image is uploaded as a new
                                            // document flagged RequiredToSync. The previous image,
                                            // if any, is added to the same collection with
                                            // IsDeleted set.
                                            if (!string.IsNullOrWhiteSpace(component.ComponentImageName) && component.IsImageChanged)
                                            {
                                                var attachmentParameters = new AttachmentParameters
                                                {
                                                    DocumentSubModule = SubModule.RecentComponentImageDetails,
                                                    Category = DocumentCategory.SparesPMSConditionMonitoringComponent,
                                                    EtxId = "GLAS00000085",
                                                    DctId = DocumentCategoryType.AllFiles.GetKeyValue(),
                                                    VesselId = _vesselId,
                                                    SourceId = pstId
                                                };
                                                var documents = new DocumentDetailCollectionViewModel(NavigationContext, attachmentParameters);
                                                documents.Add(
                                                            new DocumentDetailViewModel(NavigationContext, attachmentParameters,
                                                                component.ImagePath, ID, false) { RequiredToSync = true });
                                                if (component.PreviousComponentImage != null)
                                                {
                                                    component.PreviousComponentImage.IsDeleted = true;
                                                    documents.Add(new DocumentDetailViewModel(component.PreviousComponentImage, NavigationContext));
                                                }
                                                if (documents != null && documents.Any())
                                                {
                                                    await documents.GetModuleDetailForAttachment();
                                                    await documents.UploadAttachments(null, pstId, DocumentCategory.SparesPMSConditionMonitoringComponent);
                                                }

                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                    if (showSuccessmessage)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Document(s) saved successfully.");
                    }
                }
            }
            catch (OperationCanceledException)
            {
                //Canceled, just ignore the results
            }
            finally { ClearIsBusy(); }
            ClearIsDirty();
            NavigationContext?.ClearIsDirty();
            CloseAfterSave();
        }

        private bool CanToggleEdit()
        {
            return _isInViewMode;
        }

        /// <summary>
        /// Requires the module permission for a security key and view mode.
        /// </summary>
        private bool CanEnableApproveMode()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "D9885A05-70CD-411E-BD2D-5FBAF977A0D5").Permission && _isInViewMode;
        }

        private void EnableApproveMode()
        {
            VMService.DialogService.Confirm("Do you want to switch to edit mode?", ConfirmApproveRequest);
        }

        /// <summary>
        /// After an explicit Yes, edit mode is entered and the pending request buttons are
        /// recalculated. For example, in approve-request mode ShowPendingRequestButtons changes
        /// from false to true.
        /// </summary>
        private void ConfirmApproveRequest(bool? confirmEditMode)
        {
            if (confirmEditMode.HasValue && confirmEditMode.Value)
            {
                ToggleEdit();
                SetPendingRequestButtonVisibilities();
                RaiseCommandChanges();
            }
        }

        private void Confirm(bool? confirmEditMode)
        {
            if (confirmEditMode.HasValue && confirmEditMode.Value)
            {
                ToggleEdit();
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// One-way switch to edit mode. It updates the title, Edit or Add according to _jobId, and
        /// passes the new mode to every tab it still references.
        /// </summary>
        private void ToggleEdit()
        {
            _isInViewMode = false;
            SetTabTitle();
            if (_jobDetailsTab != null)
            {
                _jobDetailsTab.SetEditMode();
            }

            if (_jobParameterTab != null)
            {
                _jobParameterTab.IsViewMode = _isInViewMode;
            }
            if (_componentMappingTab != null)
            {
                _componentMappingTab.IsInViewMode = _isInViewMode;
            }

            if(_roundsComponentMappingTab!=null)
            {
                _roundsComponentMappingTab.IsInViewMode = _isInViewMode;
            }

            if (ReportFormTab != null)
            {
                ReportFormTab.IsInViewMode = _isInViewMode;
            }
        }

        /// <summary>
        /// Runs when the component mapping tab's selection changes. The checks run in order: job
        /// type, CMT task type for condition monitoring jobs, then at least one non-deleted
        /// interval value (except for the running hour calendar month interval), then the details
        /// tab's own check.
        /// </summary>
        private void ValidateRequiredFields()
        {
            if (string.IsNullOrWhiteSpace(SharedObject.PjcId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Select type.");
                UnselectComponentTab();
            }
            else if (SharedObject.PjcId == ViewModel.Data.Enumerations.JobType.ConditionMonitoringTask.GetKeyValue() && string.IsNullOrWhiteSpace(SharedObject.CbtId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Select CMT task type.");
                UnselectComponentTab();
            }
            else if (SharedObject.JobIntervalTypeId != ScheduleJobIntervalType.RunningHourCalendarMonth.GetKeyValue() && (SharedObject.Entity.JobIntervalValue == null || !SharedObject.Entity.JobIntervalValue.Any(x => !x.IsDeleted)))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Select interval type.");
                UnselectComponentTab();
            }
            else if (!_jobDetailsTab.CanSelectComponentMappingTab())
            {
                // The details tab reports its own problem, so no alert is shown here before
                // switching the selection back.
                UnselectComponentTab();
            }
        }

        /// <summary>
        /// Moves the selection back to the details tab so the mapping tab cannot be opened while
        /// required fields are missing.
        /// </summary>
        private void UnselectComponentTab()
        {
            if (_componentMappingTab != null)
            {
                _componentMappingTab.IsSelected = false;
            }
            _jobDetailsTab.IsSelected = true;
        }

        private void OnReportEformRequiredChanged()
        {
            if (SharedObject != null)
            {
                SetReportFormTabVisibility(!string.IsNullOrWhiteSpace(SharedObject.CbtId));
            }
        }

        /// <summary>
        /// Asks whether the new E-Form should replace the existing report form link. Yes resumes
        /// the flow whose flag is set, checking office, then vessel, then approval. No clears
        /// PJBEFomRequired without saving, so the user has to save again.
        /// </summary>
        private void CheckIfReportEformMapped()
        {
            var content = "Once the Report E-Form is enabled for the job, the existing attached Report form will be removed." + Environment.NewLine
                                     + "Click Yes to proceed with the new Report E Form linking." + Environment.NewLine + "Click No to use existing Report Form linking.";
            var parameters = new DialogParameters
            {
                Content = content,
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = response =>
                {
                    if (response.HasValue && response.Value)
                    {
                        if (_isSaveInOffice)
                        {
                            _ = SaveOnOfficeAsync();
                        }
                        else if (_isSaveInVessel)
                        {
                            SaveJobOnVessel();
                        }
                        else if (_isApproveJobRequest)
                        {
                            _ = ApproveAsync();
                        }
                    }
                    else
                    {
                        SharedObject.PJBEFomRequired = false;
                    }
                }
            };

            VMService.DialogService.Confirm(parameters);
        }

        /// <summary>
        /// A technical rejection needs a comment. It then saves through ApproveAsync, where
        /// SetStatusId gives the Rejected status.
        /// </summary>
        private void RejectTech()
        {
            _isTechReject = true;
            NavigateToComment("Reject", true, "Reject", "Are you sure you want to reject the job change request?");
        }

        private void ApproveShortList()
        {
            _isTechApproveShortlist = true;
            Approve();
        }

        private void ApproveTech()
        {
            _isTechApprove = true;
            Approve();
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Unregisters both messenger handlers, detaches the save and property handlers, cleans up
        /// child view models and lists, drops the commands, and calls the base class last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "ConditionBasedMonitoringJob", SetReportFormTabVisibility);
            Messenger.Default.Unregister<string>(this, ID, Reject);

            if (_sharedObject != null)
            {
                _sharedObject.SaveExecuted -= SharedObject_SaveExecuted;
                _sharedObject.PropertyChanged -= SharedObject_PropertyChanged;
                _sharedObject.Cleanup();
                _sharedObject = null;
            }

            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }

            if (_systemAreaHierarchyList != null)
            {
                _systemAreaHierarchyList.Clear();
                _systemAreaHierarchyList = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_parameter != null)
            {
                _parameter.Clear();
                _parameter = null;
            }

            if (_jobDetailsTab != null)
            {
                _jobDetailsTab.Cleanup();
                _jobDetailsTab = null;
            }

            if (_jobParameterTab != null)
            {
                _jobParameterTab.Cleanup();
                _jobParameterTab = null;
            }

            if (_componentMappingTab != null)
            {
                _componentMappingTab.Cleanup();
                _componentMappingTab = null;
            }

            // Uses the backing field directly, so no property change is raised during teardown.
            if (_reportFormTab != null)
            {
                _reportFormTab.Cleanup();
                _reportFormTab = null;
            }

            if (_toggleEditModeButton != null)
            {
                _toggleEditModeButton.Cleanup();
                _toggleEditModeButton = null;
            }

            if(_counterBasedList != null)
            {
                _counterBasedList.Clear();
                _counterBasedList = null;
            }

            if(_calendarBasedList != null)
            {
                _calendarBasedList.Clear();
                _calendarBasedList = null;
            }
            if (_jobIntervalTypeList != null)
            {
                _jobIntervalTypeList.Cleanup();
                _jobIntervalTypeList = null;
            }
            if (_scheduleList != null)
            {
                _scheduleList.Cleanup();
                _scheduleList = null;
            }

            CleanupActions();

            _saveOnOfficeCommand = null;
            _saveOnVesselCommand = null;
            _cancelCommand = null;
            _toggleEditCommand = null;
            _approveCommand = null;
            _rejectCommand = null;
            _cancelRequestCommand = null;
            _enableApproveModeCommand = null;
            _approveTechCommand = null;
            _approveShortListCommand = null;
            _rejectTechCommand = null;

            base.Cleanup();
        }

        /// <summary>
        /// Disposes the ribbon menu and clears the field. AddBlueRibbonButtons calls it before
        /// building a new menu.
        /// </summary>
        private void CleanupActions()
        {
            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }
        }
        #endregion
    }
}
