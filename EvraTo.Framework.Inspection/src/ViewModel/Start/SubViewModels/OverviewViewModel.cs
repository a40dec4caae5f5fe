/*
 * Shows and edits the details of one vessel inspection as a tab bound to a
 * VesselInspectionItemViewModel. Refresh stores the selected item and starts GetTabData, which
 * calls GetInspection; that method replaces Inspection and then loads, in order, the questions,
 * finding completion, report rights, maintainer attributes, visibility flags, schedules,
 * reviewers, defects, computed risk and inspection type details. Each new Inspection value raises
 * PropertyChanged, and the handler uses that to load the crew list and the screening status, then
 * re-queries the CanExecute state of the commands. The commands open dialogs through the
 * navigation service and hand over callbacks such as RefreshSummary and RefreshInspectionDetail,
 * so the tab reloads when a dialog finishes. Messenger registrations feed the same reload path,
 * and Cleanup removes them.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Contracts.Custom.Marine;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.CommonLinkFindingWizard;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Inspection.ViewModel.Start.SubViewModels
{
    /// <summary>
    /// Tab item typed on VesselInspectionItemViewModel; the base constructor receives "DETAILS" as
    /// its name, and Refresh receives the selected inspection item.
    /// </summary>
    public sealed class OverviewViewModel : TabItemViewModel<VesselInspectionItemViewModel>
    {
        /// <summary>
        /// Callback run by ScreeningDetailsTab when it has been set; Cleanup clears it.
        /// </summary>
        public Action OnScreeningTabSelected;

        #region Private Fields

        /// <summary>
        /// Copied from the selected item in Refresh; ViewInspectionTemplateAttachment sends it to
        /// the attachment view, and GetQuestionAnswerDetails uses it as the request's VesselId.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Copied in Refresh and read by ViewInspectionTemplateAttachment; GetInspection does not
        /// change it.
        /// </summary>
        private string _inspectionId;
        /// <summary>
        /// Template id of the selected item, copied in Refresh; only the attachment view receives
        /// it.
        /// </summary>
        private string _templateId;

        /// <summary>
        /// Set by GetInspectionTypeMaintainerDetailsById. EditInspection reads HasOverallSummary
        /// from it, and while it is null that flag is not set on the edit parameters.
        /// </summary>
        private InspectionTypeMaintainerDetail _inspectionTypeDetail;

        /// <summary>
        /// Given by the second constructor and passed unchanged into AddInspectionParameters when
        /// the edit dialog opens.
        /// </summary>
        private bool _vesselMappingEnabled;
        /// <summary>
        /// Owner-supplied callback passed to the delete dialog as OnInspectionDeleted, so the owner
        /// can react after a deletion.
        /// </summary>
        private Action<string> _refreshAction;

        /// <summary>
        /// Report status keys returned by GetVIRControlRights. CanComplete, CanSend and
        /// CanReopenReport each look for one key in it, and while it is null all three return
        /// false.
        /// </summary>
        private List<string> _availableRoleRights;

        private SpecialisedObservableCollection<InspectionFindingsDefectDetail> _defectList;
        private VesselInspectionItemViewModel _vesselInspectionItem;
        /// <summary>
        /// Filled once by Initialise and holds both Action and Risk rating rows.
        /// SetActualRiskDetails skips the risk calculation while it is null or empty.
        /// </summary>
        public List<RiskRatingDetail> _riskMatrix;

        private List<OnboardSeniorOfficer> _crewList;
        private User _user;
        private InspectionLiteViewModel _inspection;
        private bool _isSendToOfficeVisible;
        private bool _isCompleteVisible;
        private DateTime _fromDate;
        private DateTime _toDate;
        /// <summary>
        /// These three flags pick the inspection depth. The constructor starts with Expanded, and
        /// Refresh forces Expanded for port state inspections.
        /// </summary>
        private bool _isInitialInspection;
        private bool _isDetailedInspection;
        private bool _isExpandedInspection;
        private bool _isPortStateInspection = false;
        /// <summary>
        /// Set by CheckIsInspectionClomplete. It is true when every finding has been cleared or the
        /// inspection is already closed, and CanCloseInspection requires it.
        /// </summary>
        private bool _isInspectionClomplete;
        private bool _isdeleteVisible;
        private bool _isNextDueDateVisible;
        private List<Lookup> _inspectionStatuses;
        private Lookup _inspectionStatus;
        private bool _isPortChecked;
        private bool _isAtSeaChecked;
        private bool _isReopenVisible;
        /// <summary>
        /// Starts true. It becomes false when SetScreeningDetails gets no screenings, or when
        /// GetInspection sees an oil major screening with no ScreeningDate; CloseInspection then
        /// refuses to close.
        /// </summary>
        private bool _isValidScreening = true;
        private ScheduleDetailsEditableCollection _scheduleList;
        private OfficeReviewerEditableCollectionViewModel _officeReviewerList;
        private bool _isOfficeReviewerVisible;
        private int _inspectionTemplateAttachmentCount;
        private bool _isReadOnlyMode = true;

        private List<MarineQuestionAnswerDetailResponseViewModel> _questionsList;
        /// <summary>
        /// Every Can* method except CanUpdateDetentionDetails requires this to be true, so while it
        /// is false those commands stay disabled.
        /// </summary>
        private bool _isVesselInManagement;
        /// <summary>
        /// Becomes true when GetQuestionAnswerDetails returns questions. From then on
        /// CanCloseInspection also requires every question to be valid.
        /// </summary>
        private bool _isQuestionSectionVisible;
        private bool _crewNotFound;
        private bool _isLocationRequired = true;
        /// <summary>
        /// GetInspection or SetScreeningDetails switch this to "Rejected Date" when the screening
        /// status is Rejected.
        /// </summary>
        private string _labelAcceptedOrRejected = "Accepted Date";
        private string _labelCompany = "Company";
        private InspectionMaintainerAttributeDetail _selectedDetentionStatus;
        /// <summary>
        /// Keyed by the attribute's IalId. Each value is the JSON in that attribute's Description,
        /// deserialized by GetInspectionMaintainerAttribute.
        /// </summary>
        private Dictionary<string, InspectionRequiredDateTypeAttributes> _inspectionRequiredDateTypeAttributeList;
        private InspectionRequiredDateTypeAttributes _inspectionRequiredDateTypeAttribute;

        private bool _isUpdateDetentionVisible;
        private bool _isVisibleScreeningDetails;

        private RelayCommand<InspectionFindingsDefectDetail> _viewDefectDetailsCommand;
        private RelayCommand<InspectionFindingsDefectDetail> _navigateRequisitionCommand;
        private RelayCommand _editInspectionCommand;
        private RelayCommand _closeInspectionCommand;
        private RelayCommand _deleteInspectionCommand;
        private RelayCommand _completeReportCommand;
        private RelayCommand _sendReportCommand;
        private RelayCommand _reopenReportCommand;
        private RelayCommand _viewInspectionTemplateAttachmentCommand;
        private RelayCommand _viewSeniorCrewListCommand;
        private RelayCommand _editQuestionsCommand;
        private RelayCommand _updateDetentionDetailsCommand;
        private RelayCommand _screeningDetailsTabCommand;
        #endregion

        #region PublicProperties
        public SpecialisedObservableCollection<InspectionFindingsDefectDetail> DefectList
        {
            get { return _defectList; }
            set
            {
                Set(() => DefectList, ref _defectList, value);
            }
        }

        public List<OnboardSeniorOfficer> CrewList
        {
            get { return _crewList; }
            set { Set(() => CrewList, ref _crewList, value); }
        }

        public bool IsReadOnlyMode
        {
            get { return _isReadOnlyMode; }
            set
            {
                Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value);
            }
        }

        /// <summary>
        /// Computed as the inverse of _isReadOnlyMode; it has no backing field of its own.
        /// </summary>
        public bool IsEnabledMode
        {
            get { return !_isReadOnlyMode; }
        }

        public User User
        {
            get { return _user; }
            set { Set(() => User, ref _user, value); }
        }
        public InspectionLiteViewModel Inspection
        {
            get { return _inspection; }
            set { Set(() => Inspection, ref _inspection, value); }
        }

        public bool IsSendToOfficeVisible
        {
            get { return _isSendToOfficeVisible; }
            set { Set(() => IsSendToOfficeVisible, ref _isSendToOfficeVisible, value); }
        }

        public bool IsCompleteVisible
        {
            get { return _isCompleteVisible; }
            set { Set(() => IsCompleteVisible, ref _isCompleteVisible, value); }
        }

        public DateTime FromDate
        {
            get { return _fromDate; }
            set { Set(() => FromDate, ref _fromDate, value); }
        }

        public DateTime ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }

        public bool IsInitialInspection
        {
            get { return _isInitialInspection; }
            set { Set(() => IsInitialInspection, ref _isInitialInspection, value); }
        }

        public bool IsDetailedInspection
        {
            get { return _isDetailedInspection; }
            set { Set(() => IsDetailedInspection, ref _isDetailedInspection, value); }
        }

        public bool IsExpandedInspection
        {
            get { return _isExpandedInspection; }
            set { Set(() => IsExpandedInspection, ref _isExpandedInspection, value); }
        }

        public bool IsPortStateInspection
        {
            get { return _isPortStateInspection; }
            set { Set(() => IsPortStateInspection, ref _isPortStateInspection, value); }
        }

        /// <summary>
        /// Set by CheckIsInspectionClomplete and used as a precondition of CanCloseInspection.
        /// </summary>
        public bool IsInspectionClomplete
        {
            get { return _isInspectionClomplete; }
            set { Set(() => IsInspectionClomplete, ref _isInspectionClomplete, value); }
        }

        /// <summary>
        /// CanDeleteInspection assigns this as a side effect, so it changes each time the delete
        /// command's CanExecute state is queried.
        /// </summary>
        public bool IsDeleteVisible
        {
            get { return _isdeleteVisible; }
            set { Set(() => IsDeleteVisible, ref _isdeleteVisible, value); }
        }

        public bool IsNextDueDateVisible
        {
            get { return _isNextDueDateVisible; }
            set { Set(() => IsNextDueDateVisible, ref _isNextDueDateVisible, value); }
        }

        /// <summary>
        /// Loaded by GetOMVInspectionStatuses. When it changes, the property handler looks up the
        /// screening status, provided an inspection of type "17" or "62" is loaded.
        /// </summary>
        public List<Lookup> InspectionStatuses
        {
            get { return _inspectionStatuses; }
            set { Set(() => InspectionStatuses, ref _inspectionStatuses, value); }
        }

        /// <summary>
        /// Entry of InspectionStatuses whose Identifier matches the screening type. CloseInspection
        /// compares it with Accepted and Rejected before closing a vetting inspection.
        /// </summary>
        public Lookup InspectionStatus
        {
            get { return _inspectionStatus; }
            set { Set(() => InspectionStatus, ref _inspectionStatus, value); }
        }

        /// <summary>
        /// GetInspection sets this and IsAtSeaChecked as opposites: this one is true when the
        /// entity has no ToPortId.
        /// </summary>
        public bool IsPortChecked
        {
            get { return _isPortChecked; }
            set { Set(() => IsPortChecked, ref _isPortChecked, value); }
        }

        public bool IsAtSeaChecked
        {
            get { return _isAtSeaChecked; }
            set { Set(() => IsAtSeaChecked, ref _isAtSeaChecked, value); }
        }

        public bool IsReopenVisible
        {
            get { return _isReopenVisible; }
            set { Set(() => IsReopenVisible, ref _isReopenVisible, value); }
        }

        public ScheduleDetailsEditableCollection ScheduleList
        {
            get { return _scheduleList; }
            set { Set(() => ScheduleList, ref _scheduleList, value); }
        }

        public OfficeReviewerEditableCollectionViewModel OfficeReviewerList
        {
            get { return _officeReviewerList; }
            set { Set(() => OfficeReviewerList, ref _officeReviewerList, value); }
        }

        public bool IsOfficeReviewerVisible
        {
            get { return _isOfficeReviewerVisible; }
            set { Set(() => IsOfficeReviewerVisible, ref _isOfficeReviewerVisible, value); }
        }

        /// <summary>
        /// Read-only. GetInspectionTemplateAttachmentCount writes the field and raises the change
        /// notice itself.
        /// </summary>
        public int InspectionTemplateAttachmentCount { get { return _inspectionTemplateAttachmentCount; } }

        public List<MarineQuestionAnswerDetailResponseViewModel> QuestionsList
        {
            get { return _questionsList; }
            set { Set(() => QuestionsList, ref _questionsList, value); }
        }

        public bool IsVesselInManagement
        {
            get { return _isVesselInManagement; }
            set { Set(() => IsVesselInManagement, ref _isVesselInManagement, value); }
        }

        /// <summary>
        /// Read-only. GetQuestionAnswerDetails writes the field and raises the change notice
        /// itself.
        /// </summary>
        public bool IsQuestionSectionVisible { get { return _isQuestionSectionVisible; } }


        /// <summary>
        /// GetInspection writes the field and raises the notice directly when a ship-staff
        /// inspection has neither inspector id.
        /// </summary>
        public bool CrewNotFound
        {
            get { return _crewNotFound; }
            set
            {
                Set(() => CrewNotFound, ref _crewNotFound, value);
            }
        }
        public InspectionMaintainerAttributeDetail SelectedDetentionStatus
        {
            get
            {
                return _selectedDetentionStatus;
            }
            set
            {
                Set(() => SelectedDetentionStatus, ref _selectedDetentionStatus, value);
            }
        }
        public Dictionary<string, InspectionRequiredDateTypeAttributes> InspectionRequiredDateTypeAttributeList
        {
            get
            {
                return _inspectionRequiredDateTypeAttributeList;
            }
            set
            {
                Set(() => InspectionRequiredDateTypeAttributeList, ref _inspectionRequiredDateTypeAttributeList, value);
            }
        }
        /// <summary>
        /// Chosen by AssignInspectionRequiredAttribute from
        /// InspectionRequiredDateTypeAttributeList; it is null when the inspection type's date type
        /// has no entry there.
        /// </summary>
        public InspectionRequiredDateTypeAttributes InspectionRequiredDateTypeAttribute
        {
            get
            {
                return _inspectionRequiredDateTypeAttribute;
            }
            set
            {
                Set(() => InspectionRequiredDateTypeAttribute, ref _inspectionRequiredDateTypeAttribute, value);
            }
        }
        public bool IsUpdateDetentionVisible
        {
            get { return _isUpdateDetentionVisible; }
            set { Set(() => IsUpdateDetentionVisible, ref _isUpdateDetentionVisible, value); }
        }
        public bool IsVisibleScreeningDetails
        {
            get { return _isVisibleScreeningDetails; }
            set { Set(() => IsVisibleScreeningDetails, ref _isVisibleScreeningDetails, value); }
        }
        public bool IsLocationRequired
        {
            get { return _isLocationRequired; }
            set { Set(() => IsLocationRequired, ref _isLocationRequired, value); }
        }
        public string LabelAcceptedOrRejected
        {
            get { return _labelAcceptedOrRejected; }
            set { Set(() => LabelAcceptedOrRejected, ref _labelAcceptedOrRejected, value); }
        }

        public string LabelCompany
        {
            get { return _labelCompany; }
            set { Set(() => LabelCompany, ref _labelCompany, value); }
        }

        #endregion

        #region RelayCommands
        /// <summary>
        /// Each command is created on the first get and cached in its field. Cleanup nulls several
        /// of these fields, so a later get builds a new command.
        /// </summary>
        public RelayCommand<InspectionFindingsDefectDetail> ViewDefectDetailsCommand
        {
            get
            { return _viewDefectDetailsCommand ?? (_viewDefectDetailsCommand = new RelayCommand<InspectionFindingsDefectDetail>(ViewDefectDetails)); }
        }

        public RelayCommand<InspectionFindingsDefectDetail> NavigateRequisitionCommand
        {
            get
            { return _navigateRequisitionCommand ?? (_navigateRequisitionCommand = new RelayCommand<InspectionFindingsDefectDetail>(NavigateRequisition)); }
        }

        public RelayCommand EditInspectionCommand
        {
            get
            {
                return _editInspectionCommand ?? (_editInspectionCommand = new RelayCommand(EditInspection, CanEditInspection));
            }
        }
        /// <summary>
        /// CloseInspection returns a Task, and the lambda discards it, so the command returns
        /// before the checks and the confirmation finish.
        /// </summary>
        public RelayCommand CloseInspectionCommand
        {
            get
            {
                return _closeInspectionCommand ?? (_closeInspectionCommand = new RelayCommand(() => { CloseInspection(); }, CanCloseInspection));
            }
        }

        /// <summary>
        /// CanDeleteInspection also updates IsDeleteVisible whenever this command's CanExecute
        /// state is queried.
        /// </summary>
        public RelayCommand DeleteInspectionCommand
        {
            get
            {
                return _deleteInspectionCommand ?? (_deleteInspectionCommand = new RelayCommand(DeleteInspection, CanDeleteInspection));
            }
        }
        public RelayCommand CompleteReportCommand
        {
            get { return _completeReportCommand ?? (_completeReportCommand = new RelayCommand(CompleteReport, CanComplete)); }
        }

        public RelayCommand SendReportCommand
        {
            get { return _sendReportCommand ?? (_sendReportCommand = new RelayCommand(SendReport, CanSend)); }
        }

        public RelayCommand ReopenReportCommand
        {
            get { return _reopenReportCommand ?? (_reopenReportCommand = new RelayCommand(ReopenReport, CanReopenReport)); }
        }

        public RelayCommand ViewInspectionTemplateAttachmentCommand
        {
            get
            {
                return _viewInspectionTemplateAttachmentCommand ?? (_viewInspectionTemplateAttachmentCommand = new RelayCommand(ViewInspectionTemplateAttachment)); ;
            }
        }

        public RelayCommand ViewSeniorCrewListCommand
        {
            get
            {
                return _viewSeniorCrewListCommand ?? (_viewSeniorCrewListCommand = new RelayCommand(ViewSeniorCrewList));
            }
        }

        /// <summary>
        /// Opens the same edit dialog as EditInspectionCommand, but CanEditQuestions adds the
        /// condition that the question list is not empty.
        /// </summary>
        public RelayCommand EditQuestionsCommand
        {
            get
            { return _editQuestionsCommand ?? (_editQuestionsCommand = new RelayCommand(EditInspection, CanEditQuestions)); }
        }

        /// <summary>
        /// Enabled only by the security key permission checked in CanUpdateDetentionDetails; no
        /// inspection state is checked.
        /// </summary>
        public RelayCommand UpdateDetentionDetailsCommand
        {
            get
            { return _updateDetentionDetailsCommand ?? (_updateDetentionDetailsCommand = new RelayCommand(UpdateDetentionDetails, CanUpdateDetentionDetails)); }
        }

        public RelayCommand ScreeningDetailsTabCommand
        {
            get { return _screeningDetailsTabCommand ?? (_screeningDetailsTabCommand = new RelayCommand(ScreeningDetailsTab)); }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Main constructor. GetUser and GetOMVInspectionStatuses are started without being
        /// awaited, so User and InspectionStatuses arrive later. A placeholder Inspection built on
        /// an empty DTO keeps bindings non-null. The handler is attached after that assignment, so
        /// the placeholder does not trigger the crew and screening loads.
        /// </summary>
        public OverviewViewModel(INavigationContext context)
            : base(context, "DETAILS", true)
        {
            IsExpandedInspection = true;
            GetUser();
            Inspection = new InspectionLiteViewModel(new EvraTo.Contracts.DtoClasses.Inspection(), context);          
            GetOMVInspectionStatuses();
            PropertyChanged += OverviewViewModel_PropertyChanged;
        }

        /// <summary>
        /// Adds the owner's callback and mapping flag. It registers for string messages under this
        /// tab's ID and under "RefreshOverviewPageFromReportTab"; each message carries an
        /// inspection id, which is passed to RefreshInspectionDetail.
        /// </summary>
        public OverviewViewModel(INavigationContext context, Action<string> refreshAction, bool vesselMappingEnabled)
            : this(context)
        {
            _refreshAction = refreshAction;
            _vesselMappingEnabled = vesselMappingEnabled;
            Messenger.Default.Register<string>(this, ID, RefreshInspectionDetail);
            Messenger.Default.Register<string>(this, "RefreshOverviewPageFromReportTab", RefreshInspectionDetail);
        }

        /// <summary>
        /// Async void handler that runs for every property change of this view model. After the
        /// switch it raises CanExecuteChanged on seven commands, whatever property changed. In the
        /// two handled cases this happens only after the awaited loads finish.
        /// </summary>
        private async void OverviewViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // A new Inspection triggers a crew reload. The screening lookup needs both
                // Inspection and InspectionStatuses, so it runs on whichever of the two arrives
                // second, and only for type ids "17" and "62".
                case "Inspection":
                    if (Inspection != null)
                        await GetCrewList();
                    // Get screening status for oil major type or using career status based enabling 
                    if (InspectionStatuses != null && _inspection != null && (_inspection.Entity.InspectionTypeId == "17"
                        || _inspection.Entity.InspectionTypeId == "62"))
                        await GetScreeningStatus(_inspection.Entity.InspectionId);
                    break;
                // Covers the order where the status list arrives after the inspection is already
                // loaded.
                case "InspectionStatuses":
                    // Get screening status for oil major type or using career status based enabling 
                    if (InspectionStatuses != null && _inspection != null &&
                        (_inspection.Entity.InspectionTypeId == "17" ||
                         _inspection.Entity.InspectionTypeId == "62"))
                        await GetScreeningStatus(_inspection.Entity.InspectionId);
                    break;
            }
            EditInspectionCommand.RaiseCanExecuteChanged();
            CloseInspectionCommand.RaiseCanExecuteChanged();
            DeleteInspectionCommand.RaiseCanExecuteChanged();
            CompleteReportCommand.RaiseCanExecuteChanged();
            SendReportCommand.RaiseCanExecuteChanged();
            ReopenReportCommand.RaiseCanExecuteChanged();
            EditQuestionsCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Parameterless constructor for the designer. It uses a design navigation context and an
        /// empty name, and it fills sample flags only when IsInDesignMode is true.
        /// </summary>
        public OverviewViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), string.Empty, true)
        {
            if (IsInDesignMode)
            {
                IsReadOnlyMode = true;
                IsPortStateInspection = false;

                Inspection = new InspectionLiteViewModel(new EvraTo.Contracts.DtoClasses.Inspection(), NavigationContext);
                Inspection.IsOMVVisible = true;
                Inspection.IsPSCVisible = true;
                IsExpandedInspection = true;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Awaits the risk matrix before calling base.Initialise, so base initialisation runs only
        /// after the matrix request has finished or been cancelled.
        /// </summary>
        public override async void Initialise()
        {
            await GetRiskMatrixAsync();
            base.Initialise();
        }
        /// <summary>
        /// One request fetches both the Action and the Risk rating rows that SetActualRiskDetails
        /// needs. On cancellation _riskMatrix keeps its earlier value, and the busy counter is
        /// always released in finally.
        /// </summary>
        private async Task GetRiskMatrixAsync()
        {
            AddIsBusy();
            try
            {
                var req = new GetRiskRatingDetailRequest()
                {
                    RatingType = new List<RiskRatingType>
                    { RiskRatingType.Action, RiskRatingType.Risk },
                };

                _riskMatrix = await VMService.DataService.VesselServiceCoreAPI.GetRiskRatingDetail(req, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Reloads with the last stored item each time the tab is selected. If no item has been
        /// stored yet, Refresh(null) resets Inspection to an empty placeholder.
        /// </summary>
        protected override void OnSelected()
        {
            Refresh(_vesselInspectionItem);
            base.OnSelected();
        }
        

        /// <summary>
        /// Hides the send, complete, reopen and detention buttons first; GetInspection recomputes
        /// them from the newly loaded entity. A null parameter only resets Inspection to an empty
        /// DTO and skips base.Refresh.
        /// </summary>
        public override void Refresh(VesselInspectionItemViewModel parameter)
        {
            IsSendToOfficeVisible = IsCompleteVisible = IsReopenVisible = IsUpdateDetentionVisible = false;

            if (parameter == null)
            {
                Inspection = new InspectionLiteViewModel(new EvraTo.Contracts.DtoClasses.Inspection(), NavigationContext);
            }
            else
            {
                _vesselInspectionItem = parameter;
                if (_vesselInspectionItem != null)
                {
                    _vesselId = _vesselInspectionItem.VesselId;
                    _inspectionId = _vesselInspectionItem.InspectionId;
                    _templateId = _vesselInspectionItem.TplId;
                }
                // GetTabData is started and not awaited, so the steps below run while the load is
                // still in progress.
                if (_vesselInspectionItem.Entity != null)
                {
                    GetTabData(_vesselInspectionItem.Entity);
                }

                IsPortStateInspection = false;

                // For port state inspections the depth is forced to Expanded. For other types the
                // three depth flags keep their previous values.
                if(_vesselInspectionItem.InspectionType == EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.InspectionTypes.PortStateInspection)
                {
                    IsPortStateInspection = true;
                    IsInitialInspection = false;
                    IsDetailedInspection = false;
                    IsExpandedInspection = true;
                }

                RaiseCommandChanges();

                base.Refresh(_vesselInspectionItem);
            }
        }

        /// <summary>
        /// Loads the inspection first, then the template attachment count, but only when the item
        /// has a template id. The screening header check runs after the busy counter is released,
        /// because it needs the Inspection that GetInspection just set.
        /// </summary>
        private async Task GetTabData(VesselInspectionMenuItem parameter)
        {
            AddIsBusy();
            try
            {
                await GetInspection(parameter.InspectionId);
                if (!string.IsNullOrWhiteSpace(parameter.TplId))
                {
                    await GetInspectionTemplateAttachmentCount(parameter.TplId);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // To show the screening section header only for oil major screening inspection type
            if (Inspection != null && Inspection.Entity != null && !string.IsNullOrWhiteSpace(Inspection.Entity.InspectionType)
                && Inspection.Entity.InspectionType.ToLower() == "oil major screening")
            {

                IsVisibleScreeningDetails = true;
            }

        }

        /// <summary>
        /// Gets a fresh cancellation token from the base class for this request. On cancellation
        /// the previous count and notice stay in place.
        /// </summary>
        private async Task GetInspectionTemplateAttachmentCount(string tplId)
        {
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            try
            {
                _inspectionTemplateAttachmentCount = await VMService.DataService.MaintainerService.GetInspectionTemplateAttachmentCount(tplId, cancelToken);
                RaisePropertyChanged(() => InspectionTemplateAttachmentCount);
            }
            catch (OperationCanceledException) { }
        }

        #region Complete, send, reopen report in port state inspection
        /// <summary>
        /// Re-queries CanExecute only for commands whose related visibility flag is currently true.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (CompleteReportCommand != null && IsCompleteVisible)
            {
                CompleteReportCommand.RaiseCanExecuteChanged();
            }

            if (ReopenReportCommand != null && IsCompleteVisible)
            {
                ReopenReportCommand.RaiseCanExecuteChanged();
            }

            if (SendReportCommand != null && IsSendToOfficeVisible)
            {
                SendReportCommand.RaiseCanExecuteChanged();
            }

            if (UpdateDetentionDetailsCommand != null && IsUpdateDetentionVisible)
            {
                UpdateDetentionDetailsCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// True when the report rights include the Pending status key, the item is not deleted and
        /// the vessel is in management. For example, with rights holding only the Pending key,
        /// reopen is enabled while complete and send are not.
        /// </summary>
        private bool CanReopenReport()
        {
            return _availableRoleRights != null &&
                _vesselInspectionItem != null && !_vesselInspectionItem.IsDeleted &&
                _availableRoleRights.Any(x => x == InspectionManagerReportStatus.Pending.GetKeyValue())
                && IsVesselInManagement;
        }

        /// <summary>
        /// Passes Inspection as the shared object and RefreshInspectionDetail as OnReopenComplete,
        /// so this tab reloads the inspection after the reopen dialog completes.
        /// </summary>
        private void ReopenReport()
        {
            VMService.ModuleNavigationService.Inspection.NavigateReopenInspReportView(NavigationContext, new InspectionNavigationParameter
            {
                InspectionId = Inspection.Entity.InspectionId,
                SharedObject = Inspection,
                ParentId = ID,
                OnReopenComplete = RefreshInspectionDetail
            });
        }

        /// <summary>
        /// Same shape as CanReopenReport, but requires the Completed status key in the report
        /// rights.
        /// </summary>
        private bool CanComplete()
        {
            return _availableRoleRights != null &&
                _vesselInspectionItem != null && !_vesselInspectionItem.IsDeleted &&
                _availableRoleRights.Any(x => x == InspectionManagerReportStatus.Completed.GetKeyValue())
                && IsVesselInManagement;
        }

        /// <summary>
        /// Starts validation for completing the report without awaiting it; the false argument
        /// marks this as a completion and not a send to office.
        /// </summary>
        private void CompleteReport()
        {
            Task t = ValidateVesselInspectionReportAsync(false);
        }

        /// <summary>
        /// Same shape as CanReopenReport, but requires the Final status key in the report rights.
        /// </summary>
        private bool CanSend()
        {
            return _availableRoleRights != null &&
                _vesselInspectionItem != null && !_vesselInspectionItem.IsDeleted &&
                _availableRoleRights.Any(x => x == InspectionManagerReportStatus.Final.GetKeyValue())
                && IsVesselInManagement;
        }

        /// <summary>
        /// Starts the same validation as CompleteReport, with isSendToOffice set to true.
        /// </summary>
        private void SendReport()
        {
            Task t = ValidateVesselInspectionReportAsync(true);
        }

        /// <summary>
        /// Validates the report on the server, then opens either the workflow alert view listing
        /// what is missing or the confirmation view for completing or sending. isSendToOffice is
        /// passed only to the confirmation view.
        /// </summary>
        private async Task ValidateVesselInspectionReportAsync(bool isSendToOffice)
        {
            AddIsBusy();
            ValidateInspectionReportResponse response = null;
            ValidateInspectionReportResponseViewModel responseVM = null;
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            var reportRequest = new ValidateInspectionReportRequest
            {
                InspectionId = Inspection.Entity.InspectionId,
                TemplateId = Inspection.Entity.TplId,
                VesselId = Inspection.Entity.VesselId
            };

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.ValidateVesselInspectionReport(reportRequest, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                responseVM = new ValidateInspectionReportResponseViewModel(response, NavigationContext, false);
            }
            // The alert path is taken when a rating, finding or photograph is missing, when some
            // required questions are unanswered, or when the summary is missing and the inspection
            // requires an execution summary.
            if (responseVM != null
                && (responseVM.IsRatingMissing
                || responseVM.IsFindingMissing || responseVM.IsPhotographMissing || !responseVM.AllRequiredQuestionsAnswered || (Inspection != null && Inspection.Entity.IsExecutionSummaryRequired && responseVM.IsSummaryMissing)))
            {
                // Shows the executive summary part of the alert only when the loaded entity
                // requires it; with no entity it is hidden.
                responseVM.IsExecutiveSummaryVisible = Inspection == null || Inspection.Entity == null ? false : Inspection.Entity.IsExecutionSummaryRequired;

                VMService.ModuleNavigationService.Inspection.NavigateWorkflowAlertReportView(NavigationContext, new InspectionNavigationParameter
                {
                    InspectionId = Inspection.Entity.InspectionId,
                    SharedObject = responseVM
                });
            }
            else
            {
                // ParentId is this tab's ID, the same token the second constructor registers with
                // the messenger for refresh messages.
                VMService.ModuleNavigationService.Inspection.NavigateConfirmCompleteReportView(NavigationContext,
                    new InspectionNavigationParameter { InspectionId = Inspection.Entity.InspectionId, IsSendToOffice = isSendToOffice, ParentId = ID });
            }
        }
        #endregion

        /// <summary>
        /// Fills User from the session data. IsUserInRole returns false until this finishes.
        /// </summary>
        private async Task GetUser()
        {
            CancellationToken token = GetCurrentCancellationToken();
            User =await VMService.UserSessionData.GetCurrentUser();
        }

        /// <summary>
        /// Compares each role's RoleDescription with the enum member's name. For example, a role
        /// described exactly as the member name matches.
        /// </summary>
        bool IsUserInRole(UserSecurityRole role)
        {
            if (User != null)
            {
                return User.Roles.Where(x => x.RoleDescription == role.ToString()).Any();
            }
            else
                return false;
        }

        /// <summary>
        /// Passes RefreshSummary as the callback, so the tab reloads from the stored item after the
        /// edit dialog.
        /// </summary>
        private void EditInspection()
        {
            AddInspectionParameters p = new AddInspectionParameters(Inspection.Entity, RefreshSummary, _vesselMappingEnabled);
            var parameters = new Unity.Resolution.ParameterOverrides
            {
                {"parameters", p}
            };

            // Copies HasOverallSummary from the inspection type details, which GetInspection
            // loads.
            if (_inspectionTypeDetail != null && _inspectionTypeDetail.HasOverallSummary)
            {
                p.HasOverallSummary = true;
            }

            VMService.ModuleNavigationService.Inspection.NavigateAddEditInspectionDialog(NavigationContext, p);
        }

        /// <summary>
        /// Requires the security key permission, a loaded entity with a non-empty id, an item that
        /// is not deleted, an inspection that is still open (DateClosed null) and a vessel in
        /// management.
        /// </summary>
        private bool CanEditInspection()
        {
            return Inspection != null && VMService.ModuleService.GetSecurityKey("Inspection", "49C4F33D-D644-41E8-A157-26FF46FB25D7").Permission
                && Inspection.Entity != null && !string.IsNullOrEmpty(Inspection.Entity.InspectionId)
                && _vesselInspectionItem != null && !_vesselInspectionItem.IsDeleted && Inspection.Entity.DateClosed == null
                && IsVesselInManagement;
        }

        #region Open/Close Defect, Requistion
        /// <summary>
        /// Opens the defect editor for the chosen defect. The form name comes from the global
        /// DefectFormName setting, with "Technical Defect" used when the settings are missing or
        /// the name is blank.
        /// </summary>
        private void ViewDefectDetails(InspectionFindingsDefectDetail selectedDefect)
        {
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID, null, null, _inspection.Entity.VesselId, null, selectedDefect.DefectId, VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName) ? VMService.ModuleService.GlobalSettings.DefectFormName : "Technical Defect", null, false, true, null, null, false, false, false);
        }

        /// <summary>
        /// Maps the defect's id, title, priority and account code into a DefectWorkBasketResponse
        /// for the requisition view; a null selection does nothing.
        /// </summary>
        private void NavigateRequisition(InspectionFindingsDefectDetail selectedDefect)
        {
            if (selectedDefect != null)
            {
                VMService.ModuleNavigationService.DefectManager.NavigateRequisition(NavigationContext,
                    new DefectWorkBasketResponse
                    {
                        DwoId = selectedDefect.DefectId,
                        DefectName = selectedDefect.DefectTitle,
                        Priority = selectedDefect.Priority,
                        AccountCode = selectedDefect.AccCode
                    }, Inspection.Entity.VesselId);
            }
        }
        #endregion


        /// <summary>
        /// Besides permission and state, closing needs every finding cleared. When the question
        /// section is shown it also needs at least one question with all of them valid; for
        /// example, 3 questions with 1 invalid keep the command disabled.
        /// </summary>
        private bool CanCloseInspection()
        {
            return Inspection != null &&
                VMService.ModuleService.GetSecurityKey("Inspection", "244C0560-E9E4-4146-A41E-859826CC9EBA").Permission
                && !string.IsNullOrEmpty(Inspection.Entity.InspectionId)
                && _vesselInspectionItem != null && !_vesselInspectionItem.IsDeleted && IsInspectionClomplete &&
                ((IsQuestionSectionVisible) ? (QuestionsList != null && QuestionsList.Any() && QuestionsList.All(x => x.IsValid)) : true)
                && IsVesselInManagement;
        }

        /// <summary>
        /// Open inspection: complete means the number of findings equals the number with
        /// DateCleared set. For example, 5 findings with 5 cleared gives true, and 4 cleared gives
        /// false. An empty list gives 0 == 0, which is true.
        /// </summary>
        private async Task CheckIsInspectionClomplete()
        {
            if (Inspection != null && Inspection.Entity != null && Inspection.Entity.DateClosed == null)
            {
                // On cancellation the flag keeps its previous value.
                CancellationToken token = GetCurrentCancellationToken();
                try
                {
                    List<InspectionFindingLite> result = await VMService.DataService.VesselServiceCoreAPI.GetInspectionFindingsByInspectionId(Inspection.Entity.InspectionId, token);
                    if (result != null)
                    {
                        int total = result.Count;
                        int complete = result.Where(x => x.DateCleared != null).Count();
                        IsInspectionClomplete = total == complete;
                    }
                    else
                    {
                        IsInspectionClomplete = false;
                    }
                }
                catch (OperationCanceledException) { }
            }
            else if (Inspection != null && Inspection.Entity != null && Inspection.Entity.DateClosed != null)
            {
                IsInspectionClomplete = true;
            }
            else
            { 
                IsInspectionClomplete = false;
            }

        }

        /// <summary>
        /// Handles both closing and reopening, chosen by whether DateClosed is set. Closing can be
        /// blocked by an invalid oil major screening, a vetting inspection whose screening status
        /// is not Accepted or Rejected, or an attached report that is not Completed. Otherwise the
        /// user is asked to confirm.
        /// </summary>
        private async Task CloseInspection()
        {
            if (Inspection != null && Inspection.Entity != null && !string.IsNullOrWhiteSpace(Inspection.Entity.InspectionType) && Inspection.Entity.InspectionType.ToLower() == "oil major screening"
                && !_isValidScreening)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "At least one screening required to close the inspection.");
                return;
            }
            string action = Inspection.Entity.DateClosed.HasValue ? "re-open" : "close";
            // Vetting inspections can close only with a screening status of Accepted or Rejected;
            // a null status blocks the close as well.
            if (!string.IsNullOrWhiteSpace(action) && action == "close" && Inspection != null && Inspection.Entity != null &&
                    Inspection.Entity.InspectionTypeId == EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.InspectionTypes.Vetting.GetKeyValue() && (InspectionStatus == null || (InspectionStatus != null && InspectionStatus.Identifier != EvraTo.Framework.Inspection.ViewModel.Data.Enumerations.InspectionScreeningStatus.Accepted.GetKeyValue() && InspectionStatus.Identifier != EvraTo.Framework.Inspection.ViewModel.Data.Enumerations.InspectionScreeningStatus.Rejected.GetKeyValue())))
            {                
                VMService.DialogService.Alert("Inspection cannot be closed in Pending state.");                
                return;
            }

            // Applies only when the inspection has both a report status and a template id; any
            // status other than Completed blocks the close.
            if (!string.IsNullOrWhiteSpace(action) && action == "close" && Inspection != null && Inspection.Entity != null && !string.IsNullOrWhiteSpace(Inspection.Entity.IalIdReportStatus) && !string.IsNullOrWhiteSpace(Inspection.Entity.TplId) &&
                Inspection.Entity.IalIdReportStatus != InspectionManagerReportStatus.Completed.GetKeyValue())
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, String.Format("Inspection report is in '{0}' state . Kindly complete Report in order to close inspection.", Inspection.Entity.ReportStatusName));
                return;
            }
            // The dialog passes its nullable answer to DoCloseInspection, which acts only on true.
            VMService.DialogService.Confirm(String.Format("Are you sure you want to {0} this inspection?", action), (b) => { DoCloseInspection(b); });
        }

        /// <summary>
        /// Toggles DateClosed. Closing stamps the current time and also fills EndDate when it is
        /// empty. After the save, whatever its outcome, the inspection id is broadcast as
        /// "RefreshSelectedInspection" and reloaded from the server.
        /// </summary>
        private async Task DoCloseInspection(bool? closed)
        {
            if (closed == true)
            {
                string action = "";
                if (Inspection.Entity.DateClosed != null)
                {
                    action = "re-opened";
                    Inspection.Entity.DateClosed = null;
                }
                else
                {
                    action = "closed";
                    Inspection.Entity.DateClosed = DateTime.Now;
                    if (Inspection.Entity.EndDate == null)
                    {
                        Inspection.Entity.EndDate = DateTime.Now;
                    }
                }
                // CallInspectionSave clears DateClosed again when the server returns no result.
                bool success = await CallInspectionSave();
                if (success)
                    VMService.DialogService.AlertOnUI(MessageType.Information, String.Format("Inspection {0} successfully.", action));
                else
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Inspection failed to save.");

                if (Inspection != null && Inspection.Entity != null && !string.IsNullOrWhiteSpace(Inspection.Entity.InspectionId))
                {
                    Messenger.Default.Send(Inspection.Entity.InspectionId, "RefreshSelectedInspection");
                    await GetInspection(Inspection.Entity.InspectionId);
                }
            }
        }

        /// <summary>
        /// Deletes the inspection.
        /// </summary>
        public void DeleteInspection()
        {
            // Passes the owner's refresh callback as OnInspectionDeleted and the current
            // Inspection as the shared object for the delete reason dialog.
            InspectionNavigationParameter inspection = new InspectionNavigationParameter
            {
                OnInspectionDeleted = _refreshAction,
                SharedObject = Inspection
            };
            VMService.ModuleNavigationService.Inspection.NavigateDeleteInspectionReason(NavigationContext, inspection);
        }

        public bool CanDeleteInspection()
        {
            // Also assigns IsDeleteVisible, so the delete button's visibility follows every
            // CanExecute query.
            IsDeleteVisible = Inspection != null && VMService.ModuleService.GetSecurityKey("Inspection", "FC792529-9310-43B2-80CE-8E79E36E37DA").Permission
                && _vesselInspectionItem != null && !_vesselInspectionItem.IsDeleted && !string.IsNullOrEmpty(Inspection.Entity.InspectionId) && IsVesselInManagement;
            return IsDeleteVisible;
        }

        /// <summary>
        /// Edit dialog callback. The argument is ignored, and Refresh runs again with the stored
        /// item.
        /// </summary>
        private void RefreshSummary(object param)
        {
            Refresh(_vesselInspectionItem);
        }

        /// <summary>
        /// Sets Inspection to null first, then to a view model of the fetched entity; each
        /// assignment fires the property handler. If the fetch returns nothing, Inspection stays
        /// null and the guarded steps below are skipped.
        /// </summary>
        private async Task GetInspection(string inspectionId)
        {
            if (Inspection != null)
                Inspection = null;
            CancellationToken token = new CancellationToken();
            try
            {
                var inspection = await VMService.DataService.VesselServiceCoreAPI.GetInspectionByInspectionId(inspectionId, token);
                if (inspection != null) Inspection = new InspectionLiteViewModel(inspection, NavigationContext);
            }
            catch (OperationCanceledException)
            {
            }
            await GetQuestionAnswerDetails();
            await CheckIsInspectionClomplete();
            await GetReportActionRoleRights();
            // Must finish before GetInspectionTypeMaintainerDetailsById runs at the end, because
            // AssignInspectionRequiredAttribute looks ids up in the dictionary this call fills.
            await GetInspectionMaintainerAttribute();

            if (Inspection != null && Inspection.Entity != null && !string.IsNullOrWhiteSpace(Inspection.Entity.InspectionId))
            {
                IsPortChecked = string.IsNullOrWhiteSpace(Inspection.Entity.ToPortId);
                IsAtSeaChecked = !string.IsNullOrWhiteSpace(Inspection.Entity.ToPortId);

                // Compared in lower case, so any casing of "oil major screening" switches the
                // label to "Oil Major".
                LabelCompany = Inspection.Entity.InspectionType.ToLower() == "oil major screening" ? "Oil Major" : "Company";

                // Show the rejected date label when the screening was rejected
                if (_inspection.Entity.ScreeningAcceptedDate != null
                    && !string.IsNullOrWhiteSpace(_inspection.Entity.ScreeningStatusId)
                    && _inspection.Entity.ScreeningStatusId == EvraTo.Framework.Inspection.ViewModel.Data.Enumerations.InspectionScreeningStatus.Rejected.GetKeyValue())
                {
                    LabelAcceptedOrRejected = "Rejected Date";
                }

                // Valid unless the type is oil major screening with no ScreeningDate. For example,
                // an oil major screening with a ScreeningDate is valid, and a vetting inspection
                // is always valid here.
                _isValidScreening = !(Inspection.Entity.InspectionType.ToLower() == "oil major screening") || Inspection.Entity.ScreeningDate != null;

                IsNextDueDateVisible = Inspection.Entity.InspectionTypeRequiredNextDueDate == true;

                // Copies the view model's inspected-by flags onto the entity, so a later
                // SaveInspectionNew sends them.
                Inspection.Entity.IsInspectedByShipStaff = Inspection.IsInspectedByShipStaff;
                Inspection.Entity.IsInspectedByOffice = Inspection.IsInspectedByOffice;
                Inspection.Entity.IsInspectedByThirdParty= Inspection.IsInspectedByThirdParty;

                // Send to office appears in the vessel view and Complete in the office view, and
                // both require a template id and a report status. For example, an office view with
                // both set shows Complete and hides Reopen and UpdateDetention, even if the
                // inspection is closed.
                IsSendToOfficeVisible = IsVesselView && !string.IsNullOrWhiteSpace(Inspection.Entity.TplId) && !string.IsNullOrWhiteSpace(Inspection.Entity.IalIdReportStatus);
                IsCompleteVisible = !IsVesselView && !string.IsNullOrWhiteSpace(Inspection.Entity.TplId) && !string.IsNullOrWhiteSpace(Inspection.Entity.IalIdReportStatus);
                IsReopenVisible = !IsCompleteVisible && Inspection != null && Inspection.IsClosed;
                IsUpdateDetentionVisible = !IsCompleteVisible && Inspection != null && Inspection.IsClosed && Inspection.IsVesselDetained;
                // Broadcasts the loaded Inspection under the "InspectionSummary" token.
                Messenger.Default.Send(Inspection, "InspectionSummary");
            }

            if (Inspection != null && Inspection.Entity != null && Inspection.Entity.IsInspectedByOffice)
            {
                // Office-inspected inspections get a schedule list built from the stored item's
                // entity ids.
                ScheduleList = new ScheduleDetailsEditableCollection(NavigationContext, _vesselInspectionItem.Entity.VesselId, _vesselInspectionItem.Entity.InspectionId);
                ScheduleList.Refresh();
            }
            // Ship-staff or third-party inspections with a template that require office approval
            // get a reviewer list; in every other case the section is hidden.
            if (Inspection != null && (Inspection.IsInspectedByShipStaff || Inspection.IsInspectedByThirdParty)
                && Inspection.Entity != null && !string.IsNullOrWhiteSpace(Inspection.Entity.TplId)
                    && Inspection.Entity.OfficeApprovalRequired == true)
            {
                OfficeReviewerList = new OfficeReviewerEditableCollectionViewModel(NavigationContext, inspectionId);
                OfficeReviewerList.Refresh();
                IsOfficeReviewerVisible = true;
            }
            else
            {
                IsOfficeReviewerVisible = false;
            }

            // Marks the crew as not found when a ship-staff inspection has neither a crew
            // inspector id nor a third-party inspector id.
            if (Inspection != null && Inspection.Entity != null && Inspection.Entity.IsInspectedByShipStaff && string.IsNullOrWhiteSpace(Inspection.Entity.CrwIdInspector) && string.IsNullOrWhiteSpace(Inspection.Entity.CrwIdTpInspector))
            {
                _crewNotFound = true;
                RaisePropertyChanged(() => CrewNotFound);
            }

            // Defects and risk are loaded after the visibility flags. These calls dereference
            // Inspection.Entity without a null check, so they run only when the inspection fetch
            // above has succeeded.
            if (Inspection != null && Inspection.Entity != null)
            {
                await GetDefectListAsync();
                await SetActualRiskDetails();
            }

            if (Inspection != null && Inspection.Entity != null && !string.IsNullOrWhiteSpace(Inspection.Entity.InspectionTypeId))
            {
                // Runs last, after GetInspectionMaintainerAttribute has filled the required date
                // type dictionary that it reads.
                await GetInspectionTypeMaintainerDetailsById(Inspection.Entity.InspectionTypeId);
            }
        }
        /// <summary>
        /// Leaves _availableRoleRights unchanged when there is no inspection id or the call is
        /// cancelled.
        /// </summary>
        private async Task GetReportActionRoleRights()
        {
            AddIsBusy();
            try
            {
                if (Inspection != null && Inspection.Entity != null && !string.IsNullOrWhiteSpace(Inspection.Entity.InspectionId))
                {
                    _availableRoleRights = await VMService.DataService.VesselServiceCoreAPI.GetVIRControlRights(Inspection.Entity.InspectionId, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Empties any existing list first. A new collection is assigned only when the server
        /// returns defects, so an empty result leaves the emptied collection bound.
        /// </summary>
        private async Task GetDefectListAsync()
        {
            if (DefectList != null && DefectList.Any())
            {
                DefectList.Cleanup();
                DefectList.Clear();
            }

            List<InspectionFindingsDefectDetail> defectList = null;
            AddIsBusy();
            try
            {
                defectList = await VMService.DataService.VesselServiceCoreAPI.GetInspectionFindingsAndDefectDetails(new InspectionDefectRequest { VesselId = Inspection.Entity.VesselId, InspectionId = Inspection.Entity.InspectionId }, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (defectList != null && defectList.Any())
            {
                DefectList = new SpecialisedObservableCollection<InspectionFindingsDefectDetail>(NavigationContext, defectList);
            }
        }

        /// <summary>
        /// Adds up each finding's risk score, picks the Action row whose range holds the sum, and
        /// escalates that row by rule. For example, findings scoring 4, 4 and 3 sum to 11; the
        /// Action row covering 11 is chosen, and ActualRisk becomes "11 - " plus that row's
        /// description.
        /// </summary>
        private async Task SetActualRiskDetails()
        {
            List<InspectionFindingLite> findingsList = null;
            AddIsBusy();
            try
            {
                findingsList = await VMService.DataService.VesselServiceCoreAPI.GetInspectionFindingOtherDetail(Inspection.Entity.InspectionId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (findingsList != null && findingsList.Any(x => !string.IsNullOrWhiteSpace(x.ActualRiskId)) && _riskMatrix != null && _riskMatrix.Any())
            {
                int riskSum = 0;
                findingsList.Where(z => !string.IsNullOrWhiteSpace(z.ActualRiskId)).ToList()
                .ForEach(x =>
                {
                    var risk = _riskMatrix.FirstOrDefault(y => y.RitId == x.ActualRiskId
                   && y.RiskRatingType == RiskRatingType.Risk.GetKeyValue());
                    if (risk != null)
                    {
                        // A finding's score is the StartRange of the Risk row whose RitId equals
                        // its ActualRiskId; findings with no matching row add nothing.
                        riskSum = risk.StartRange + riskSum;
                    }
                });
                // Both ends of the range are inclusive, since !(riskSum > EndRange) is the same as
                // riskSum <= EndRange.
                var inspectionRisk = _riskMatrix.FirstOrDefault(y => y.RiskRatingType == RiskRatingType.Action.GetKeyValue()
                    && riskSum >= y.StartRange && !(riskSum > y.EndRange));

                if (inspectionRisk != null)
                {
                    // Moderate is raised to Considerable when some chapter's summed risk is above
                    // 10. Because the checks are an else-if pair, a value raised here is not
                    // tested again for High.
                    if (inspectionRisk.RitId == RiskRatingMatrixEnum.ModerateRisk.GetKeyValue()
                        && findingsList.Any(x => !string.IsNullOrWhiteSpace(x.ActualRiskId)))
                    {
                        if (CheckChapterOfHigherRisk(findingsList))
                            inspectionRisk = _riskMatrix.FirstOrDefault(x => x.RitId == RiskRatingMatrixEnum.ConsiderableRisk.GetKeyValue());
                    }
                    else if (inspectionRisk.RitId == RiskRatingMatrixEnum.ConsiderableRisk.GetKeyValue()
                        && findingsList.Any(x => !string.IsNullOrWhiteSpace(x.ActualRiskId)))
                    {
                        // Considerable is raised to High when at least 3 findings are at Level_3,
                        // or when some chapter's sum is above 10.
                        if (findingsList.Where(x => !string.IsNullOrWhiteSpace(x.ActualRiskId)
                        && x.ActualRiskId == RiskRatingEnum.Level_3.GetKeyValue()).Count() >= 3 || CheckChapterOfHigherRisk(findingsList))
                            inspectionRisk = _riskMatrix.FirstOrDefault(x => x.RitId == RiskRatingMatrixEnum.HighRisk.GetKeyValue());
                    }
                    // The escalation lookup can return null when the matrix has no such row; in
                    // that case ActualRisk and ActionRequired keep their previous values.
                    if (inspectionRisk != null)
                    {
                        this.Inspection.ActualRisk = riskSum.ToString() + " - " + inspectionRisk.RiskRatingDescription;
                        this.Inspection.ActionRequired = inspectionRisk.Action;
                    }
                }
            }
        }

        /// Check whether the summed risk of the findings in any chapter exceeds 10
        private bool CheckChapterOfHigherRisk(List<InspectionFindingLite> findingsList)
        {
            bool isHigherRisk = false;
            // Groups the scored findings by ChapterNumber and sums each group the same way
            // SetActualRiskDetails does. For example, scores 6 and 5 in one chapter give 11, which
            // is above 10, while exactly 10 is not.
            findingsList.Where(z => !string.IsNullOrWhiteSpace(z.ActualRiskId))
                                .GroupBy(x => x.ChapterNumber)
                                .ToList()
                                .ForEach(finding =>
                                {
                                    int riskSum = 0;
                                    foreach (var item in finding)
                                    {
                                        var risk = _riskMatrix.FirstOrDefault(y => y.RitId == item.ActualRiskId
                                        && y.RiskRatingType == RiskRatingType.Risk.GetKeyValue());
                                        if (risk != null)
                                        {
                                            riskSum = risk.StartRange + riskSum;
                                        }
                                    }
                                    if (riskSum > 10)
                                    {
                                        isHigherRisk = true;
                                    }
                                });
            return isHigherRisk;
        }

        /// <summary>
        /// Needs a FromDate. When EndDate is null the period ends on FromDate, giving a single-day
        /// range. CrewList is cleared before the request, so it stays null if nothing comes back.
        /// </summary>
        private async Task GetCrewList()
        {
            if (Inspection == null || Inspection.Entity == null || Inspection.Entity.FromDate == null)
                return;

            CancellationToken token = new CancellationToken();
            try
            {
                CrewList = null;
                GetVesselSeniorCrewInPeriodRequest request = new GetVesselSeniorCrewInPeriodRequest
                {
                    VesselId = Inspection.Entity.VesselId,
                    FromDate = Inspection.Entity.FromDate.Value,
                    ToDate = Inspection.Entity.EndDate ?? Inspection.Entity.FromDate.Value,
                };
                var crewList = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorCrewInPeriod(request, token);
                if (crewList != null)
                {
                    CrewList = crewList;
                }
            }
            catch (OperationCanceledException) { }
        }


        /// <summary>
        /// Loads the status lookup list. Assigning InspectionStatuses fires the property handler,
        /// which may then look up the screening status.
        /// </summary>
        private async Task GetOMVInspectionStatuses()
        {
            CancellationToken token = new CancellationToken();
            AddIsBusy();
            try
            {
                InspectionStatuses = await VMService.DataService.VesselServiceCoreAPI.GetOMVInspectionActionType(true, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Selects the status whose Identifier equals the screening's ScreeningTypeId. It stays
        /// null when there is no screening, no status list or no match.
        /// </summary>
        private async Task GetScreeningStatus(string inspectionId)
        {
            CancellationToken token = new CancellationToken();
            try
            {
                var screenings = await VMService.DataService.VesselServiceCoreAPI.GetScreeningDetailForOmvInspection(inspectionId, token);
                if (screenings != null && InspectionStatuses != null && InspectionStatuses.Any())
                {
                    var screeningTypeId = screenings.ScreeningTypeId;
                    InspectionStatus = InspectionStatuses.Where(x => x.Identifier == screeningTypeId).FirstOrDefault();
                }
                else
                {
                    InspectionStatus = null;
                }
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Saves the entity. A null result or null Result undoes a pending close by clearing
        /// DateClosed and reports failure. Cancellation also returns false, but without clearing
        /// DateClosed.
        /// </summary>
        private async Task<bool> CallInspectionSave()
        {
            CancellationToken token = new CancellationToken();
            try
            {
                var result = await VMService.DataService.VesselServiceCoreAPI.SaveInspectionNew(Inspection.Entity, token);
                if (result == null || result.Result == null)
                {
                    if (Inspection != null && Inspection.Entity != null && Inspection.Entity.DateClosed != null)
                        Inspection.Entity.DateClosed = null;
                    // An empty result is reported to the caller as a failed save.
                    return false;
                }
                return true;
            }
            catch (OperationCanceledException) { }
            return false;
        }

        /// <summary>
        /// Target of the messenger registrations and of the reopen callback. Blank ids are ignored,
        /// and the reload is started without being awaited.
        /// </summary>
        private void RefreshInspectionDetail(string inspectionId)
        {
            if (!string.IsNullOrWhiteSpace(inspectionId))
            {
                Task t = GetInspection(inspectionId);
            }
           
        }
        /// <summary>
        /// Uses the ids stored by Refresh, not the ids of the currently loaded Inspection.
        /// </summary>
        private void ViewInspectionTemplateAttachment()
        {
            InspectionNavigationParameter p = new InspectionNavigationParameter
            {
                VesselId = _vesselId,
                InspectionId = _inspectionId,
                TplId = _templateId,
                ParentId = ID
            };
            VMService.ModuleNavigationService.Inspection.NavigateInspectionTemplateAttachmentView(NavigationContext, p);
        }

        /// <summary>
        /// Passes the current CrewList, which is null until GetCrewList has returned crew.
        /// </summary>
        private void ViewSeniorCrewList()
        {
            InspectionNavigationParameter p = new InspectionNavigationParameter
            {
                SeniorCrewList = CrewList,
            };
            VMService.ModuleNavigationService.Inspection.NavigateViewSeniorCrewListDialogView(NavigationContext, p);
        }

        /// <summary>
        /// The request carries the inspection type id as VrpId and the inspection id as VstId. An
        /// empty result leaves the previous QuestionsList and section flag unchanged.
        /// </summary>
        private async Task GetQuestionAnswerDetails()
        {
            if (Inspection != null && Inspection.Entity != null)
            {
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();

                List<MarineQuestionAnswerDetailResponse> result = null;
                InspectionQuestionAnswerDetailRequest request = new InspectionQuestionAnswerDetailRequest
                {
                    VesselId = _vesselId,
                    VrpId = Inspection.Entity.InspectionTypeId,
                    VstId = Inspection.Entity.InspectionId
                };
                try
                {
                    if (request != null)
                    {
                        result = await VMService.DataService.VesselServiceCoreAPI.GetInspectionQuestionAnswerDetails(request, cancelToken);
                    }
                }
                catch (OperationCanceledException) { }

                if (result != null && result.Any())
                {
                    _isQuestionSectionVisible = true;
                    RaisePropertyChanged(() => IsQuestionSectionVisible);
                    QuestionsList = new List<MarineQuestionAnswerDetailResponseViewModel>(result.Select(x => new MarineQuestionAnswerDetailResponseViewModel(NavigationContext, x, Inspection.Entity.VesselId,
                        Inspection.Entity.InspectionType,
                        true)));
                }
            }
        }

        /// <summary>
        /// Edit permission plus a non-empty question list; the vessel-in-management check is
        /// repeated from CanEditInspection.
        /// </summary>
        private bool CanEditQuestions()
        {
            return CanEditInspection() && QuestionsList != null && QuestionsList.Any()
                 && IsVesselInManagement;
        }

        /// <summary>
        /// Stores the type details. When they name a required date type, the matching parsed
        /// attribute is selected from the dictionary filled earlier.
        /// </summary>
        private async Task GetInspectionTypeMaintainerDetailsById(string vrpId)
        {
            AddIsBusy();
            InspectionTypeMaintainerDetail result = null;
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                if (!string.IsNullOrWhiteSpace(vrpId))
                {
                    result = await VMService.DataService.MaintainerService.GetInspectionTypeMaintainerDetailsById(vrpId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null)
            {
                _inspectionTypeDetail = result;

                if (!string.IsNullOrWhiteSpace(result.IalIdInspectionRequiredDateType))
                {
                    AssignInspectionRequiredAttribute(result.IalIdInspectionRequiredDateType);
                }
            }
        }
        /// <summary>
        /// One request fetches both the detention status and the required date type attributes, and
        /// the results are split by LookupCode. The detention status is the entry whose IalId
        /// equals the entity's IalIdDetentionStatus.
        /// </summary>
        private async Task GetInspectionMaintainerAttribute()
        {
            AddIsBusy();
            CancellationToken token = GetCurrentCancellationToken();
            List<InspectionMaintainerAttributeDetail> result = null;
            try
            {
                result = await VMService.DataService.MaintainerService.GetInspectionMaintainerAttribute(new List<InspectionMaintainerAttribute>() { InspectionMaintainerAttribute.DetentionStatus, InspectionMaintainerAttribute.InspectionRequiredDateType }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                if (result.Any(r => r.LookupCode == InspectionMaintainerAttribute.DetentionStatus.GetKeyValue()))
                {
                    var detentionStatusList = new List<InspectionMaintainerAttributeDetail>((result.Where(r => r.LookupCode == InspectionMaintainerAttribute.DetentionStatus.GetKeyValue()).ToList()));
                    if (Inspection != null && Inspection.Entity != null)
                    {
                        SelectedDetentionStatus = detentionStatusList.FirstOrDefault(a => a.IalId.Equals(Inspection.Entity.IalIdDetentionStatus));
                    }
                }
                if (result.Any(r => r.LookupCode == InspectionMaintainerAttribute.InspectionRequiredDateType.GetKeyValue()))
                {
                    var inspectionRequiredDateTypeList = new List<InspectionMaintainerAttributeDetail>((result.Where(r => r.LookupCode == InspectionMaintainerAttribute.InspectionRequiredDateType.GetKeyValue()).ToList()));
                    // A new dictionary is built on every load. Entries with a blank Description
                    // are skipped, and a repeated IalId would make Dictionary.Add throw.
                    InspectionRequiredDateTypeAttributeList = new Dictionary<string, InspectionRequiredDateTypeAttributes>();
                    inspectionRequiredDateTypeList.ForEach(x =>
                    {
                        if (!string.IsNullOrWhiteSpace(x.Description))
                        {
                            var rdt = JsonConvert.DeserializeObject<InspectionRequiredDateTypeAttributes>(x.Description);
                            InspectionRequiredDateTypeAttributeList.Add(x.IalId, rdt);
                        }
                    });
                }
            }
        }
        /// <summary>
        /// TryGetValue leaves the value null on a missing key, so an unknown id or a missing
        /// dictionary clears the selection.
        /// </summary>
        private void AssignInspectionRequiredAttribute(string ialId)
        {
            InspectionRequiredDateTypeAttributes requiredAttribute = null;
            if (InspectionRequiredDateTypeAttributeList != null)
                InspectionRequiredDateTypeAttributeList.TryGetValue(ialId, out requiredAttribute);
            InspectionRequiredDateTypeAttribute = requiredAttribute;
        }

        /// <summary>
        /// Checks only the security key permission, without any inspection state.
        /// </summary>
        private bool CanUpdateDetentionDetails()
        {
            return VMService.ModuleService.GetSecurityKey("Inspection", "F8B410A6-F166-4D15-A6BC-CB9779737859").Permission;
        }
        /// <summary>
        /// Opens the detention dialog for the loaded vessel and inspection; nothing happens while
        /// no entity is loaded.
        /// </summary>
        private void UpdateDetentionDetails()
        {
            if (Inspection != null && Inspection.Entity != null)
            {
                VMService.ModuleNavigationService.Inspection.NavigateToUpdateDetentionDetailsDialogView(NavigationContext, new InspectionNavigationParameter
                {
                    VesselId = Inspection.Entity.VesselId,
                    InspectionId = Inspection.Entity.InspectionId
                });
            }
        }

        /// <summary>
        /// Lets the owner switch to the screening tab through the callback it supplied, if any.
        /// </summary>
        private void ScreeningDetailsTab()
        {
            if (OnScreeningTabSelected != null)
            {
                OnScreeningTabSelected();
            }
        }

        /// <summary>
        /// The first screening in the collection supplies the company, the current status and the
        /// accepted or rejected date; the last one supplies the start date. An empty or null
        /// collection only marks the screening as invalid, which blocks closing.
        /// </summary>
        public void SetScreeningDetails(SpecialisedObservableCollection<InspectionOmvScreeningLite> screenings)
        {
            if (screenings != null && screenings.Any() && Inspection != null)
            {
                var firstScreening = screenings.First();
                var lastScreening = screenings.Last();

                if (firstScreening != null)
                {
                    Inspection.ScreeningCompanyName = firstScreening.CompanyName;
                    Inspection.ScreeningCurrentStatus = firstScreening.ScreeningType;

                    // Accepted and AcceptedBasedOnSire both set the accepted date; Rejected sets
                    // the same date and switches the label to "Rejected Date"; any other status
                    // clears the date.
                    if (!string.IsNullOrWhiteSpace(firstScreening.ScreeningTypeId)
                        && (firstScreening.ScreeningTypeId == EvraTo.Framework.Inspection.ViewModel.Data.Enumerations.InspectionScreeningStatus.Accepted.GetKeyValue()
                        || firstScreening.ScreeningTypeId == EvraTo.Framework.Inspection.ViewModel.Data.Enumerations.InspectionScreeningStatus.AcceptedBasedOnSire.GetKeyValue()))
                    {
                        Inspection.ScreeningAcceptedDate = firstScreening.ActionDate;
                    }
                    else if (!string.IsNullOrWhiteSpace(firstScreening.ScreeningTypeId)
                       && (firstScreening.ScreeningTypeId == EvraTo.Framework.Inspection.ViewModel.Data.Enumerations.InspectionScreeningStatus.Rejected.GetKeyValue()))
                    {
                        Inspection.ScreeningAcceptedDate = firstScreening.ActionDate;
                        LabelAcceptedOrRejected = "Rejected Date";
                    }
                    else
                    {
                        Inspection.ScreeningAcceptedDate = null;
                    }

                }
                if (lastScreening != null)
                {
                    Inspection.ScreeningStartDate = lastScreening.ActionDate;
                }
            }
            else
            {
                _isValidScreening = false;
            }
        }

       


        #endregion

        #region Cleanup

        /// <summary>
        /// Unregisters both message tokens, so later refresh messages no longer reach this tab.
        /// Owned view models and lists are released, and command fields are nulled so their getters
        /// would build new commands. base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, ID, RefreshInspectionDetail);
            Messenger.Default.Unregister<string>(this, "RefreshOverviewPageFromReportTab", RefreshInspectionDetail);
            _editInspectionCommand = null;
            _closeInspectionCommand = null;
            if (Inspection != null)
            {
                Inspection.Cleanup();
                Inspection = null;
            }
            if (CrewList != null)
            {
                CrewList.Clear();
                CrewList = null;
            }
            if (_scheduleList != null)
            {
                _scheduleList.Cleanup();
                _scheduleList = null;
            }
            if (_officeReviewerList != null)
            {
                _officeReviewerList.Cleanup();
                _officeReviewerList = null;
            }
            if (_questionsList != null)
            {
                _questionsList.Clear();
                _questionsList = null;
            }
            if (_selectedDetentionStatus != null)
            {
                _selectedDetentionStatus = null;
            }
            if (_inspectionRequiredDateTypeAttributeList != null)
            {
                _inspectionRequiredDateTypeAttributeList = null;
            }
            if (_inspectionRequiredDateTypeAttribute != null)
            {
                _inspectionRequiredDateTypeAttribute = null;
            }
            if (OnScreeningTabSelected != null)
            {
                OnScreeningTabSelected = null;
            }
            _viewInspectionTemplateAttachmentCommand = null;
            _viewSeniorCrewListCommand = null;
            _editQuestionsCommand = null;
            _screeningDetailsTabCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
