/*
 * Loads, edits, validates and saves a single inspection finding as one tab of a findings dialog.
 * Refresh copies settings from the dialog parameters and registers validation rules. It then
 * fetches the lookup lists concurrently and either restores the stored selections of an existing
 * finding or resets every field for a new one, while _isInitialLoad stops its setters from marking
 * the tab dirty. Afterwards, user edits reach AddConditionalIsDirty, which marks the tab dirty and
 * calls the command callback passed to the constructor. SaveDetailsData writes the form back onto
 * the shared _entity, saves it through the vessel service, uploads attachments under the returned
 * DefId and can open the system area tree to start a defect. Cleanup releases the lookups, lists
 * and attachment handlers.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Inspections;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Data;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Findings
{
    public class FindingDetailsTabViewModel : TabItemViewModel
    {       

        #region Private Fields
        
        /// <summary>
        /// Callback supplied by the owner of this tab. It is called after edits, component changes
        /// and attachment changes so the owner can re-evaluate its commands, and it is attached to
        /// the attachment collection's events.
        /// </summary>
        private System.Action _raiseCommandChanges;
        /// <summary>
        /// Holds the last reference number returned by GetNextInspectionFindingRefNumber. It
        /// persists across refreshes, so a skipped or cancelled fetch leaves the earlier number in
        /// place.
        /// </summary>
        private string _nextInspectionReferenceNumber;
        /// <summary>
        /// Written only by CheckNewSysteamAreaComponentTreeApplicable and read by
        /// InitialiseComponents when it builds the system area tree, so its value depends on the
        /// order of those two calls in Refresh.
        /// </summary>
        private bool _useTreeWithComponentHierarchy = false;
        /// <summary>
        /// True from the start of Refresh's load block until its end. While it is set,
        /// AddConditionalIsDirty refreshes commands but does not mark the tab dirty.
        /// </summary>
        private bool _isInitialLoad = false;
        private FindingsDialogParameters _findingsParameter;
        private string _vtyId;
        /// <summary>
        /// The finding being edited. Refresh takes it from _findingsParameter.Finding, so it is the
        /// same object the dialog passed in, and SaveDetailsData writes the form values directly
        /// onto it.
        /// </summary>
        private InspectionFindingLite _entity;
        /// <summary>
        /// While true, Refresh skips the block that loads lookups and every validation rule returns
        /// no error. Refresh sets it back to false each time it runs.
        /// </summary>
        private bool _continue = false;
        private bool _isCausesSectionVisible;
        private string _inspectionTypeId;
        private string _inspectionTypeName;
        private bool _isInViewMode;
        /// <summary>
        /// References already used by the inspection's findings. ValidateInspectionReference checks
        /// the typed reference against this list to catch duplicates.
        /// </summary>
        private List<string> _inspectionReferences;
        private bool _isCauseNeedToValidate;
        /// <summary>
        /// Set once per Refresh by comparing the inspection type id with the ISMTMSA key. It has no
        /// setter, so its change is raised by hand.
        /// </summary>
        private bool _isTMSAInspectionType = false;
        private bool _isOVMType = false;
        private string _inspectionReference;
        private DateTime? _dateDue;
        private string _reasonForRiskChange;
        private string _selectedQuestionId;
        private RiskRatingDetailViewModel _selectedRisk;
        private bool _isReasonForRiskChangeRequired;
        private BaseScrollItem<InspectionReferenceQuestionResponseViewModel> _selectedQuestion;
        private InspectionSystemAreaResponse _selectedRiskAssessmentArea;
        private InspectionFindingTypeDetail _selectedFindingType;        
        private RiskAssessmentCategoryLite _selectedRiskAssessmentCategory;       
        private List<IncidentStatusAnalysis> _actionCodes;
        private IncidentStatusAnalysis _actionCode;
        private List<IncidentStatusAnalysis> _pscGroupCodes;
        private IncidentStatusAnalysis _pscGroupCode;
        private List<IncidentStatusAnalysis> _pscSubCodes;
        private IncidentStatusAnalysis _pscSubCode;
        private string _findingsDescription;
        private string _selectedInspectionChapterReferenceId;
        /// <summary>
        /// Filled by GetInspectionTypeDetail. Its IsChapterReferenceRequired flag decides whether
        /// the chapter reference lookup is created and which reference validation applies.
        /// </summary>
        private InspectionTypeDetail _inspectionTypeAttributeDetail = null;
        private InspectionQuestionLookupViewModel _questionLookup;
        private bool _isAssignedToVisible;
        private UserLookupControlViewModel _userLookupData;
        private DateTime? _dateIssued;
        private ComponentLookupControlViewModel _componentLookup;
        private RankLookupControlViewModel _rankLookupControl;
        private SearchCrewRankResponse _selectedRank;
        private List<InspectionSystemAreaResponse> _riskAssessmentAreas;
        private List<RiskAssessmentCategoryLite> _riskAssessmentCategories;
        private List<IncidentStatusAnalysis> _substandardActs;
        private IncidentStatusAnalysis _substandardAct;
        private List<IncidentStatusAnalysis> _substandardConditions;
        private IncidentStatusAnalysis _substandardCondition;
        private List<IncidentStatusAnalysis> _selectedSubstandardConditions;
        private List<IncidentStatusAnalysis> _humanFactors;
        private List<IncidentStatusAnalysis> _selectedhumanFactors;
        private IncidentStatusAnalysis _humanFactor;
        private List<IncidentStatusAnalysis> _jobFactors;
        private List<IncidentStatusAnalysis> _selectedjobFactors;
        private IncidentStatusAnalysis _jobFactor;
        private List<IncidentStatusAnalysis> _controlManagementFailures;
        private IncidentStatusAnalysis _controlManagementFailure;
        private List<IncidentStatusAnalysis> _selectedcontrolManagementFailures;
        private List<InspectionFindingTypeDetail> _findingTypes;
        private ComponentCategoryTreeResponseViewModel _categoryComponent;
        /// <summary>
        /// Replaced by a new empty stack each time InitialiseComponents runs.
        /// </summary>
        private Stack<ComponentCategoryTreeResponseViewModel> _parentComponent;
        private List<RiskRatingDetailViewModel> _actualRiskList;
        private InspectionRefNoLookupControlViewModel _inspectionRefLookup;
        private BaseScrollItem<InspectionChapterReferenceResponseViewModel> _selectedInspectionChapterReference;
        /// <summary>
        /// Backing field for DisableSystemArea. OnSelectedInspectionRefChanged sets it true when a
        /// chapter reference fixes the system area and false when the reference is cleared.
        /// </summary>
        private bool _disableSystemArea;
        private string _companyReply;
        private string _vesselReference;
        private string _vesselName;
        private DateTime? _dateCleared;
        private bool _isDateClearedVisible;
        private bool _isRaiseDefect = false;
        private bool _canRaiseDefect = false;
        private HierarchyExplorerControlViewModel _hierarchyExplorer;
        private DocumentDetailCollectionViewModel _items;
        private bool _canEditAttachments = false;
        private List<InspectionFindingCategoryViewModel> _categoryList;
        private InspectionFindingCategoryViewModel _selectedCategory;
        /// <summary>
        /// Overwritten on every read of SubCategoryItemsCount, so it only mirrors the last computed
        /// count.
        /// </summary>
        private int _subCategoryItemsCount;
        private List<InspectionIsmCodeResponse> _iSMList;
        private InspectionIsmCodeResponse _selectedISM;
        private string _systemAreaName;
        #endregion
        #region Public Properties

        public bool IsCausesSectionVisible
        {
            get { return _isCausesSectionVisible; }
            set { Set(() => IsCausesSectionVisible, ref _isCausesSectionVisible, value); }
        }

        public string InspectionTypeId
        {
            get { return _inspectionTypeId; }
            set { Set(() => InspectionTypeId, ref _inspectionTypeId, value); }
        }

        public string InspectionTypeName
        {
            get { return _inspectionTypeName; }
            set { Set(() => InspectionTypeName, ref _inspectionTypeName, value); }
        }

        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set { Set(() => IsInViewMode, ref _isInViewMode, value); }
        }

        /// <summary>
        /// Holds the same list instance as the dialog parameter's Refs, so changes made to it here
        /// are visible through the parameter too.
        /// </summary>
        public List<string> InspectionReferences
        {
            get { return _inspectionReferences; }
            set { Set(() => InspectionReferences, ref _inspectionReferences, value); }
        }

        public bool IsCauseNeedToValidate
        {
            get { return _isCauseNeedToValidate; }
            set { Set(() => IsCauseNeedToValidate, ref _isCauseNeedToValidate, value); }
        }

        /// <summary>
        /// Read-only for bindings. Refresh assigns the field and raises the change notification
        /// itself.
        /// </summary>
        public bool IsTMSAInspectionType
        {
            get { return _isTMSAInspectionType; }
        }

        /// <summary>
        /// Refresh can assign this twice. First it is set from the entity's ViqId when editing,
        /// then it is overwritten from the inspection type id inside the load block.
        /// </summary>
        public bool IsOVMType
        {
            get { return _isOVMType; }
            set { Set(() => IsOVMType, ref _isOVMType, value); }
        }

        public string InspectionReference
        {
            get { return _inspectionReference; }
            // The tab is marked dirty only when the value actually changed. Most other setters
            // call AddConditionalIsDirty even when the value is unchanged.
            set { if (Set(() => InspectionReference, ref _inspectionReference, value)) AddConditionalIsDirty(); }
        }

        public DateTime? DateDue
        {
            get { return _dateDue; }
            set
            {
                Set(() => DateDue, ref _dateDue, value);
                AddConditionalIsDirty();
            }
        }

        public string ReasonForRiskChange
        {
            get { return _reasonForRiskChange; }
            set
            {
                Set(() => ReasonForRiskChange, ref _reasonForRiskChange, value);
                AddConditionalIsDirty();
            }
        }

        /// <summary>
        /// Set from the selected question's ViqId. ValidateSelectedQuestion uses it to decide
        /// whether an OVM finding has a question.
        /// </summary>
        public string SelectedQuestionId
        {
            get { return _selectedQuestionId; }
            set { Set(() => SelectedQuestionId, ref _selectedQuestionId, value); }

        }

        /// <summary>
        /// Because the setter recomputes the reason flag, setting SelectedRisk to null always
        /// clears IsReasonForRiskChangeRequired.
        /// </summary>
        public RiskRatingDetailViewModel SelectedRisk
        {
            get { return _selectedRisk; }
            set
            {
                Set(() => SelectedRisk, ref _selectedRisk, value);
                AddConditionalIsDirty();
                // Recomputed on every risk change, using the same rule as
                // SelectedInspectionRefChanged.
                IsReasonForRiskChangeRequired = IsOVMType && SelectedQuestion != null && SelectedRisk != null && SelectedQuestion.Entity != null &&
                                                !string.IsNullOrWhiteSpace(SelectedRisk.RitId) && !string.IsNullOrWhiteSpace(SelectedQuestion.Entity.PotentialRiskId) &&
                                                SelectedQuestion.Entity.PotentialRiskId != SelectedRisk.RitId;
            }
        }

        /// <summary>
        /// Drives ValidateReasonForRiskChange. It is written by the SelectedRisk setter and by
        /// SelectedInspectionRefChanged.
        /// </summary>
        public bool IsReasonForRiskChangeRequired
        {
            get { return _isReasonForRiskChangeRequired; }
            set { Set(() => IsReasonForRiskChangeRequired, ref _isReasonForRiskChangeRequired, value); }

        }

        /// <summary>
        /// Setting this alone does not recompute IsReasonForRiskChangeRequired.
        /// SelectedInspectionRefChanged does that after it has also set the area and the risk.
        /// </summary>
        public BaseScrollItem<InspectionReferenceQuestionResponseViewModel> SelectedQuestion
        {
            get { return _selectedQuestion; }
            set
            {
                Set(() => SelectedQuestion, ref _selectedQuestion, value);
                AddConditionalIsDirty();
            }
        }

        /// <summary>
        /// Filled either from the stored entity, from a chosen question's NtyId or from a chosen
        /// chapter reference's NtyId. SaveDetailsData writes its NtyId back only when it is not
        /// null.
        /// </summary>
        public InspectionSystemAreaResponse SelectedRiskAssessmentArea
        {
            get { return _selectedRiskAssessmentArea; }
            set
            {
                Set(() => SelectedRiskAssessmentArea, ref _selectedRiskAssessmentArea, value);
                AddConditionalIsDirty();
            }
        }

        /// <summary>
        /// GetInspectionFindingTypeDetail restores this from the entity or sets it to null when the
        /// stored type is not in the fetched list.
        /// </summary>
        public InspectionFindingTypeDetail SelectedFindingType
        {
            get { return _selectedFindingType; }
            set
            {
                Set(() => SelectedFindingType, ref _selectedFindingType, value);
                AddConditionalIsDirty();
            }
        }

        public RiskAssessmentCategoryLite SelectedRiskAssessmentCategory
        {
            get { return _selectedRiskAssessmentCategory; }
            set
            {
                Set(() => SelectedRiskAssessmentCategory, ref _selectedRiskAssessmentCategory, value);
                AddConditionalIsDirty();
            }
        }

        public List<IncidentStatusAnalysis> ActionCodes
        {
            get { return _actionCodes; }
            set { Set(() => ActionCodes, ref _actionCodes, value); }
        }

        /// <summary>
        /// Selection is required by validation only while the causes section is visible, and it is
        /// saved only in that case.
        /// </summary>
        public IncidentStatusAnalysis ActionCode
        {
            get { return _actionCode; }
            set
            {
                Set(() => ActionCode, ref _actionCode, value);
                AddConditionalIsDirty();
            }
        }

        public List<IncidentStatusAnalysis> PscGroupCodes
        {
            get { return _pscGroupCodes; }
            set { Set(() => PscGroupCodes, ref _pscGroupCodes, value); }
        }

        public IncidentStatusAnalysis PscGroupCode
        {
            get { return _pscGroupCode; }
            set
            {
                Set(() => PscGroupCode, ref _pscGroupCode, value);
                AddConditionalIsDirty();
                // This is called without being awaited, so sub codes load after the setter
                // returns.
                PscGroupCodeChanged();
            }
        }

        public List<IncidentStatusAnalysis> PscSubCodes
        {
            get { return _pscSubCodes; }
            set { Set(() => PscSubCodes, ref _pscSubCodes, value); }
        }

        /// <summary>
        /// CallGetPscSubCodes restores this through its field, so reloading the sub codes of an
        /// existing finding does not mark the tab dirty.
        /// </summary>
        public IncidentStatusAnalysis PscSubCode
        {
            get { return _pscSubCode; }
            set
            {
                Set(() => PscSubCode, ref _pscSubCode, value);
                AddConditionalIsDirty();
            }
        }

        /// <summary>
        /// Validation rejects a null or whitespace-only description.
        /// </summary>
        public string FindingsDescription
        {
            get { return _findingsDescription; }
            set { Set(() => FindingsDescription, ref _findingsDescription, value); AddConditionalIsDirty(); }
        }

        /// <summary>
        /// SaveDetailsData copies this to the entity's IcrId when it is not blank. It has no dirty
        /// marking of its own because the chapter reference handler also sets InspectionReference.
        /// </summary>
        public string SelectedInspectionChapterReferenceId
        {
            get { return _selectedInspectionChapterReferenceId; }
            set { Set(() => SelectedInspectionChapterReferenceId, ref _selectedInspectionChapterReferenceId, value); }

        }

        /// <summary>
        /// Set by GetInspectionTypeDetail only when an inspection type id exists, so a blank id
        /// leaves the previous value.
        /// </summary>
        public InspectionTypeDetail InspectionTypeAttributeDetail
        {
            get { return _inspectionTypeAttributeDetail; }
            set { Set(() => InspectionTypeAttributeDetail, ref _inspectionTypeAttributeDetail, value); }
        }

        /// <summary>
        /// Created in Refresh only for OVM inspection types. Its selection callback is
        /// SelectedInspectionRefChanged.
        /// </summary>
        public InspectionQuestionLookupViewModel QuestionLookup
        {
            get { return _questionLookup; }
            set { Set(() => QuestionLookup, ref _questionLookup, value); }
        }        

        /// <summary>
        /// Refresh also recreates the user lookup whenever it runs with this flag already set,
        /// replacing any existing instance.
        /// </summary>
        public bool IsAssignedToVisible
        {
            get { return _isAssignedToVisible; }
            set
            {
                Set(()=>IsAssignedToVisible, ref _isAssignedToVisible, value);

                // The user lookup is created the first time the field becomes visible.
                if (value && UserLookupData == null)
                    UserLookupData = new UserLookupControlViewModel(NavigationContext, null, null, SelectedUserChanged);
            }
        }

        public UserLookupControlViewModel UserLookupData
        {
            get { return _userLookupData; }
            set { Set(()=>UserLookupData, ref _userLookupData, value); }
        }

        /// <summary>
        /// This setter does not mark the tab dirty. ValidateDateDue compares the due date against
        /// this value.
        /// </summary>
        public DateTime? DateIssued
        {
            get { return _dateIssued; }
            set
            {
                Set(() => DateIssued, ref _dateIssued, value);
            }
        }

        /// <summary>
        /// Rebuilt on every Refresh with an empty ComponentDetail. Its selection callback only
        /// refreshes commands.
        /// </summary>
        public ComponentLookupControlViewModel ComponentLookup
        {
            get { return _componentLookup; }
            set { Set(() => ComponentLookup, ref _componentLookup, value); }
        }

        public RankLookupControlViewModel RankLookupControl
        {
            get { return _rankLookupControl; }
            set
            {
                Set(() => RankLookupControl, ref _rankLookupControl, value);
            }
        }

        /// <summary>
        /// Written by SelectedRankChanged. SaveDetailsData stores its id and its description cut to
        /// 25 characters.
        /// </summary>
        public SearchCrewRankResponse SelectedRank
        {
            get { return _selectedRank; }
            set
            {
                Set(() => SelectedRank, ref _selectedRank, value);
            }
        }

        /// <summary>
        /// Loaded by CallGetRiskAssessmentAreas. The question and chapter reference handlers search
        /// it by NtyId to pick the system area.
        /// </summary>
        public List<InspectionSystemAreaResponse> RiskAssessmentAreas
        {
            get { return _riskAssessmentAreas; }
            set { Set(() => RiskAssessmentAreas, ref _riskAssessmentAreas, value); }
        }

        public List<RiskAssessmentCategoryLite> RiskAssessmentCategories
        {
            get { return _riskAssessmentCategories; }
            set { Set(() => RiskAssessmentCategories, ref _riskAssessmentCategories, value); }
        }

        public List<IncidentStatusAnalysis> SubstandardActs
        {
            get { return _substandardActs; }
            set { Set(() => SubstandardActs, ref _substandardActs, value); }
        }

        /// <summary>
        /// A value whose StatusAnalysisId equals the SubstandardActs category key counts as no
        /// selection in Validate.
        /// </summary>
        public IncidentStatusAnalysis SubstandardAct
        {
            get { return _substandardAct; }
            set
            {
                Set(() => SubstandardAct, ref _substandardAct, value);
                AddConditionalIsDirty();
            }
        }

        public List<IncidentStatusAnalysis> SubstandardConditions
        {
            get { return _substandardConditions; }
            set { Set(() => SubstandardConditions, ref _substandardConditions, value); }
        }

        /// <summary>
        /// Validate treats a value whose id equals the SubstandardConditions category key the same
        /// as null.
        /// </summary>
        public IncidentStatusAnalysis SubstandardCondition
        {
            get { return _substandardCondition; }
            set
            {
                Set(() => SubstandardCondition, ref _substandardCondition, value);
                AddConditionalIsDirty();
            }
        }

        public List<IncidentStatusAnalysis> SelectedSubstandardConditions
        {
            get { return _selectedSubstandardConditions; }
            set
            {
                Set(() => SelectedSubstandardConditions, ref _selectedSubstandardConditions, value);
            }
        }
        public List<IncidentStatusAnalysis> HumanFactors
        {
            get { return _humanFactors; }
            set { Set(() => HumanFactors, ref _humanFactors, value); }
        }

        public List<IncidentStatusAnalysis> SelectedHumanFactors
        {
            get { return _selectedhumanFactors; }
            set
            {
                Set(() => SelectedHumanFactors, ref _selectedhumanFactors, value);
            }
        }

        /// <summary>
        /// Validate counts this as a root cause only when its id differs from the HumanFactors
        /// category key.
        /// </summary>
        public IncidentStatusAnalysis HumanFactor
        {
            get { return _humanFactor; }
            set
            {
                Set(() => HumanFactor, ref _humanFactor, value);
                AddConditionalIsDirty();
            }
        }

        public List<IncidentStatusAnalysis> JobFactors
        {
            get { return _jobFactors; }
            set { Set(() => JobFactors, ref _jobFactors, value); }
        }

        public List<IncidentStatusAnalysis> SelectedJobFactors
        {
            get { return _selectedjobFactors; }
            set
            {
                Set(() => SelectedJobFactors, ref _selectedjobFactors, value);
            }
        }

        /// <summary>
        /// Validate counts this as a root cause only when its id differs from the JobFactors
        /// category key.
        /// </summary>
        public IncidentStatusAnalysis JobFactor
        {
            get { return _jobFactor; }
            set
            {
                Set(() => JobFactor, ref _jobFactor, value);
                AddConditionalIsDirty();
            }
        }

        public List<IncidentStatusAnalysis> ControlManagementFailures
        {
            get { return _controlManagementFailures; }
            set { Set(() => ControlManagementFailures, ref _controlManagementFailures, value); }
        }

        /// <summary>
        /// This setter does not call AddConditionalIsDirty, so choosing a control management
        /// failure neither marks the tab dirty nor refreshes commands.
        /// </summary>
        public IncidentStatusAnalysis ControlManagementFailure
        {
            get { return _controlManagementFailure; }
            set
            {
                Set(() => ControlManagementFailure, ref _controlManagementFailure, value);
            }
        }

        /// <summary>
        /// This setter marks the tab dirty and refreshes commands. The singular
        /// ControlManagementFailure setter does neither.
        /// </summary>
        public List<IncidentStatusAnalysis> SelectedControlManagementFailures
        {
            get { return _selectedcontrolManagementFailures; }
            set
            {
                Set(() => SelectedControlManagementFailures, ref _selectedcontrolManagementFailures, value);
                AddConditionalIsDirty();
            }
        }

        public List<InspectionFindingTypeDetail> FindingTypes
        {
            get { return _findingTypes; }
            set { Set(() => FindingTypes, ref _findingTypes, value); }
        }

        public ComponentCategoryTreeResponseViewModel CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }

        public Stack<ComponentCategoryTreeResponseViewModel> ParentComponent
        {
            get { return _parentComponent; }
            set { Set(() => ParentComponent, ref _parentComponent, value); }
        }

        /// <summary>
        /// Loaded once by GetRiskRatingList with actual risk ratings only. Stored and question
        /// risks are matched against it by RitId.
        /// </summary>
        public List<RiskRatingDetailViewModel> ActualRiskList
        {
            get { return _actualRiskList; }
            set { Set(() => ActualRiskList, ref _actualRiskList, value); }
        }

        /// <summary>
        /// Created only when the inspection type requires a chapter reference. Its callback is
        /// OnSelectedInspectionRefChanged.
        /// </summary>
        public InspectionRefNoLookupControlViewModel InspectionRefLookup
        {
            get { return _inspectionRefLookup; }
            set { Set(() => InspectionRefLookup, ref _inspectionRefLookup, value); }
        }

        public BaseScrollItem<InspectionChapterReferenceResponseViewModel> SelectedInspectionChapterReference
        {
            get { return _selectedInspectionChapterReference; }
            set { Set(() => SelectedInspectionChapterReference, ref _selectedInspectionChapterReference, value); }
        }

        /// <summary>
        /// No setter. OnSelectedInspectionRefChanged raises the change after writing the field.
        /// </summary>
        public bool DisableSystemArea
        {
            get
            {
                return _disableSystemArea;
            }
        }

        /// <summary>
        /// Marks the tab dirty only when the reply actually changes.
        /// </summary>
        public string CompanyReply
        {
            get { return _companyReply; }
            set
            {
                if (Set(() => CompanyReply, ref _companyReply, value))
                {
                    AddConditionalIsDirty();
                }
            }
        }

        /// <summary>
        /// For a new finding this comes from GetFindingVesselReference. For an existing one it is
        /// copied from the entity.
        /// </summary>
        public string VesselReference
        {
            get { return _vesselReference; }
            set { Set(() => VesselReference, ref _vesselReference, value); }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        public DateTime? DateCleared
        {
            get { return _dateCleared; }
            set
            {
                Set(() => DateCleared, ref _dateCleared, value);
                AddConditionalIsDirty();
            }
        }

        /// <summary>
        /// Refresh turns this on when the finding has a cleared date and never turns it off.
        /// </summary>
        public bool IsDateCleareVisible
        {
            get { return _isDateClearedVisible; }
            set { Set(() => IsDateCleareVisible, ref _isDateClearedVisible, value); }
        }

        public bool IsRaiseDefect
        {
            get { return _isRaiseDefect; }
            // No property change is raised here. Only dirty state and command state are refreshed.
            set { _isRaiseDefect = value; AddConditionalIsDirty(); }
        }

        /// <summary>
        /// Refresh sets this to the opposite of IsRaiseDefect when loading an existing finding.
        /// </summary>
        public bool CanRaiseDefect
        {
            get { return _canRaiseDefect; }
            set { Set(() => CanRaiseDefect, ref _canRaiseDefect, value); }
        }
        /// <summary>
        /// Rebuilt by InitialiseHierarchyExplorer. SaveDetailsData appends its ComponentList
        /// entries to the entity's mapping.
        /// </summary>
        public HierarchyExplorerControlViewModel HierarchyExplorer
        {
            get { return _hierarchyExplorer; }
            set { Set(() => HierarchyExplorer, ref _hierarchyExplorer, value); }
        }

        /// <summary>
        /// Created once by InitialiseItems. SaveAttachments uploads through it after the finding
        /// has a DefId.
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        public bool CanEditAttachments
        {
            get { return _canEditAttachments; }
            set { Set(() => CanEditAttachments, ref _canEditAttachments, value); }
        }

        /// <summary>
        /// Built by GetInspectionMaintainerAttribute from entries whose LookupCode is the finding
        /// category key.
        /// </summary>
        public List<InspectionFindingCategoryViewModel> CategoryList
        {
            get { return _categoryList; }
            set { Set(() => CategoryList, ref _categoryList, value); }
        }

        /// <summary>
        /// OnSelectedCategoryChanged is called without being awaited, so the sub-category list
        /// loads after the setter returns.
        /// </summary>
        public InspectionFindingCategoryViewModel SelectedCategory
        {
            get { return _selectedCategory; }
            set
            {
                if (Set(() => SelectedCategory, ref _selectedCategory, value))
                    OnSelectedCategoryChanged();
            }
        }

        public int SubCategoryItemsCount
        {
            // The count is recalculated on every read from the items currently selected. It is 0
            // when there is no category or no sub-category list.
            get { return _subCategoryItemsCount = SelectedCategory != null && SelectedCategory.SubCategoryList != null ? SelectedCategory.SubCategoryList.Count(x => x.IsSelected) : 0; }
        }

        public List<InspectionIsmCodeResponse> ISMList
        {
            get { return _iSMList; }
            set { Set(() => ISMList, ref _iSMList, value); }
        }

        /// <summary>
        /// Marks the tab dirty only on a real change. SaveDetailsData stores its IsmId only for OVM
        /// findings.
        /// </summary>
        public InspectionIsmCodeResponse SelectedISM
        {
            get { return _selectedISM; }
            set
            {
                if (Set(() => SelectedISM, ref _selectedISM, value))
                    AddConditionalIsDirty();
            }
        }

        public string SystemAreaName
        {
            get { return _systemAreaName; }
            set { Set(() => SystemAreaName, ref _systemAreaName, value); }
        }

        #endregion

        #region Commands

        private RelayCommand<MultiSelectDropdownItemViewModel<InspectionMaintainerAttributeDetail>> _subCategoryListCommand;

        #region SubCategoryList Command

        /// <summary>
        /// The command is created on first read and cached. Cleanup clears the cache, so a later
        /// read builds a new command.
        /// </summary>
        public RelayCommand<MultiSelectDropdownItemViewModel<InspectionMaintainerAttributeDetail>> SubCategoryListCommand
        {
            get
            {
                return _subCategoryListCommand ?? (_subCategoryListCommand = new RelayCommand<MultiSelectDropdownItemViewModel<InspectionMaintainerAttributeDetail>>(SubCategoryList));
            }
        }

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Refresh is async void, so the constructor returns while the lookups are still loading.
        /// Callers cannot await that first load.
        /// </summary>
        public FindingDetailsTabViewModel(INavigationContext navigationContext, FindingsDialogParameters findingsParameter, string vtyId, System.Action raiseCommandChanges) : base(navigationContext, "DETAILS", true, true)
        {
            // A null callback is not stored. Methods that call _raiseCommandChanges.Invoke()
            // directly then throw.
            if (raiseCommandChanges is not null)
            {
                _raiseCommandChanges = raiseCommandChanges;
            }

            // The parameter is stored exactly as given. A null parameter makes Refresh skip
            // copying dialog settings and registering validations.
            _findingsParameter = findingsParameter is not null ? findingsParameter : null;
            _vtyId = vtyId;
            // Refresh reads _findingsParameter from the field, not from the argument it is given.
            Refresh(_findingsParameter);
        }

        #endregion

        #region Base Method Overrides

        /// <summary>
        /// Callers cannot await this method. Exceptions thrown inside the try block are logged, and
        /// the code after it still runs to finish the load.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            // With no parameter, _entity keeps its previous value and no validation rules are
            // added.
            if (_findingsParameter is not null)
            {
                _entity = _findingsParameter.Finding;
                if (_entity != null)
                {
                    SystemAreaName = _entity.RiskAssessmentAreaName;
                }

                // Several values are written to their fields and announced with
                // RaisePropertyChanged, so no dirty marking or command refresh happens for them.
                _isCausesSectionVisible = _findingsParameter.IsCausesSectionVisible;
                RaisePropertyChanged(() => IsCausesSectionVisible);
                InspectionTypeName = _findingsParameter.InspectionType;
                _inspectionTypeId = _findingsParameter.InspectionTypeId;
                // IsInViewMode later decides whether attachments can be edited and whether the
                // hierarchy explorer's button is enabled.
                IsInViewMode = _findingsParameter.IsInViewMode;
                _inspectionReferences = _findingsParameter.Refs;
                // Validate checks direct and root causes only while this is true.
                _isCauseNeedToValidate = _findingsParameter.IsRootAndDirectCauseMandatory;
                RaisePropertyChanged(() => InspectionTypeName);
                RaisePropertyChanged(() => IsCauseNeedToValidate);

                // A non-empty DefId means an existing finding is being edited. Its own reference
                // is removed from the list of existing references so ValidateInspectionReference
                // does not report it as a duplicate of itself. _inspectionReferences holds the
                // same list instance as _findingsParameter.Refs, so this Remove also changes the
                // parameter's list.
                if (!string.IsNullOrWhiteSpace(_entity.DefId))
                {
                    IsOVMType = !string.IsNullOrWhiteSpace(_entity.ViqId);
                    _inspectionReferences.Remove(_entity.InspectionReferenceNo);
                }

                // Compares the inspection type id with the ISMTMSA key. A blank id gives false.
                _isTMSAInspectionType = !string.IsNullOrWhiteSpace(_inspectionTypeId) && _inspectionTypeId == EnumsHelper.GetKeyValue(InspectionType.ISMTMSA);
                RaisePropertyChanged(() => IsTMSAInspectionType);

                // Rules are added on every Refresh that has a parameter.
                CreateValidations();
            }

            // Dirty state is cleared before _isInitialLoad is set to true. Refresh then fills most
            // fields through their public setters. Because of the flag, those setters call
            // AddConditionalIsDirty without marking the tab dirty.
            ClearAllIsDirty();
            _isInitialLoad = true;

            try
            {
                // This assignment overrides the value set from ViqId above. From here on,
                // IsOVMType depends only on the inspection type id.
                IsOVMType = !string.IsNullOrWhiteSpace(_inspectionTypeId) && _inspectionTypeId == EnumsHelper.GetKeyValue(InspectionTypes.Offhireinspection);

                // Replaces any existing user lookup when the assigned-to field is already visible.
                if (IsAssignedToVisible) UserLookupData = new UserLookupControlViewModel(NavigationContext, null, null, SelectedUserChanged);

                // Search by type is turned off for this lookup, and it starts from an empty
                // ComponentDetail scoped to the entity's vessel.
                ComponentLookup = new ComponentLookupControlViewModel(NavigationContext, _entity.VesselId, new ComponentDetail(), SelectedItemChanged) { EnableSearchByTypeDropdown = false };

                // A fresh rank lookup is made on each Refresh. Its callback writes SelectedRank.
                RankLookupControl = new RankLookupControlViewModel(NavigationContext, SelectedRankChanged);

                if (!_continue)
                {
                    // These lookups run concurrently. Each one restores its stored selection only
                    // when editing an existing finding (DefId set).
                    // CheckNewSysteamAreaComponentTreeApplicable sets
                    // _useTreeWithComponentHierarchy. InitialiseComponents reads that flag, so it
                    // must run after this WhenAll completes.
                    await Task.WhenAll(
                        CallGetRiskAssessmentAreas(),
                        CallGetRiskAssessmentCategories(),
                        CallGetSubstandardActs(),
                        CallGetSubstandardConditions(),
                        CallGetHumanFactors(),
                        CallGetJobFactors(),
                        CallGetControlManagementFailures(),
                        GetInspectionTypeDetail(),
                        GetInspectionFindingTypeDetail(),
                        CheckNewSysteamAreaComponentTreeApplicable(_entity.VesselId),
                        GetInspectionMaintainerAttribute());

                    // Runs after the WhenAll so the tree sees the hierarchy flag that
                    // CheckNewSysteamAreaComponentTreeApplicable has just set.
                    await InitialiseComponents();

                    // PSC group and action codes load only when the causes section is shown. This
                    // matches the validations that require these codes only when
                    // IsCausesSectionVisible is true.
                    if (_isCausesSectionVisible)
                    {
                        await Task.WhenAll(CallGetActionCodes(), CallGetPscGroupCodes());
                    }
                }

                if (IsOVMType)
                {
                    // ActualRiskList must be loaded before the stored actual risk is restored
                    // further down. If it is not, the match on RitId finds nothing and
                    // SelectedRisk stays empty.
                    await GetRiskRatingList();

                    if (QuestionLookup is null)
                    {
                        // The lookup is created once and reused on later refreshes until Cleanup
                        // clears it. It is scoped by _vtyId.
                        QuestionLookup = new InspectionQuestionLookupViewModel(NavigationContext, SelectedInspectionRefChanged, _vtyId);
                    }
                }
                // InspectionTypeAttributeDetail is filled by GetInspectionTypeDetail in the
                // WhenAll above. The chapter reference lookup can therefore only be decided after
                // that completes.
                if (_inspectionTypeAttributeDetail != null && _inspectionTypeAttributeDetail.IsChapterReferenceRequired)
                {
                    // Does nothing if the lookup already exists.
                    InitialiseInspectionRefLookup();
                }

                // Existing finding: the form is filled from the stored entity.
                if (_entity != null && !string.IsNullOrWhiteSpace(_entity.DefId))
                {
                    // These setters run while _isInitialLoad is true, so restoring the stored
                    // values refreshes commands without marking the tab dirty.
                    FindingsDescription = _entity.Description;
                    CompanyReply = _entity.DefCompanyReply;
                    // The rank is rebuilt from the id and description stored on the finding
                    // instead of being fetched.
                    RankLookupControl.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse { RankId = _entity.RankId, RankDescription = _entity.Rank }, NavigationContext);
                    DateDue = _entity.DateDue;
                    DateIssued = _entity.DateIssued;
                    InspectionReference = _entity.InspectionReferenceNo;
                    VesselReference = _entity.VesselReferenceNo;
                    VesselName = _entity.VesselName;
                    DateCleared = _entity.DateCleared;
                    // The cleared-date field is shown only when the stored finding has a cleared
                    // date.
                    if (DateCleared != null) IsDateCleareVisible = true;
                    // IsRaiseDefect and CanRaiseDefect are opposites. A finding that already has a
                    // DwoId shows the defect as raised and cannot raise another one.
                    IsRaiseDefect = !string.IsNullOrEmpty(_entity.DwoId);
                    CanRaiseDefect = string.IsNullOrEmpty(_entity.DwoId);

                    if (IsOVMType && !string.IsNullOrWhiteSpace(_entity.ViqId))
                    {
                        // Rebuilds the selected question from fields stored on the finding, so no
                        // extra lookup call is needed to show it.
                        QuestionLookup.SelectedItem = new BaseScrollItem<InspectionReferenceQuestionResponseViewModel>(
                            new InspectionReferenceQuestionResponseViewModel(new InspectionReferenceQuestionResponse
                            {
                                ViqId = _entity.ViqId,
                                Description = _entity.Chapter,
                                InspectionReferenceNumber = _entity.QuestionIdentity,
                                PotensialRiskDescription = _entity.PotentialRiskDescription,
                                PotentialRisk = _entity.PotentialRisk,
                                PotentialRiskId = _entity.PotentialRiskId,
                                NtyId = _entity.RiskAssessmentAreaId,
                                ViqTmsakpi = _entity.ViqTmsakpi,
                            }, NavigationContext));

                        // Restored only for OVM findings linked to a question, matching the rule
                        // that the reason applies only there.
                        ReasonForRiskChange = _entity.ReasonOfRiskRatingChange;
                    }

                    // The stored risk is selected only if it exists in the current list. If it
                    // does not, SelectedRisk keeps whatever value it had before.
                    if (!string.IsNullOrWhiteSpace(_entity.ActualRiskId) && ActualRiskList is not null && ActualRiskList.Any(x => x.RitId == _entity.ActualRiskId))
                    {
                        // Assigning through the setter also recomputes
                        // IsReasonForRiskChangeRequired against the question restored above.
                        SelectedRisk = ActualRiskList.Where(x => x.RitId == _entity.ActualRiskId).FirstOrDefault();
                    }

                    if (InspectionRefLookup != null && !string.IsNullOrWhiteSpace(_entity.IcrId))
                    {
                        // Rebuilt from stored fields. Assigning it here does not go through
                        // OnSelectedInspectionRefChanged, so DisableSystemArea keeps its value.
                        InspectionRefLookup.SelectedItem = new BaseScrollItem<InspectionChapterReferenceResponseViewModel>
                           (new InspectionChapterReferenceResponseViewModel(new InspectionChapterReferenceResponse
                           {
                               IcrId = _entity.IcrId,
                               InspectionReferenceNumber = _entity.InspectionReferenceNo,
                               Description = _entity.InspectionChapterReferenceIcrDescription,
                               NtyId = _entity.InspectionChapterReferenceNtyId
                           }, NavigationContext));
                    }
                }
                else
                {
                    // New finding: the vessel reference is fetched, and every selection below is
                    // reset.
                    await CallGetVesselReference();

                    if (_entity != null)
                    {
                        // Only these three values are copied for a new finding. The rest of the
                        // form is cleared below.
                        VesselName = _entity.VesselName;
                        DateIssued = _entity.DateIssued;
                        DateDue = _entity.DateDue;
                        // A new finding starts with no cleared date, even if the passed entity
                        // carries one.
                        _entity.DateCleared = null;
                    }

                    // Only non-OVM findings get a generated next reference number. For OVM
                    // findings, SaveDetailsData takes the reference from the selected question.
                    if (!IsOVMType)
                    {
                        // Writes the fetched number straight into the inspection reference without
                        // marking the tab dirty.
                        await GetMaxInspectionReferenceNumber();
                    }
                    else
                    {
                        InspectionReference = null;
                    }

                    // These resets run while _isInitialLoad is true, so they do not mark the tab
                    // dirty.
                    FindingsDescription = null;
                    SelectedRisk = null;
                    SelectedRiskAssessmentArea = null;
                    SelectedRiskAssessmentCategory = null;
                    SelectedFindingType = null;
                    SelectedCategory = null;
                    CompanyReply = null;
                    ActionCode = null;
                    PscSubCode = null;
                    // Setting the group to null starts CallGetPscSubCodes, which also clears the
                    // sub code list and the sub code.
                    PscGroupCode = null;
                    SubstandardAct = null;
                    SubstandardCondition = null;
                    SelectedSubstandardConditions = null;
                    HumanFactor = null;
                    SelectedHumanFactors = null;
                    JobFactor = null;
                    SelectedJobFactors = null;
                    ControlManagementFailure = null;
                    SelectedControlManagementFailures = null;
                }
                // The same reset and explorer build run again after the try block, so they still
                // happen when loading throws.
                _continue = false;

                InitialiseHierarchyExplorer();
            }
            catch (Exception ex)
            {
                // Only logged. The remaining steps below still run, so the tab ends up usable with
                // whatever was loaded.
                VMService.LoggerService.Error($"An error occurred initialising the inspection finding details.", ex.Message, ex);
            }

            _continue = false;

            // Builds the explorer again, replacing the one made inside the try block, so it exists
            // even after a failure.
            InitialiseHierarchyExplorer();
            // Load is over at this point, so later setter calls made by the user mark the tab
            // dirty again.
            _isInitialLoad = false;

            // Command state is re-evaluated once the load is complete, so buttons reflect the
            // loaded values.
            _raiseCommandChanges.Invoke();

            // Attachments are initialised after the load, using the entity's DefId and VesselId as
            // they are at this point.
            InitialiseItems();

            // Attachments can be edited unless the dialog is in view mode.
            CanEditAttachments = !IsInViewMode;
        }

        /// <summary>
        /// Both cause errors can be shown in one call. Each sets the result to false but does not
        /// hide the other alert or the base result.
        /// </summary>
        public override bool Validate()
        {
            // The base check runs the per-property rules registered by CreateValidations. The
            // cause checks below can only turn the result to false.
            var baseValid = base.Validate();

            // A direct cause counts as missing when it is null or when its StatusAnalysisId equals
            // its own category key. For example, a SubstandardAct whose id is the
            // FindingCause.SubstandardActs key is treated the same as no selection.
            if (_isCauseNeedToValidate && ((SubstandardAct is null || SubstandardAct.StatusAnalysisId == EnumsHelper.GetKeyValue(FindingCause.SubstandardActs)) &&
                (SubstandardCondition is null || SubstandardCondition.StatusAnalysisId == EnumsHelper.GetKeyValue(FindingCause.SubstandardConditions))))
            {
                baseValid = false;
                VMService.DialogService.AlertOnUI(MessageType.Error, "Please select at least one direct cause.");
            }

            // The same rule applies to root causes. At least one of the human factor, job factor
            // or control management failure must hold a value other than its category key.
            if (_isCauseNeedToValidate && ((HumanFactor is null || HumanFactor.StatusAnalysisId == EnumsHelper.GetKeyValue(FindingCause.HumanFactors)) &&
                (JobFactor is null || JobFactor.StatusAnalysisId == EnumsHelper.GetKeyValue(FindingCause.JobFactors)) &&
                (ControlManagementFailure is null || ControlManagementFailure.StatusAnalysisId == EnumsHelper.GetKeyValue(FindingCause.ControlManagementFailure))))
            {
                baseValid = false;
                VMService.DialogService.AlertOnUI(MessageType.Error, "Please select at least one root cause.");
            }

            return baseValid;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Writes the form onto _entity and saves it. Errors thrown while building the entity show
        /// a "Finding Save Failed" alert, while errors from the service call are only logged by the
        /// inner catch.
        /// </summary>
        public async Task SaveDetailsData()
        {
            try
            {
                AddIsBusy();

                // When no entity was passed in, saving builds a fresh one.
                if (_entity is null)
                    _entity = new InspectionFindingLite();

                // The inspection reference is written first. For OVM findings with a question it
                // is replaced a few lines below.
                _entity.VesselReferenceNo = VesselReference;
                _entity.InspectionReferenceNo = InspectionReference;

                // Question-derived fields are written only for OVM findings. In that case the
                // question's reference number replaces the InspectionReference assigned just
                // above.
                if (SelectedQuestion is not null && IsOVMType)
                {
                    _entity.ViqId = SelectedQuestion.Entity.ViqId;
                    _entity.PotentialRiskId = SelectedQuestion.Entity.PotentialRiskId;
                    _entity.InspectionReferenceNo = SelectedQuestion.Entity.InspectionReferenceNumber;
                    _entity.ViqTmsakpi = SelectedQuestion.Entity.ViqTmsakpi;
                    // The ISM code is saved only with a selected question on an OVM finding. A
                    // missing ISM selection writes null.
                    _entity.DefIsmcode = SelectedISM != null ? SelectedISM.IsmId : null;
                }

                // Both dates are always overwritten, so clearing a date in the form clears it on
                // the entity.
                _entity.DateDue = DateDue;
                _entity.DateIssued = DateIssued;

                // Unlike the dates, a null risk, area, category or finding type leaves the
                // entity's earlier value in place.
                if (SelectedRisk is not null && IsOVMType)
                    _entity.ActualRiskId = SelectedRisk.RitId;
                if (SelectedRiskAssessmentArea is not null)
                    _entity.RiskAssessmentAreaId = SelectedRiskAssessmentArea.NtyId;
                if (SelectedRiskAssessmentCategory != null)
                    _entity.RiskAssessmentCategoryId = SelectedRiskAssessmentCategory.RmcId;
                if (SelectedFindingType != null)
                {
                    _entity.InspectionfindingTypeId = SelectedFindingType.DtpId;
                }
                // The category id is always overwritten, and no selected category writes null.
                _entity.IalIdCategory = SelectedCategory != null ? SelectedCategory.IalId : null;
                // Only the first selected sub-category is stored. SubCategoryList keeps at most
                // one selected anyway.
                _entity.DefPif = SelectedCategory != null && SelectedCategory.SubCategoryList != null && SelectedCategory.SubCategoryList.Any(x => x.IsSelected) ? SelectedCategory.SubCategoryList.FirstOrDefault(x => x.IsSelected).Entity.IalId : null;
                // Non-OVM findings always save a null reason.
                _entity.ReasonOfRiskRatingChange = IsOVMType ? ReasonForRiskChange : null;

                // PSC codes are written only while the causes section is shown. A null selection
                // keeps the stored code.
                if (_isCausesSectionVisible)
                {
                    if (PscGroupCode is not null)
                        _entity.PscGroupCodeId = PscGroupCode.StatusAnalysisId;
                    if (PscSubCode is not null)
                        _entity.PscSubCodeId = PscSubCode.StatusAnalysisId;
                    if (ActionCode is not null)
                        _entity.PscActionCodeId = ActionCode.StatusAnalysisId;
                }

                // The rank text is cut to 25 characters. For example, a 30-character description
                // is stored as its first 25. An empty or missing rank is stored as null.
                _entity.Rank = !(SelectedRank is null || string.IsNullOrWhiteSpace(SelectedRank.RankDescription)) ? SelectedRank.RankDescription.Length > 25 ? SelectedRank.RankDescription.Substring(0, 25) : SelectedRank.RankDescription : null;
                // The rank id is cleared when no rank is selected, matching the null rank text
                // above.
                _entity.RankId = SelectedRank is not null ? SelectedRank.RankId : null;
                // Description and company reply are copied as they are, including null.
                _entity.Description = FindingsDescription;
                _entity.DefCompanyReply = CompanyReply;
                // IcrId is only overwritten when a chapter reference is chosen. Otherwise the
                // stored value is kept.
                if (!string.IsNullOrWhiteSpace(SelectedInspectionChapterReferenceId))
                {                    
                    _entity.IcrId = SelectedInspectionChapterReferenceId;
                }
                // Without an explorer, the entity's mapping list is left unchanged.
                if (HierarchyExplorer is not null)
                {
                    if (_entity.HierarchyExplorerMapping == null)
                    {
                        _entity.HierarchyExplorerMapping = new List<HierarchyExplorerMappingDetail>();
                    }
                    // Components are appended to any mapping the entity already holds. Existing
                    // entries are not removed.
                    if (HierarchyExplorer.ComponentList is not null && HierarchyExplorer.ComponentList.Any())
                    {
                        foreach (var component in HierarchyExplorer.ComponentList)
                        {
                            _entity.HierarchyExplorerMapping.Add(component.Entity);
                        }
                    }
                }

                // The five cause ids are always overwritten, so a cleared selection saves null for
                // that cause.
                _entity.SubstandardActs = SubstandardAct != null ? SubstandardAct.StatusAnalysisId : null;
                _entity.SubstandardConditions = SubstandardCondition != null ? SubstandardCondition.StatusAnalysisId : null;
                _entity.HumanFactors = HumanFactor != null ? HumanFactor.StatusAnalysisId : null;
                _entity.Jobfactors = JobFactor != null ? JobFactor.StatusAnalysisId : null;
                _entity.ControlManagementFailure = ControlManagementFailure != null ? ControlManagementFailure.StatusAnalysisId : null;

                // Failures here, including the "Save Finding operation failed." exception, are
                // logged by this inner catch, and the logger shows them as an error alert.
                try
                {
                    await CallInspectionFindingSave();
                }
                catch (Exception ex)
                {
                    VMService.LoggerService.Error($"An error occurred calling SaveInspectionFinding", ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                VMService.LoggerService.Error($"An error occurred saving inspection finding details.", ex.Message, ex);
                VMService.DialogService.AlertOnUI(MessageType.Error, $"Finding Save Failed");
            }
        }

        #endregion

        #region Service Calls

        /// <summary>
        /// Sends _entity to the service, then uploads attachments and broadcasts the new id. Last,
        /// it either opens the defect flow or shows a plain success alert. The default token never
        /// cancels, so the OperationCanceledException catch only covers cancellations raised inside
        /// the called code.
        /// </summary>
        private async Task CallInspectionFindingSave()
        {
            CancellationToken token = default;

            try
            {
                if (_entity != null)
                {
                    // The entity's inspection type is taken from this tab, overwriting what the
                    // entity carried.
                    _entity.InspectionTypeId = _inspectionTypeId;
                }

                // The service result carries RecordsAffected and the saved finding in Result. Its
                // DefId is used below.
                var result = await VMService.DataService.VesselServiceCoreAPI.SaveInspectionFinding(_entity, token);

                // Zero affected records is treated as a failed save.
                if (result is null || result.RecordsAffected == 0)
                    throw new Exception("Save Finding operation failed.");

                // Attachments can only be uploaded once the saved finding's DefId is known. After
                // that, the id is broadcast under the "InspectionFindingId" token.
                if (result is not null && !string.IsNullOrWhiteSpace(result.Result.DefId))
                {
                    await SaveAttachments(result.Result.DefId);
                    // Any listener registered for the "InspectionFindingId" token receives the
                    // saved DefId after the attachments are uploaded.
                    Messenger.Default.Send(result.Result.DefId, "InspectionFindingId");
                }

                // The system area and component tree opens only when a defect is requested and the
                // entity has no DwoId yet. ChangeSystemArea and ComponentSelectionMandatory are both
                // passed as false.
                if (IsRaiseDefect && string.IsNullOrEmpty(_entity.DwoId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, $"Finding Saved Successfully. Please continue with Technical Defect creation.");
                    // The tab's ID is passed as ParentId, and Inspections is passed as the
                    // originating module for the tree view.
                    var parameter = new Dictionary<string, object> { { "VesselId", _entity.VesselId }, { "VesselName", _entity.VesselName }, { "ChangeSystemArea", false }, { "ComponentSelectionMandatory", false }, { "ParentId", ID }, { "SystemAreaOriginModule", EnumsHelper.GetKeyValue(VesselModules.Inspections) } };
                    VMService.ModuleNavigationService.Common.NavigateSystemAreaComponentTreeView(NavigationContext, parameter);
                }
                else
                {
                    // This alert also covers the case where a defect was already raised, because
                    // the entity then has a DwoId.
                    VMService.DialogService.AlertOnUI(MessageType.Information, $"Finding Saved Successfully");
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Uploads are skipped when there is no vessel id. Cancellation is swallowed, and the busy
        /// count is always released.
        /// </summary>
        private async Task SaveAttachments(string sourceId)
        {
            if (_entity is not null && !string.IsNullOrWhiteSpace(_entity.VesselId))
            {
                AddIsBusy();
                try
                {
                    // The upload uses the DefId passed in, not the SourceId the collection was
                    // created with. This matters for a new finding, whose collection was built
                    // before it had an id.
                    await Items.UploadAttachments(_entity.VesselId, sourceId, DocumentCategory.Finding);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// The attachment collection is created once and wired to _raiseCommandChanges so command
        /// state follows attachment edits. Later calls only refresh it. Its source id is the
        /// finding's DefId at creation time.
        /// </summary>
        private void InitialiseItems()
        {
            if (Items is null)
            {
                // For a new finding, SourceId is blank here because DefId is only known after
                // saving.
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    SourceId = _entity.DefId,
                    IsFinalSave = false,
                    VesselId = _entity.VesselId,
                    DocumentSubModule = SubModule.Inspections,
                    Category = DocumentCategory.Finding,
                    EtxId = "GLAS00000192"
                });

                // These handlers are removed again in Cleanup.
                Items.OnPropertyValuesChanged += _raiseCommandChanges;
                Items.OnDocumentCollectionChanged += _raiseCommandChanges;
            }
            // Refresh runs on every call, including the first, so the collection reloads for the
            // current source.
            Items.Refresh();
        }

        private void InitialiseHierarchyExplorer()
        {
            // The explorer is rebuilt on each call, so it always reflects the current entity and
            // view mode.
            HierarchyExplorerParameter paramList =
                new HierarchyExplorerParameter(_entity.VesselId, _entity.VesselName, ID, HierarchySelection.ComponentSelection)
                {
                    SourceId = _entity.DefId,
                    SourceReferenceId = EnumsHelper.GetKeyValue(HierarchyExplorerMappingSource.ComponentAssignment),
                    PopupOriginModule = EnumsHelper.GetKeyValue(VesselModules.Inspections)
                };
            // Component changes in the explorer call the same command callback, and its button is
            // disabled in view mode.
            HierarchyExplorer = new HierarchyExplorerControlViewModel(NavigationContext, paramList) { OnComponentChanged = _raiseCommandChanges, IsButtonEnabled = !IsInViewMode };
        }

        /// <summary>
        /// Fetches the next reference number for the inspection. Nothing is fetched when the entity
        /// has no InspectionId.
        /// </summary>
        private async Task GetMaxInspectionReferenceNumber()
        {
            AddIsBusy();

            CancellationToken cancelToken = default;
            try
            {
                // An entity without an InspectionId skips the call, and the field below then
                // receives the previously held number.
                if (_entity != null && !string.IsNullOrWhiteSpace(_entity.InspectionId))
                {
                    _nextInspectionReferenceNumber = await VMService.DataService.VesselServiceCoreAPI.GetNextInspectionFindingRefNumber(_entity.InspectionId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The field is set directly, so the tab is not marked dirty. If the call was skipped
            // or cancelled, the previous value of _nextInspectionReferenceNumber is used, which is
            // null the first time.
            _inspectionReference = _nextInspectionReferenceNumber;

            // Bindings are told about the new reference even though the setter was bypassed.
            RaisePropertyChanged(() => InspectionReference);
        }

        private async Task CallGetVesselReference()
        {
            // Without a vessel id, VesselReference is left unchanged.
            if (_entity is null || string.IsNullOrWhiteSpace(_entity.VesselId)) return;

            AddIsBusy();

            CancellationToken token = default;
            try
            {
                var request = new GetFindingVesselReferenceRequest
                {
                    InspectionId = this._entity.InspectionId,
                    VesselId = this._entity.VesselId,
                };

                // The reference depends on both the inspection and the vessel. Assigning through
                // the property raises the change notification.
                VesselReference = await VMService.DataService.VesselServiceCoreAPI.GetFindingVesselReference(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Selecting a chapter reference sets the inspection reference and the system area from the
        /// reference's NtyId. It also locks the system area. Clearing the selection empties all of
        /// these and unlocks the area.
        /// </summary>
        private void OnSelectedInspectionRefChanged(BaseScrollItem<InspectionChapterReferenceResponseViewModel> selectedChapterReference)
        {
            if (selectedChapterReference != null)
            {
                // Going through the setter marks the tab dirty when the reference actually
                // changes.
                InspectionReference = selectedChapterReference.Entity.InspectionReferenceNumber;
                SelectedInspectionChapterReferenceId = selectedChapterReference.Entity.IcrId;
                SelectedInspectionChapterReference = selectedChapterReference;
                // If no area matches the reference's NtyId, or no areas are loaded, the system
                // area becomes null.
                SelectedRiskAssessmentArea = RiskAssessmentAreas is not null && RiskAssessmentAreas.Any() ?
                                             RiskAssessmentAreas.FirstOrDefault(x => x.NtyId == selectedChapterReference.Entity.NtyId) : null;
                // The field is set directly. The change notification is raised once below for both
                // branches.
                _disableSystemArea = true;
            }
            else
            {
                SelectedInspectionChapterReferenceId = null;
                SelectedInspectionChapterReference = null;
                SelectedRiskAssessmentArea = null;
                InspectionReference = null;
                _disableSystemArea = false;
            }
            RaisePropertyChanged(() => DisableSystemArea);
        }

        /// <summary>
        /// The request is bound to the inspection type id current when the lookup is first made.
        /// Cleanup nulls the lookup, so the next Refresh builds a new one.
        /// </summary>
        private void InitialiseInspectionRefLookup()
        {
            if (_inspectionRefLookup == null)
            {
                InspectionRefLookup = new InspectionRefNoLookupControlViewModel(NavigationContext, OnSelectedInspectionRefChanged, new InspectionChapterReferenceRequest
                {
                    InspectionTypeId = _inspectionTypeId
                }, false);
            }
        }

        /// <summary>
        /// Selecting a question fills the system area from its NtyId and preselects the actual risk
        /// that matches its PotentialRiskId. The ISM codes for the question are then reloaded.
        /// </summary>
        private void SelectedInspectionRefChanged(BaseScrollItem<InspectionReferenceQuestionResponseViewModel> selectedRefNumber)
        {
            if (selectedRefNumber is not null)
            {
                // The question id is set first because ValidateSelectedQuestion uses it as the
                // proof that a question was chosen.
                SelectedQuestionId = selectedRefNumber.Entity.ViqId;
                SelectedQuestion = selectedRefNumber;
                SelectedRiskAssessmentArea = RiskAssessmentAreas is not null && RiskAssessmentAreas.Any()
                                     ? RiskAssessmentAreas.FirstOrDefault(x => x.NtyId == selectedRefNumber.Entity.NtyId) : null;
                // When no rating matches the question's PotentialRiskId, the actual risk becomes
                // null and the reason flag turns false.
                SelectedRisk = ActualRiskList is not null && ActualRiskList.Any()
                               ? ActualRiskList.FirstOrDefault(x => x.RitId == selectedRefNumber.Entity.PotentialRiskId) : null;
            }
            else
            {
                SelectedQuestionId = null;
                SelectedQuestion = null;
                SelectedRiskAssessmentArea = null;
                SelectedRisk = null;
            }

            // Reason for change is required only for OVM findings where the chosen risk differs
            // from the question's potential risk. For example, potential R1 with actual R1 gives
            // false, and potential R1 with actual R2 gives true. Either id being blank gives
            // false.
            IsReasonForRiskChangeRequired = IsOVMType && SelectedQuestion is not null && SelectedRisk is not null && SelectedQuestion.Entity is not null &&
                                            !string.IsNullOrWhiteSpace(SelectedRisk.RitId) && !string.IsNullOrWhiteSpace(SelectedQuestion.Entity.PotentialRiskId) &&
                                            SelectedQuestion.Entity.PotentialRiskId != SelectedRisk.RitId;


            // Started without being awaited. The ISM list and selection arrive after this handler
            // has returned.
            GetInspectionIsmCodeByViqId();  
        }

        private async Task GetRiskRatingList()
        {
            // The risk list is fetched only while it is empty, so later refreshes reuse it.
            if (ActualRiskList == null || !ActualRiskList.Any())
            {
                AddIsBusy();

                List<RiskRatingDetail> response = null;

                // Only actual risk ratings are requested. Potential risk comes from the question
                // itself.
                var request = new List<RiskRatingType>() { RiskRatingType.Actual };
                try
                {
                    var req = new GetRiskRatingDetailRequest { RatingType = request };
                    // Unlike the other lookups, this call uses the current cancellation token, so
                    // it can end early and leave the list unchanged.
                    response = await VMService.DataService.VesselServiceCoreAPI.GetRiskRatingDetail(req, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // An empty or missing response leaves the list empty, so the next Refresh will try
                // again.
                if (response is not null && response.Any())
                {
                    ActualRiskList = new List<RiskRatingDetailViewModel>(response.Select(x => new RiskRatingDetailViewModel(x, NavigationContext, false)));
                }
            }
        }

        /// <summary>
        /// The stored group code is restored only for an existing finding. Its setter then loads
        /// the matching sub codes.
        /// </summary>
        private async Task CallGetPscGroupCodes()
        {
            AddIsBusy();

            CancellationToken token = default;
            try
            {
                PscGroupCodes = await VMService.DataService.VesselServiceCoreAPI.GetPscGroupCodes(token);
                // A stored group id with no match gives a null group, which in turn clears the sub
                // codes.
                if (_pscGroupCodes != null && _entity != null && !string.IsNullOrWhiteSpace(_entity.DefId)) PscGroupCode = PscGroupCodes.Where(x => x.StatusAnalysisId == _entity.PscGroupCodeId).FirstOrDefault();

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task CallGetActionCodes()
        {
            AddIsBusy();

            CancellationToken token = default;
            try
            {
                // Loaded only when the causes section is visible, because Refresh runs this call
                // only in that case.
                ActionCodes = await VMService.DataService.VesselServiceCoreAPI.GetActionCodes(token);
                // A stored action code that is not in the list leaves no selection, and validation
                // then reports it as blank.
                if (_actionCodes != null && _entity != null && !string.IsNullOrWhiteSpace(_entity.DefId)) ActionCode = ActionCodes.Where(x => x.StatusAnalysisId == _entity.PscActionCodeId).FirstOrDefault();


            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The tree uses the hierarchy flag set by CheckNewSysteamAreaComponentTreeApplicable. The
        /// caller must therefore await that method first. CategoryComponent is assigned even if
        /// loading was cancelled.
        /// </summary>
        private async Task InitialiseComponents()
        {
            AddIsBusy();

            // The parent stack starts empty on every load.
            ParentComponent = new Stack<ComponentCategoryTreeResponseViewModel>();

            var categoryComponent = new ComponentCategoryTreeResponseViewModel(NavigationContext);

            // The current cancellation token is used so the tree load can stop together with the
            // tab.
            CancellationToken token = GetCurrentCancellationToken();
            try
            {
                await categoryComponent.RefreshInspectionComponentSystemAreaTree(_entity.VesselId, token, false, _useTreeWithComponentHierarchy);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            CategoryComponent = categoryComponent;
        }

        /// <summary>
        /// The component hierarchy is used only when the vessel has the attribute with a set
        /// ValueBit. A missing vessel id, a missing attribute or a null bit all give false.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();

            try
            {
                // A blank vessel id skips the call, and the checks below then set the flag to
                // false.
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest
                    {
                        VesselId = vesselId,
                        AttributeType = new List<VesselSpecificAttributeType>() { VesselSpecificAttributeType.TechnicalNewSystemAreaAndComponentTreeStructure }
                    }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The attribute is found by comparing each entry's lookup code with the key of the
            // tree structure attribute type that was requested.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.TechnicalNewSystemAreaAndComponentTreeStructure)))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.TechnicalNewSystemAreaAndComponentTreeStructure));
                if (specificAttribute != null && specificAttribute.ValueBit.HasValue)
                {
                    // For example, a ValueBit of true switches InitialiseComponents to the tree
                    // with component hierarchy, and false keeps the plain tree.
                    _useTreeWithComponentHierarchy = specificAttribute.ValueBit.Value;
                }
                else
                {
                    _useTreeWithComponentHierarchy = false;
                }
            }
            else
            {
                _useTreeWithComponentHierarchy = false;
            }
        }

        private async Task GetInspectionFindingTypeDetail()
        {
            AddIsBusy();

            CancellationToken token = default;
            try
            {
                // The types are the same for every vessel and inspection, so no request parameters
                // are passed.
                FindingTypes = await VMService.DataService.VesselServiceCoreAPI.GetInspectionFindingTypeDetail(token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A stored finding type that is not in the fetched list results in no selection.
            if (_entity != null && !string.IsNullOrWhiteSpace(_entity.InspectionfindingTypeId) && FindingTypes != null && FindingTypes.Any(x => x.DtpId == _entity.InspectionfindingTypeId))
            {
                // Assigned through the setter during the initial load, so it refreshes commands
                // without marking the tab dirty.
                SelectedFindingType = FindingTypes.FirstOrDefault(x => x.DtpId == _entity.InspectionfindingTypeId);
            }
            else
            {
                SelectedFindingType = null;
            }
        }

        private async Task GetInspectionTypeDetail()
        {
            AddIsBusy();

            CancellationToken token = default;
            try
            {
                if (!string.IsNullOrWhiteSpace(_inspectionTypeId))
                {
                    // The attributes fetched here decide the chapter reference lookup and the
                    // reference validation in Refresh.
                    InspectionTypeAttributeDetail = await VMService.DataService.VesselServiceCoreAPI.GetInspectionTypeAttributes(_inspectionTypeId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task CallGetControlManagementFailures()
        {
            AddIsBusy();

            CancellationToken token = default;
            try
            {

                // The stored failure is restored only when editing, and it is matched by
                // StatusAnalysisId.
                ControlManagementFailures = await VMService.DataService.VesselServiceCoreAPI.GetControlManagementFailures(token);
                if (_controlManagementFailures != null && _entity != null && !string.IsNullOrWhiteSpace(_entity.DefId)) ControlManagementFailure = ControlManagementFailures.Where(x => x.StatusAnalysisId == _entity.ControlManagementFailure).FirstOrDefault();

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task CallGetJobFactors()
        {
            AddIsBusy();

            CancellationToken token = default;
            try
            {
                JobFactors = await VMService.DataService.VesselServiceCoreAPI.GetJobFactors(token);
                // A stored job factor that is missing from the list restores as null, which
                // Validate counts as no root cause.
                if (_jobFactors != null && _entity != null && !string.IsNullOrWhiteSpace(_entity.DefId)) JobFactor = JobFactors.Where(x => x.StatusAnalysisId == _entity.Jobfactors).FirstOrDefault();

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task CallGetHumanFactors()
        {
            AddIsBusy();

            CancellationToken token = default;
            try
            {
                // The human factors list is loaded for every finding, but restoring the selection
                // needs a DefId.
                HumanFactors = await VMService.DataService.VesselServiceCoreAPI.GetHumanFactors(token);
                if (_humanFactors != null && _entity != null && !string.IsNullOrWhiteSpace(_entity.DefId)) HumanFactor = HumanFactors.Where(x => x.StatusAnalysisId == _entity.HumanFactors).FirstOrDefault();


            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task CallGetSubstandardConditions()
        {
            AddIsBusy();

            CancellationToken token = default;
            try
            {
                // Conditions are restored by matching the entity's stored condition id.
                SubstandardConditions = await VMService.DataService.VesselServiceCoreAPI.GetSubstandardConditions(token);
                if (_substandardConditions != null && _entity != null && !string.IsNullOrWhiteSpace(_entity.DefId)) SubstandardCondition = SubstandardConditions.Where(x => x.StatusAnalysisId == _entity.SubstandardConditions).FirstOrDefault();

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task CallGetSubstandardActs()
        {
            AddIsBusy();

            CancellationToken token = default;
            try
            {
                // Acts are restored by matching the entity's stored act id.
                SubstandardActs = await VMService.DataService.VesselServiceCoreAPI.GetSubstandardActs(token);
                if (_substandardActs != null && _entity != null && !string.IsNullOrWhiteSpace(_entity.DefId)) SubstandardAct = SubstandardActs.Where(x => x.StatusAnalysisId == _entity.SubstandardActs).FirstOrDefault();

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task CallGetRiskAssessmentCategories()
        {
            AddIsBusy();

            CancellationToken token = default;
            try
            {
                // Categories are requested per vessel, and the stored one is matched by RmcId.
                RiskAssessmentCategories = await VMService.DataService.VesselServiceCoreAPI.GetRiskAssessmentCategories(_entity.VesselId, token);
                if (_riskAssessmentCategories != null && _entity != null && !string.IsNullOrWhiteSpace(_entity.DefId)) SelectedRiskAssessmentCategory = RiskAssessmentCategories.Where(x => x.RmcId == _entity.RiskAssessmentCategoryId).FirstOrDefault();

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task CallGetRiskAssessmentAreas()
        {
            AddIsBusy();

            CancellationToken token = default;
            try
            {
                // Areas depend on both the inspection type and the vessel.
                var request = new InspectionSystemAreaRequest { InspectionTypeId = _inspectionTypeId, VesselId = _entity.VesselId };
                RiskAssessmentAreas = await VMService.DataService.VesselServiceCoreAPI.GetInspectionSystemAreas(request, token);

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // The restore runs after the finally block. After a cancellation, it works on whatever
            // area list was already held.
            if (RiskAssessmentAreas != null && _entity != null && !string.IsNullOrWhiteSpace(_entity.DefId))
            {
                SelectedRiskAssessmentArea = RiskAssessmentAreas.FirstOrDefault(x => x.NtyId == _entity.RiskAssessmentAreaId);
            }
        }

        /// <summary>
        /// A null selection leaves the previously chosen rank in place.
        /// </summary>
        private void SelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedRank)
        {
            if (selectedRank is not null && selectedRank.Entity is not null)
            {
                // The rank is stored here and is not written to the rank lookup.
                SelectedRank = selectedRank.Entity;

                AddConditionalIsDirty();                
            }
        }

        /// <summary>
        /// Selecting a component only refreshes commands. The choice is not stored on this tab.
        /// </summary>
        private void SelectedItemChanged(BaseScrollItem<ComponentDetail> selectedItem)
        {
            _raiseCommandChanges.Invoke();
        }

        /// <summary>
        /// Only the dirty state changes. The selected user is not stored on this tab.
        /// </summary>
        private void SelectedUserChanged(BaseScrollItem<UserSearchResponse> obj)
        {
            AddConditionalIsDirty();
        }

        #endregion        
        #region Private Methods

        /// <summary>
        /// Marks the tab dirty only after the initial load has finished and only if the navigation
        /// context is not already dirty. It always invokes _raiseCommandChanges, so command
        /// availability is re-evaluated on every edit. The constructor stores that delegate only
        /// when it is non-null. If it is null, the Invoke here throws NullReferenceException.
        /// </summary>
        private void AddConditionalIsDirty()
        {
            // For example, during Refresh _isInitialLoad is true, so this only refreshes commands.
            // After Refresh, the first edit marks the tab dirty and later edits skip AddIsDirty
            // because the context is already dirty.
            if (!_isInitialLoad && NavigationContext is not null && !NavigationContext.IsDirty)
            {
                AddIsDirty();
            }
            _raiseCommandChanges.Invoke();
        }

        /// <summary>
        /// Clears dirty state at three levels: the question lookup's items when the lookup exists,
        /// the navigation context, and this tab.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (QuestionLookup is not null)
            {
                QuestionLookup.CleanupItems();
            }
            if (NavigationContext is not null)
            {
                NavigationContext.ClearIsDirty();
            }
            ClearIsDirty();
        }

        /// <summary>
        /// Every rule returns no error while _continue is true.
        /// </summary>
        private void CreateValidations()
        {
            // Each rule is tied to a property. It returns an error message, or null when the value
            // is acceptable.
            AddPropertyValidation(() => InspectionReference, () => ValidateInspectionReference());
            AddPropertyValidation(() => DateDue, () => ValidateDateDue());
            AddPropertyValidation(() => ReasonForRiskChange, () => ValidateReasonForRiskChange());
            AddPropertyValidation(() => SelectedQuestionId, () => ValidateSelectedQuestion());
            AddPropertyValidation(() => SelectedRisk, () => ValidateSelectedRisk());
            // System area, finding type, risk category and description are required for every
            // inspection type.
            AddPropertyValidation(() => SelectedRiskAssessmentArea, () => !_continue && SelectedRiskAssessmentArea is null ? "System area cannot be blank." : null);
            AddPropertyValidation(() => SelectedFindingType, () => !_continue && SelectedFindingType is null ? "Type of item cannot be blank." : null);
            // Category is required only for OVM findings.
            AddPropertyValidation(() => SelectedCategory, () => !_continue && IsOVMType && SelectedCategory is null ? "Category cannot be blank." : null);
            AddPropertyValidation(() => SelectedRiskAssessmentCategory, () => !_continue && SelectedRiskAssessmentCategory is null ? "Correction action assign to cannot be blank." : null);
            // The three PSC codes are required only while the causes section is visible.
            AddPropertyValidation(() => ActionCode, () => !_continue && IsCausesSectionVisible && ActionCode is null ? "Action code cannot be blank." : null);
            AddPropertyValidation(() => PscGroupCode, () => !_continue && IsCausesSectionVisible && PscGroupCode is null ? "PSC group code cannot be blank." : null);
            AddPropertyValidation(() => PscSubCode, () => !_continue && IsCausesSectionVisible && PscSubCode is null ? "PSC sub code cannot be blank." : null);
            AddPropertyValidation(() => FindingsDescription, () => !_continue && string.IsNullOrWhiteSpace(FindingsDescription) ? "Description cannot be blank." : null);
            // When no chapter reference is required, this returns string.Empty rather than null.
            AddPropertyValidation(() => SelectedInspectionChapterReferenceId, () =>
            {
                if (_inspectionTypeAttributeDetail != null && _inspectionTypeAttributeDetail.IsChapterReferenceRequired)
                {
                    return ValidateSelectedInspectionChapterReference();
                }
                else return string.Empty;
            });
        }

        private string ValidateInspectionReference()
        {
            // The reference is required, and must be unique among the inspection's other findings,
            // only for non-OVM types that do not use chapter references. OVM types and
            // chapter-reference types validate through SelectedQuestionId and
            // SelectedInspectionChapterReferenceId instead.
            if (!_continue && !IsOVMType && _inspectionTypeAttributeDetail != null && !_inspectionTypeAttributeDetail.IsChapterReferenceRequired && string.IsNullOrWhiteSpace(InspectionReference))
            {
                return "Inspection reference number cannot be blank.";
            }
            else if (!_continue && !IsOVMType && _inspectionTypeAttributeDetail != null && !_inspectionTypeAttributeDetail.IsChapterReferenceRequired && !string.IsNullOrWhiteSpace(InspectionReference) && _inspectionReferences != null && _inspectionReferences.Contains(InspectionReference))
            {
                return "A finding with this reference already exists for this inspection.";
            }
            else
            {
                return null;
            }
        }

        private string ValidateDateDue()
        {
            if (!_continue)
            {
                // A missing due date is the first error reported, ahead of the ordering and range
                // checks.
                if (DateDue is null)
                    return "Due date cannot be blank.";

                // When DateIssued is null, this comparison is false, so no ordering error is
                // reported.
                if (DateDue < DateIssued)
                    return "The due date cannot be before the issue date of the Finding.";

                // Due dates outside 1 January 1753 to 31 December 9999 are rejected.
                if (DateDue < new DateTime(1753, 1, 1) || DateDue > new DateTime(9999, 12, 31))
                    return "The due date must be a valid date value.";
            }

            return null;
        }

        private string ValidateReasonForRiskChange()
        {
            // Follows IsReasonForRiskChangeRequired, so a risk that matches the question's
            // potential risk needs no reason.
            return !_continue && IsReasonForRiskChangeRequired && string.IsNullOrWhiteSpace(ReasonForRiskChange) ? "Reason for change of risk rating cannot be blank." : null;
        }

        private string ValidateSelectedRisk()
        {
            // Only OVM findings need an actual risk rating.
            return !_continue && IsOVMType && SelectedRisk is null ? "Actual risk rating cannot be blank." : null;
        }

        private string ValidateSelectedQuestion()
        {
            // For OVM findings the reference comes from the question, so the blank-reference
            // message is attached to SelectedQuestionId.
            return !_continue && IsOVMType && string.IsNullOrWhiteSpace(SelectedQuestionId) ? "Inspection reference number cannot be blank." : null;
        }

        private string ValidateSelectedInspectionChapterReference()
        {
            // Used only when the inspection type requires a chapter reference.
            return !_continue && string.IsNullOrWhiteSpace(SelectedInspectionChapterReferenceId) ? "Inspection reference number cannot be blank." : null;
        }

        /// <summary>
        /// This is called from the PscGroupCode setter without being awaited. The setter returns
        /// before the sub codes arrive.
        /// </summary>
        private async Task PscGroupCodeChanged()
        {
            // The sub code list follows the group code currently set on the tab, so quick
            // successive changes each start their own fetch.
            await CallGetPscSubCodes();

        }

        private async Task CallGetPscSubCodes()
        {
            // Clearing the group also clears the sub code list and the selected sub code.
            if (PscGroupCode is null)
            {
                // Both are set through their properties here, so clearing a group can mark the tab
                // dirty once loading is over.
                PscSubCodes = null;
                PscSubCode = null;
                return;
            }
            AddIsBusy();

            CancellationToken token = default;
            try
            {
                // Sub codes are looked up by the group's Abbreviation, not its id.
                PscSubCodes = await VMService.DataService.VesselServiceCoreAPI.GetPscSubCodes(PscGroupCode.Abbreviation, token);
                // The stored sub code is restored for an existing finding each time sub codes
                // load, including after the user picks a different group.
                if (_pscSubCodes != null && _entity != null && !string.IsNullOrWhiteSpace(_entity.DefId))
                {
                    // The field is set directly so that restoring the stored sub code does not
                    // mark the tab dirty.
                    _pscSubCode = PscSubCodes.Where(x => x.StatusAnalysisId == _entity.PscSubCodeId).FirstOrDefault();
                    RaisePropertyChanged(() => PscSubCode);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetInspectionMaintainerAttribute()
        {
            AddIsBusy();

            CancellationToken token = GetCurrentCancellationToken();

            List<InspectionMaintainerAttributeDetail> response = null;
            // Only the finding category attribute is requested. The results are filtered again by
            // LookupCode below.
            var request = new List<InspectionMaintainerAttribute>() { InspectionMaintainerAttribute.Findingcategory };

            try
            {
                response = await VMService.DataService.MaintainerService.GetInspectionMaintainerAttribute(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Only entries whose LookupCode is the finding category key become categories. If none
            // come back, CategoryList keeps its previous value.
            if (response is not null && response.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(InspectionMaintainerAttribute.Findingcategory)))
            {
                CategoryList = new List<InspectionFindingCategoryViewModel>(response.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(InspectionMaintainerAttribute.Findingcategory)).Select(x => new InspectionFindingCategoryViewModel(NavigationContext, x)));
            }

            // Runs even when no categories came back, in which case the selection is cleared.
            SetFindingCategory();
        }

        /// <summary>
        /// Selects the stored category when it is in the list. Otherwise the selection is cleared.
        /// Setting the selection triggers OnSelectedCategoryChanged.
        /// </summary>
        private void SetFindingCategory()
        {
            // Categories are matched by IalId. Assigning through the setter starts the
            // sub-category load when the selection changes.
            if (_entity != null && !string.IsNullOrWhiteSpace(_entity.IalIdCategory) && CategoryList != null && CategoryList.Any(x => x.IalId.Equals(_entity.IalIdCategory)))
                SelectedCategory = CategoryList.FirstOrDefault(x => x.IalId.Equals(_entity.IalIdCategory));
            else
                SelectedCategory = null;
        }

        /// <summary>
        /// Marks the stored sub-category as selected in the newly loaded list and refreshes the
        /// count.
        /// </summary>
        private void SetFindingSubCategory()
        {
            if (_entity != null && !string.IsNullOrWhiteSpace(_entity.DefPif) && _selectedCategory != null && _selectedCategory.SubCategoryList != null && 
                _selectedCategory.SubCategoryList.Any(x => x.Entity.IalId.Equals(_entity.DefPif)))
            {
                // Only the stored sub-category is ticked. Other items keep whatever state the list
                // loaded with.
                _selectedCategory.SubCategoryList.FirstOrDefault(x => x.Entity.IalId.Equals(_entity.DefPif)).IsSelected = true;
                RaisePropertyChanged(() => SubCategoryItemsCount);
            }
        }
        /// <summary>
        /// The sub-category list must be loaded before the stored sub-category can be marked. That
        /// is why SetFindingSubCategory runs in the finally block, which also covers cancellation.
        /// </summary>
        private async Task OnSelectedCategoryChanged()
        {
            if (_selectedCategory is not null)
            {
                AddIsBusy();

                try
                {
                    // Each category loads its own sub-category list. This must finish before the
                    // stored sub-category can be ticked.
                    await _selectedCategory.InitialiseSubCategoryList();
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();

                    SetFindingSubCategory();
                }
            }

            // Runs for a null category too, so clearing the category still refreshes commands and,
            // after the load, marks the tab dirty.
            AddConditionalIsDirty();
        }

        private void OnSelectedSubCategoryChanged()
        {
            AddConditionalIsDirty();
        }

        /// <summary>
        /// With no selected question, the ISM list becomes null and the selection is cleared. The
        /// selection is set through the field so the tab is not marked dirty.
        /// </summary>
        private async Task GetInspectionIsmCodeByViqId()
        {
            AddIsBusy();

            CancellationToken token = GetCurrentCancellationToken();
            // The ViqId is read from the question held at the moment of the call, not at the
            // moment the handler started it.
            var viqId = _selectedQuestion is not null ? _selectedQuestion.Entity.ViqId : null;
            List<InspectionIsmCodeResponse> response = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(viqId))
                    response = await VMService.DataService.VesselServiceCoreAPI.GetInspectionIsmCodeByViqId(viqId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A blank ViqId leaves the response null, so the ISM list is cleared.
            ISMList = response;

            // The stored ISM code is matched by IsmId and restored without marking the tab dirty.
            if (_entity != null && !string.IsNullOrWhiteSpace(_entity.DefIsmcode) && ISMList != null && ISMList.Any(x => x.IsmId.Equals(_entity.DefIsmcode)))
                _selectedISM = ISMList.FirstOrDefault(x => x.IsmId.Equals(_entity.DefIsmcode));
            else
                _selectedISM = null;

            RaisePropertyChanged(() => SelectedISM);
        }

        /// <summary>
        /// Keeps sub-categories single-select. Every item except the one just ticked is unticked.
        /// If the item was unticked instead, ialId is null and all items are cleared. For example,
        /// ticking B while A is ticked leaves only B selected.
        /// </summary>
        private void SubCategoryList(MultiSelectDropdownItemViewModel<InspectionMaintainerAttributeDetail> selectedItem)
        {
            // ialId is taken only from an item that is now ticked. An unticked or null item yields
            // null.
            var ialId = selectedItem != null && selectedItem.IsSelected && selectedItem.Entity != null ? selectedItem.Entity.IalId : null;

            if (SelectedCategory != null && SelectedCategory.SubCategoryList != null)
            {
                // For example, with A and B ticked and B just ticked, only A is unticked. If B was
                // unticked instead, ialId is null and both are cleared.
                SelectedCategory.SubCategoryList.Where(x => string.IsNullOrWhiteSpace(ialId) || (!x.Entity.IalId.Equals(ialId))).ForEach(x => x.IsSelected = false);
            }

            // The count is recomputed from the ticked items when it is read, so notifying is
            // enough to update it.
            RaisePropertyChanged(() => SubCategoryItemsCount);

            // This marks the tab dirty directly, without the initial-load check used by
            // AddConditionalIsDirty.
            AddIsDirty();
            // This null-checked wrapper is used here, and the direct Invoke calls elsewhere do not
            // check for null.
            RaiseCommandChanges();
        }

        private void RaiseCommandChanges()
        {
            if (_raiseCommandChanges is not null)
            {
                _raiseCommandChanges.Invoke();
            }
        }

        #endregion

        /// <summary>
        /// The attachment handlers are detached before the collection is cleaned up, so the
        /// collection no longer calls back into this tab.
        /// </summary>
        public override void Cleanup()
        {
            // Lists are emptied before they are dropped. Clearing also empties them for any other
            // holder of the same instance.
            if (RiskAssessmentAreas is not null)
            {
                RiskAssessmentAreas.Clear();
                RiskAssessmentAreas = null;
            }

            if (RiskAssessmentCategories is not null)
            {
                RiskAssessmentCategories.Clear();
                RiskAssessmentCategories = null;
            }

            if (_hierarchyExplorer is not null)
            {
                // The explorer and lookups run their own cleanup before their references are
                // dropped.
                _hierarchyExplorer.Cleanup();
                _hierarchyExplorer = null;
            }

            if (QuestionLookup is not null)
            {
                QuestionLookup.Cleanup();
                QuestionLookup = null;
            }

            if (ActualRiskList is not null)
            {
                ActualRiskList.Clear();
                ActualRiskList = null;
            }

            if (_inspectionRefLookup is not null)
            {
                _inspectionRefLookup.Cleanup();
                _inspectionRefLookup = null;
            }
            if (_selectedInspectionChapterReference is not null)
            {
                _selectedInspectionChapterReference.Cleanup();
                _selectedInspectionChapterReference = null;
            }
            if (_inspectionTypeAttributeDetail is not null)
            {
                _inspectionTypeAttributeDetail = null;
            }
            if (_findingTypes is not null)
            {
                _findingTypes.Clear();
                _findingTypes = null;
            }
            if (_categoryList != null)
            {
                // Each category view model is cleaned before the list is cleared.
                _categoryList.ForEach(x => x.Cleanup());
                _categoryList.Clear();
                _categoryList = null;
            }
            if (_selectedCategory is not null)
            {
                _selectedCategory.Cleanup();
                _selectedCategory = null;
            }
            if (_selectedFindingType is not null)
            {                
                _selectedFindingType = null;
            }

            if (_items is not null)
            {
                // Detaches the same delegate that InitialiseItems attached, so the collection
                // stops calling the owner's callback.
                Items.OnPropertyValuesChanged -= _raiseCommandChanges;
                Items.OnDocumentCollectionChanged -= _raiseCommandChanges;
                _items.Cleanup();
                _items = null;
            }

            if (_iSMList is not null)
            {
                _iSMList.Clear();
                _iSMList = null;
            }
            if (_selectedISM is not null)
            {
                _selectedISM = null;
            }
            // The cached command is dropped. A later read of SubCategoryListCommand creates a new
            // one.
            _subCategoryListCommand = null;

            // Base cleanup runs last, after all of this tab's own resources are released.
            base.Cleanup();
        }
    }
}    
