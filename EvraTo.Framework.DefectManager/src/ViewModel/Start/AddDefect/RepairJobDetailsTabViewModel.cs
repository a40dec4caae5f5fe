/*
 * Backs the repair/job details tab shown when a defect work order is added or edited. It copies
 * edited values into a shared DefectWorkOrderViewModel, loads lookups, system areas, off-hire
 * types, drydock details and reschedule rules from data services, and validates the entered
 * fields. Passthrough setters write into SharedObject only when the value changes, and some also
 * re-run the due-date rule. The constructor wires messenger handlers and SharedObject delegates,
 * starts the asynchronous SetupData load without awaiting it, then copies SharedObject's values
 * into the backing fields. FindApplicableDueDateRule turns the loaded reschedule rules into a
 * latest allowed completion date that the EstimatedCompletionDate validation enforces, and
 * Validate runs SetSaveData before the base validation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.Drydock;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Documents;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DefectManager.ViewModel.Data;
using static EvraTo.Framework.DefectManager.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using Task = System.Threading.Tasks.Task;
using Enums = EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect
{
    public class RepairJobDetailsTabViewModel : TabItemViewModel
    {
        #region Properties

        /// <summary>
        /// Callback supplied by the constructor's onChange argument. RaiseCommandChanged invokes it
        /// whenever action-taken items, equipment spares or command states change, so the owning
        /// screen can react. Cleanup sets it to null.
        /// </summary>
        public Action Onchanged;
        /// <summary>
        /// Invoked by the IsOffHireRequired setter after the off-hire fields have been cleared, and
        /// only when that flag turns false. The owner assigns it, and the setter skips the call
        /// while it is null.
        /// </summary>
        public Action OnOffhireNotRequired;


        #region Private 
        /// <summary>
        /// Vessel identifier and name from the constructor. They are passed to the lookup requests,
        /// the equipment spare list and the navigation parameters. A blank vessel id skips the
        /// reschedule-rule and drydock loads and disables NavigateVesselCommand.
        /// </summary>
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// The user id is passed to every ActionTakenCollectionViewModel created here. The user
        /// name is stamped as ReportedBy on action-taken items added through
        /// RefreshActionTakenList.
        /// </summary>
        private string _userId;
        private string _userName;
        /// <summary>
        /// True when SharedObject.SiteTypeId equals the drydock site type key.
        /// SetIsCreatedOnDrydock refreshes it, and FindApplicableDueDateRule matches it against
        /// each rule's IsPlannedForDryDock.
        /// </summary>
        private bool _isCreatedOnDrydock = false;
        /// <summary>
        /// Latest allowed estimated completion date: the found date plus the applicable rule's
        /// NumberOfdays. When no rule applies it is null, and the EstimatedCompletionDate
        /// validation then skips the reschedule check.
        /// </summary>
        private DateTime? _maxExtensionDate = null;
        /// <summary>
        /// Day count copied from the last matched reschedule rule. It stays at its previous value
        /// when no rule matches.
        /// </summary>
        private int _numberOfDays = 0;

        /// <summary>
        /// Decides whether the reschedule-rule check in the EstimatedCompletionDate validation runs
        /// at all. CheckCanApplyRescheduleRulesForCoc and SetupData write the field directly and
        /// then raise the change themselves.
        /// </summary>
        private bool _isApplyRescheduleRules;
        #endregion

        /// <summary>
        /// Indicator whether reschedule rules are applied
        /// </summary>
        public bool IsApplyRescheduleRules
        {
            get { return _isApplyRescheduleRules; }
            set { Set(() => IsApplyRescheduleRules, ref _isApplyRescheduleRules, value); }
        }

        /// <summary>
        /// The defect model every passthrough setter writes into. SetupData assigns it before its
        /// first await, so the constructor can read it right after starting SetupData. Most setters
        /// dereference it without a null check, so a property written before it is assigned would
        /// throw.
        /// </summary>
        private DefectWorkOrderViewModel _sharedObject;
        /// <summary>
        /// New Defect viewModel
        /// </summary>
        public DefectWorkOrderViewModel SharedObject
        {
            get { return _sharedObject; }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        private ActionTakenCollectionViewModel _actionList;
        /// <summary>
        /// Action Taken List
        /// </summary>
        public ActionTakenCollectionViewModel ActionList
        {
            get
            {
                return _actionList;
            }
            set
            {
                Set(() => ActionList, ref _actionList, value);
            }
        }

        private string _changeSystemAreaComponentLabel;
        /// <summary>
        /// Change System Area / Component label
        /// Changes based on selection
        /// </summary>
        public string ChangeSystemAreaComponentLabel
        {
            get { return _changeSystemAreaComponentLabel; }
            set { Set(() => ChangeSystemAreaComponentLabel, ref _changeSystemAreaComponentLabel, value); }
        }

        private bool _isEditableField;
        /// <summary>
        /// Indicator Property to identify if it is create or else
        /// </summary>
        public bool IsEditableField
        {
            get { return _isEditableField; }
            set { Set(() => IsEditableField, ref _isEditableField, value); }
        }

        private bool _isPriorityMandatory;
        /// <summary>
        /// Priority mandatory indicator
        /// </summary>
        public bool IsPriorityMandatory
        {
            get { return _isPriorityMandatory; }
            set { Set(() => IsPriorityMandatory, ref _isPriorityMandatory, value); }
        }

        private string _detailHeader = "Defect Details";
        /// <summary>
        /// Tab Header
        /// </summary>
        public string DetailHeader
        {
            get { return _detailHeader; }
            set { Set(() => DetailHeader, ref _detailHeader, value); }
        }
        #endregion

        #region Attribute Properties

        private List<DefectWorkOrderAttribute> _priorityList;
        /// <summary>
        /// List of priorities
        /// </summary>
        public List<DefectWorkOrderAttribute> PriorityList
        {
            get { return _priorityList; }
            set { Set(() => PriorityList, ref _priorityList, value); }
        }

        private List<DefectWorkOrderAttribute> _impactList;
        /// <summary>
        /// List of impact
        /// </summary>
        public List<DefectWorkOrderAttribute> ImpactList
        {
            get { return _impactList; }
            set { Set(() => ImpactList, ref _impactList, value); }
        }

        private List<DefectWorkOrderAttribute> _staffTypeList;
        /// <summary>
        /// List of staff types
        /// </summary>
        public List<DefectWorkOrderAttribute> StaffTypeList
        {
            get { return _staffTypeList; }
            set { Set(() => StaffTypeList, ref _staffTypeList, value); }
        }

        private List<DefectWorkOrderAttribute> _categoryList;
        /// <summary>
        /// List of categories
        /// </summary>
        public List<DefectWorkOrderAttribute> CategoryList
        {
            get { return _categoryList; }
            set
            {
                Set(() => CategoryList, ref _categoryList, value);
            }
        }

        private List<DefectWorkOrderAttribute> _siteTypeList;
        /// <summary>
        /// List of Site types
        /// </summary>
        public List<DefectWorkOrderAttribute> SiteTypeList
        {
            get { return _siteTypeList; }
            set { Set(() => SiteTypeList, ref _siteTypeList, value); }
        }

        private List<DefectWorkOrderAttribute> _offHirePeriodList;
        /// <summary>
        /// List of Offhire Period
        /// </summary>
        public List<DefectWorkOrderAttribute> OffHirePeriodList
        {
            get { return _offHirePeriodList; }
            set { Set(() => OffHirePeriodList, ref _offHirePeriodList, value); }
        }

        private List<DefectWorkOrderAttribute> _ownerSpecifics;
        /// <summary>
        /// List of Owner specifics
        /// </summary>
        public List<DefectWorkOrderAttribute> OwnerSpecifics
        {
            get { return _ownerSpecifics; }
            set { Set(() => OwnerSpecifics, ref _ownerSpecifics, value); }
        }

        private List<Lookup> _systemAreaList;
        /// <summary>
        /// List of System area
        /// </summary>
        public List<Lookup> SystemAreaList
        {
            get { return _systemAreaList; }
            set { Set(() => SystemAreaList, ref _systemAreaList, value); }
        }

        private List<Lookup> _subSystemAreaList;
        /// <summary>
        /// List of Sub System area
        /// </summary>
        public List<Lookup> SubSystemAreaList
        {
            get { return _subSystemAreaList; }
            set { Set(() => SubSystemAreaList, ref _subSystemAreaList, value); }
        }

        #endregion

        #region Passing Parameter Properties
        private string _defectName;
        /// <summary>
        /// Defect Name.
        /// </summary>
        public string DefectName
        {
            get { return _defectName; }
            set
            {
                // Set returns true only when the value differs from the stored one. Re-entering
                // the same title therefore does not write SharedObject again. The other
                // passthrough properties below follow the same pattern.
                if (Set(() => DefectName, ref _defectName, value))
                {
                    SharedObject.DefectName = value;
                }
            }
        }

        private string _categoryId;
        /// <summary>
        /// Category Identifier
        /// </summary>
        public string CategoryId
        {
            get
            {
                return _categoryId;
            }
            set
            {
                if (Set(() => CategoryId, ref _categoryId, value))
                {
                    SharedObject.CategoryId = value;
                }
            }
        }

        private string _rnkId;
        /// <summary>
        /// Responsibility Rank Identifier
        /// </summary>
        public string RnkId
        {
            get
            {
                return _rnkId;
            }
            set
            {
                if (Set(() => RnkId, ref _rnkId, value))
                {
                    _sharedObject.RnkId = value;
                }
            }
        }

        private string _defectDescription;
        /// <summary>
        /// Defect Description
        /// </summary>
        public string DefectDescription
        {
            get { return _defectDescription; }
            set
            {
                if (Set(() => DefectDescription, ref _defectDescription, value))
                {
                    SharedObject.DefectDescription = value;
                }
            }
        }

        private DateTime? _foundDate;
        /// <summary>
        /// Found date of the defect
        /// </summary>
        public DateTime? FoundDate
        {
            get { return _foundDate; }
            set
            {
                if (Set(() => FoundDate, ref _foundDate, value))
                {
                    // Only the calendar date is kept, with Unspecified kind, so a time part or
                    // time zone from the picker does not reach the model. A null value becomes
                    // DateTime.MinValue through GetValueOrDefault and is stored as that date.
                    SharedObject.FoundDate = DateTime.SpecifyKind(value.GetValueOrDefault().Date, DateTimeKind.Unspecified);
                    // The due-date rule depends on the found date. For example, a rule of 30 days
                    // with found date D gives _maxExtensionDate D + 30 days, so changing FoundDate
                    // must recompute it before the completion date is validated.
                    FindApplicableDueDateRule();
                }
            }
        }

        private DateTime? _proposedStartDate;
        /// <summary>
        /// Proposed start date. Tentative start date of the repair/job to be conducted
        /// </summary>
        public DateTime? ProposedStartDate
        {
            get { return _proposedStartDate; }
            set
            {
                if (Set(() => ProposedStartDate, ref _proposedStartDate, value))
                {
                    // The date is normalised the same way as FoundDate: midnight and Unspecified
                    // kind. A cleared value is stored as DateTime.MinValue.
                    SharedObject.ProposedStartDate = DateTime.SpecifyKind(value.GetValueOrDefault().Date, DateTimeKind.Unspecified);
                }
            }
        }
        
        private DateTime? _estimatedCompletionDate;
        /// <summary>
        /// Estimated completion date of the repair/job to be conducted
        /// </summary>
        public DateTime? EstimatedCompletionDate
        {
            get { return _estimatedCompletionDate; }
            set
            {
                if (Set(() => EstimatedCompletionDate, ref _estimatedCompletionDate, value))
                {
                    SharedObject.EstimatedCompletionDate = DateTime.SpecifyKind(value.GetValueOrDefault().Date, DateTimeKind.Unspecified);
                }
            }
        }

        /// <summary>
        /// The site type drives both the drydock flag and the due-date rule. A null value is still
        /// copied to SharedObject, but it does not refresh _isCreatedOnDrydock, so the drydock flag
        /// keeps its last value.
        /// </summary>
        private string _siteTypeId;
        /// <summary>
        /// Array of identifier of selected site types (Pre-load purpose)
        /// </summary>
        public string SiteTypeId
        {
            get { return _siteTypeId; }
            set
            {
                if (Set(() => SiteTypeId, ref _siteTypeId, value))
                {
                    SharedObject.SiteTypeId = value;
                    if (value != null)
                    {
                        // Recomputes the drydock flag from SharedObject.SiteTypeId, which was
                        // assigned on the line above. The due-date rule is then re-run through
                        // SetIsCreatedOnDrydock.
                        SetIsCreatedOnDrydock();
                    }
                }
            }
        }

        private bool _guaranteeClaimRequired;
        /// <summary>
        /// <value> true i.e. if there is guarantee claim against this new defect </value>
        /// <value> false i.e. if there is no guarantee claim against this new defect </value>
        /// </summary>
        public bool GuaranteeClaimRequired
        {
            get { return _guaranteeClaimRequired; }
            set
            {
                if (Set(() => GuaranteeClaimRequired, ref _guaranteeClaimRequired, value))
                {
                    SharedObject.GuaranteeClaimRequired = value;
                }
            }
        }

        private string _staffTypeId;
        /// <summary>
        /// Array of identifier of selected staff types (Pre-load purpose)
        /// </summary>
        public string StaffTypeId
        {
            get { return _staffTypeId; }
            set
            {
                if (Set(() => StaffTypeId, ref _staffTypeId, value))
                {
                    SharedObject.StaffTypeId = value;
                }
            }
        }

        private string _priorityId;
        /// <summary>
        /// Array of identifier of selected priority types (Pre-load purpose)
        /// </summary>
        public string PriorityId
        {
            get { return _priorityId; }
            set
            {
                if (Set(() => PriorityId, ref _priorityId, value))
                {
                    SharedObject.PriorityId = value;
                }
            }
        }

        private string _yardGuaranteeClaimNumber;
        /// <summary>
        /// Yard guarantee claim number
        /// </summary>
        public string YardGuaranteeClaimNumber
        {
            get { return _yardGuaranteeClaimNumber; }
            set
            {
                if (Set(() => YardGuaranteeClaimNumber, ref _yardGuaranteeClaimNumber, value))
                {
                    // A null claim number updates only the local field. SharedObject keeps
                    // whatever number it already held.
                    if (value != null)
                    {
                        SharedObject.YardGuaranteeClaimNumber = value;
                    }
                }
            }
        }

        private Lookup _selectedSystemArea;
        /// <summary>
        /// Current selected system area
        /// </summary>
        public Lookup SelectedSystemArea
        {
            get { return _selectedSystemArea; }
            set
            {
                // Choosing a non-blank system area starts an unawaited load of its sub-areas. The
                // setter returns before the load finishes, and GetSubSystemAreaDetail updates the
                // enabled flag when the load completes.
                if (Set<Lookup>(() => SelectedSystemArea, ref _selectedSystemArea, value))
                {
                    if (SelectedSystemArea != null && !string.IsNullOrWhiteSpace(SelectedSystemArea.Identifier))
                        GetSubSystemAreaDetail(SelectedSystemArea.Identifier);
                }
            }
        }

        /// <summary>
        /// Set only by GetSubSystemAreaDetail: true when the loaded sub-area list has at least one
        /// entry, otherwise false. The property is read-only, so the change is raised by hand.
        /// </summary>
        private bool _isSubSystemAreaEnabled;
        /// <summary>
        /// Indicator whether Sub system area should be enabled or disabled
        /// True if List is not empty else False
        /// </summary>
        public bool IsSubSystemAreaEnabled => _isSubSystemAreaEnabled;

        private string _specificAttributeValue;
        /// <summary>
        /// Identifier of selected ownerSpecific
        /// </summary>
        public string SpecificAttributeValue
        {
            get { return _specificAttributeValue; }
            set
            {
                if (Set(() => SpecificAttributeValue, ref _specificAttributeValue, value))
                {
                    SharedObject.SpecificAttributeValue = value;
                }
            }
        }

        private int? _estimatedPeriod;
        /// <summary>
        /// Estimated period of the off-hire (D)
        /// </summary>
        public int? EstimatedPeriod
        {
            get { return _estimatedPeriod; }
            set
            {
                if (Set(() => EstimatedPeriod, ref _estimatedPeriod, value))
                {
                    // Days, hours and minutes share the "cannot be blank or zero" rule in
                    // CreateValidations, and each of those validations reads all three values.
                    // Raising change events for the two sibling properties makes their validation
                    // messages re-evaluate as well.
                    SharedObject.EstimatedPeriod = value;
                    RaisePropertyChanged(() => OffHireHours);
                    RaisePropertyChanged(() => OffHireMins);
                }
            }
        }

        private int? _offhireHours;
        /// <summary>
        /// Estimated period of the off-hire (H)
        /// </summary>
        public int? OffHireHours
        {
            get { return _offhireHours; }
            set
            {
                if (Set(() => OffHireHours, ref _offhireHours, value))
                {
                    // Same pattern as EstimatedPeriod: the value goes to SharedObject, and the
                    // other two parts of the off-hire period are re-validated.
                    SharedObject.OffHireHours = value;
                    RaisePropertyChanged(() => EstimatedPeriod);
                    RaisePropertyChanged(() => OffHireMins);
                }
            }
        }

        private int? _offhireMins;
        /// <summary>
        /// Estimated period of the off-hire (M)
        /// </summary>
        public int? OffHireMins
        {
            get { return _offhireMins; }
            set
            {
                if (Set(() => OffHireMins, ref _offhireMins, value))
                {
                    // Minutes follow the same rule. The model receives the value, and days and
                    // hours are notified so their shared validation updates.
                    SharedObject.OffHireMins = value;
                    RaisePropertyChanged(() => OffHireHours);
                    RaisePropertyChanged(() => EstimatedPeriod);
                }
            }
        }

        private bool _isOffHireRequired;
        /// <summary>
        /// States whether off-hire is required or not
        /// </summary>
        public bool IsOffHireRequired
        {
            get { return _isOffHireRequired; }
            set
            {
                if (Set(() => IsOffHireRequired, ref _isOffHireRequired, value))
                {
                    // Turning off-hire off clears days, hours and minutes through their setters,
                    // which also clear them on SharedObject. It then drops the period type, the
                    // linked incident and both incident-report flags on the model. Turning it on
                    // changes only the flag.
                    SharedObject.IsOffHireRequired = value;
                    if (!IsOffHireRequired)
                    {
                        EstimatedPeriod = null;
                        OffHireHours = null;
                        OffHireMins = null;
                        SharedObject.OffHirePeriodId = null;
                        SharedObject.LinkedOffhireIncident = null;
                        SharedObject.IsCreateIncidentReport = false;
                        SharedObject.IsLinkIncidentReport = false;

                        // These extra notifications make the three validations re-check even when
                        // a value was already null and its setter therefore did nothing.
                        RaisePropertyChanged(() => EstimatedPeriod);
                        RaisePropertyChanged(() => OffHireMins);
                        RaisePropertyChanged(() => OffHireHours);

                        if (OnOffhireNotRequired != null)
                        {
                            OnOffhireNotRequired();
                        }
                    }
                }
            }
        }

        private string _offHirePeriodId;
        /// <summary>
        /// Identifier of selected off hire period type
        /// </summary>
        public string OffHirePeriodId
        {
            get { return _offHirePeriodId; }
            set
            {
                if (Set(() => OffHirePeriodId, ref _offHirePeriodId, value))
                {
                    SharedObject.OffHirePeriodId = value;
                }
            }
        }

        private string _ntyId;
        /// <summary>
        /// Identifier of selected system area
        /// </summary>
        public string NtyId
        {
            get { return _ntyId; }
            set
            {
                if (Set(() => NtyId, ref _ntyId, value))
                {
                    SharedObject.NtyId = value;
                }
            }
        }

        private string _ownerSpecificId;
        /// <summary>
        /// Identifier of selected ownerSpecific
        /// </summary>
        public string OwnerSpecificId
        {
            get { return _ownerSpecificId; }
            set
            {
                if (Set(() => OwnerSpecificId, ref _ownerSpecificId, value))
                {
                    SharedObject.OwnerSpecificId = value;
                    // Clearing the owner-specific selection also clears the attribute value
                    // through its setter, which nulls it on SharedObject too. This keeps the
                    // "Specific attribute number cannot be blank" validation from firing for a
                    // value that is no longer needed.
                    if (OwnerSpecificId == null)
                    {
                        SpecificAttributeValue = null;
                    }
                }
            }
        }

        private BaseScrollItem<SearchCrewRankResponse> _selectedResponsibilityRank;
        /// <summary>
        /// BaseScrollItem of selected defect report rank
        /// </summary>
        public BaseScrollItem<SearchCrewRankResponse> SelectedResponsibilityRank
        {
            get { return _selectedResponsibilityRank; }
            set
            {
                if (Set(() => SelectedResponsibilityRank, ref _selectedResponsibilityRank, value))
                {
                    // A selected rank copies its id, description and department id into the model.
                    // A null item, or an item without an entity, clears all three, so the
                    // Responsibility validation then reports blank.
                    if (_selectedResponsibilityRank != null && _selectedResponsibilityRank.Entity != null)
                    {
                        RnkId = _selectedResponsibilityRank.Entity.RankId;
                        SharedObject.RankDescription = _selectedResponsibilityRank.Entity.RankDescription;
                        SharedObject.DepartmentId = _selectedResponsibilityRank.Entity.DepartmentId;
                    }
                    else
                    {
                        RnkId = null;
                        SharedObject.RankDescription = null;
                        SharedObject.DepartmentId = null;
                    }
                }
            }
        }

        private bool _isFromInspectionDetail;
        /// <summary>
        /// Indicator on whether defect is being created from inspection detail or not
        /// </summary>
        public bool IsFromInspectionDetail
        {
            get { return _isFromInspectionDetail; }
            set { Set(() => IsFromInspectionDetail, ref _isFromInspectionDetail, value); }
        }

        private List<Lookup> _offHireTypeList;
        /// <summary>
        /// List of Offhire type
        /// </summary>
        public List<Lookup> OffHireTypeList
        {
            get { return _offHireTypeList; }
            set { Set(() => OffHireTypeList, ref _offHireTypeList, value); }
        }

        /// <summary>
        /// Readonly text built once in the constructor from the component name, falling back to the
        /// system area name. Because the field is readonly, the note does not follow later
        /// component changes.
        /// </summary>
        private readonly string _cocRequiredNote;
        /// <summary>
        /// Coc required note
        /// </summary>
        public string CocRequiredNote
        {
            get { return _cocRequiredNote; }
        }

        private bool _isEnableCocRequired;
        /// <summary>
        /// Is Coc required enabled or disabled
        /// </summary>
        public bool IsEnableCocRequired
        {
            get { return _isEnableCocRequired; }
            set { Set(() => IsEnableCocRequired, ref _isEnableCocRequired, value); }
        }

        private string _dueDateDescription;
        /// <summary>
        /// Due Date validation description
        /// </summary>
        public string DueDateDescription
        {
            get { return _dueDateDescription; }
            set
            {
                Set(() => DueDateDescription, ref _dueDateDescription, value);
            }
        }

        private List<DefectRescheduleRulesResponse> _rescheduleRules;
        /// <summary>
        /// List of Defect Reschedule rules
        /// </summary>
        public List<DefectRescheduleRulesResponse> RescheduleRules
        {
            get { return _rescheduleRules; }
            set { Set(() => RescheduleRules, ref _rescheduleRules, value); }
        }

        private bool _canCheckRescheduleRules;
        /// <summary>
        /// Global setting to allow the defect admin to choose to check Reschedule Rules or not
        /// </summary>
        public bool CanCheckRescheduleRules
        {
            get { return _canCheckRescheduleRules; }
            set
            {
                Set(() => CanCheckRescheduleRules, ref _canCheckRescheduleRules, value);
            }
        }

        private bool _isEnableEstimatedDate;
        /// <summary>
        /// Enabled property of Estimated completion date
        /// </summary>
        public bool IsEnableEstimatedDate
        {
            get { return _isEnableEstimatedDate; }
            set
            {
                Set(() => IsEnableEstimatedDate, ref _isEnableEstimatedDate, value);
            }
        }

        private DrydockDetailResponse _drydockDetail;
        /// <summary>
        /// Drydock Details
        /// </summary>
        public DrydockDetailResponse DrydockDetail
        {
            get { return _drydockDetail; }
            set
            {
                Set(() => DrydockDetail, ref _drydockDetail, value);
            }
        }

        private bool _isDryDockCalloutOpen;
        /// <summary>
        /// Indicator whether drydock callout is open or not
        /// </summary>
        public bool IsDryDockCalloutOpen
        {
            get { return _isDryDockCalloutOpen; }
            set
            {
                Set(() => IsDryDockCalloutOpen, ref _isDryDockCalloutOpen, value);
            }
        }

        private bool _showActions;
        /// <summary>
        /// show ActionTaken instead of Cause
        /// </summary>
        public bool ShowActions
        {
            get { return _showActions; }
            set { Set(() => ShowActions, ref _showActions, value); }
        }

        private bool _showDefectCauses;
        /// <summary>
        /// show DefectCauses instead of ActionTaken
        /// </summary>
        public bool ShowDefectCauses
        {
            get { return _showDefectCauses; }
            set { Set(() => ShowDefectCauses, ref _showDefectCauses, value); }
        }

        private bool _includeInDamageFormYes;
        /// <summary>
        /// Include in Damage Form Yes
        /// </summary>
        public bool IncludeInDamageFormYes
        {
            get { return _includeInDamageFormYes; }
            set
            {
                if (Set(() => IncludeInDamageFormYes, ref _includeInDamageFormYes, value))
                {
                    if (IncludeInDamageFormYes)
                    {
                        // Choosing Yes writes the No backing field directly, so the No setter and
                        // its model write do not run. Only true values are pushed, so unticking
                        // Yes leaves SharedObject.IncludeInDamageForm unchanged.
                        _includeInDamageFormNo = !_includeInDamageFormYes;
                        SharedObject.IncludeInDamageForm = _includeInDamageFormYes;
                    }
                }
            }
        }

        private bool _includeInDamageFormNo;
        /// <summary>
        /// Include in Damage Form No
        /// </summary>
        public bool IncludeInDamageFormNo
        {
            get { return _includeInDamageFormNo; }
            set
            {
                if (Set(() => IncludeInDamageFormNo, ref _includeInDamageFormNo, value))
                {
                    if (IncludeInDamageFormNo)
                    {
                        // Mirror of IncludeInDamageFormYes. Selecting No stores false on the model
                        // and clears the Yes field without going through the Yes setter.
                        _includeInDamageFormYes = !_includeInDamageFormNo;
                        SharedObject.IncludeInDamageForm = !_includeInDamageFormNo;
                    }
                }
            }
        }

        private bool _isActionsVisible = true;
        /// <summary>
        /// Indicator Property to identify if it is Actions is visible
        /// </summary>
        public bool IsActionsVisible
        {
            get
            {
                // Actions are hidden only when a model exists, it is not a guarantee claim, and
                // there is no action-taken item. For example, a new non-claim defect with an empty
                // list gives false, and the same defect with one action gives true. The getter
                // also overwrites the backing field on every read.
                if (SharedObject != null && !SharedObject.GuaranteeClaimRequired && (ActionList == null || (ActionList != null && !ActionList.Any())))
                    return _isActionsVisible = false;
                return _isActionsVisible = true;
            }
        }

        private bool _isRelatedEquipmentSparesVisible;
        /// <summary>
        /// Indicator Property to identify if it is Related Equipment Spare is visible
        /// </summary>
        public bool IsRelatedEquipmentSparesVisible
        {
            get
            {
                // The related spares section shows only for a non-claim defect that has a
                // component id (PtrId). Without a model the getter returns false.
                if (SharedObject != null && !SharedObject.GuaranteeClaimRequired && !string.IsNullOrWhiteSpace(SharedObject.PtrId))
                    return _isRelatedEquipmentSparesVisible = true;
                return _isRelatedEquipmentSparesVisible = false;
            }
        }

        private DefectRelatedEquipmentSparesCollectionViewModel _equipmentSpareList;
        /// <summary>
        /// Defect Related Equipment Spare collection view model
        /// </summary>
        public DefectRelatedEquipmentSparesCollectionViewModel EquipmentSpareList
        {
            get { return _equipmentSpareList; }
            set { Set(() => EquipmentSpareList, ref _equipmentSpareList, value); }
        }

        private bool _isEnablePlannedFor;
        /// <summary>
        /// Is Planned For Enable or not
        /// </summary>
        public bool IsEnablePlannedFor
        {
            get { return _isEnablePlannedFor; }
        }

        private bool _reportedDateEditable;
        /// <summary>
        /// Indecator ReportedDate Editable
        /// </summary>
        public bool ReportedDateEditable
        {
            get { return _reportedDateEditable; }
        }

        private bool _isEditReportedDateIconVisible;
        /// <summary>
        /// Indecator ReportedDate Editable Icon Visible
        /// </summary>
        public bool IsEditReportedDateIconVisible
        {
            get { return _isEditReportedDateIconVisible; }
        }

        private DateTime _reportedDateSelectableDateStart;
        /// <summary>
        /// Reported Date Selectable Date Start
        /// </summary>
        public DateTime ReportedDateSelectableDateStart
        {
            get { return _reportedDateSelectableDateStart; }
        }

        private GuidanceDocumentDetailViewModel _guidanceDocumentDetail = null;
        /// <summary>
        /// Guidance Document Detail
        /// </summary>
        public GuidanceDocumentDetailViewModel GuidanceDocumentDetail
        {
            get { return _guidanceDocumentDetail; }
            set { Set(() => GuidanceDocumentDetail, ref _guidanceDocumentDetail, value); }
        }

        private bool _isOnlyImpactDetailsEditable = false;
        /// <summary>
        /// Is Only Impact Details Editable
        /// </summary>
        public bool IsOnlyImpactDetailsEditable
        {
            get { return _isOnlyImpactDetailsEditable; }
            set { Set(() => IsOnlyImpactDetailsEditable, ref _isOnlyImpactDetailsEditable, value); }
        }

        private bool _isReopenSectionVisible = false;
        /// <summary>
        /// Is Reopen Section Visible or not
        /// </summary>
        public bool IsReopenSectionVisible
        {
            get { return _isReopenSectionVisible; }
            set { Set(() => IsReopenSectionVisible, ref _isReopenSectionVisible, value); }
        }

        private bool _isDescriptionSelected = false;
        /// <summary>
        /// Description section is visible and selected
        /// </summary>
        public bool IsDescriptionSelected
        {
            get { return _isDescriptionSelected; }
            set
            {
                Set(() => IsDescriptionSelected, ref _isDescriptionSelected, value);
            }
        }

        private RelayCommand _changeSystemAreaCommand;
        /// <summary>
        /// Command to Change/Set System Area
        /// </summary>
        public RelayCommand ChangeSystemAreaCommand
        {
            // Commands are created lazily on first read and cached. Cleanup nulls the fields, so a
            // read after Cleanup would build a new command.
            get { return _changeSystemAreaCommand ?? (_changeSystemAreaCommand = new RelayCommand(ChangeSystemArea)); }
        }

        private RelayCommand _navigateToUpdateCocCommand;
        /// <summary>
        /// Command navigate to update COC
        /// </summary>
        public RelayCommand NavigateToUpdateCocCommand
        {
            get { return _navigateToUpdateCocCommand ?? (_navigateToUpdateCocCommand = new RelayCommand(NavigateToUpdateCoc)); }
        }

        private RelayCommand _navigateToGuidanceDocumentCommand;
        /// <summary>
        /// Command navigate to Guidance Document
        /// </summary>
        public RelayCommand NavigateToGuidanceDocumentCommand
        {
            get { return _navigateToGuidanceDocumentCommand ?? (_navigateToGuidanceDocumentCommand = new RelayCommand(NavigateToGuidanceDocument)); }
        }

        private RelayCommand _navigateVesselCommand;
        /// <summary>
        /// Command to Navigate Vessel
        /// </summary>
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                // CanNavigateVessel makes this command unavailable while the vessel id is blank.
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel, CanNavigateVessel));
            }
        }

        private RelayCommand _toggleActionsCommand;
        /// <summary>
        /// Command to toggle Actions Taken
        /// </summary>
        public RelayCommand ToggleActionsCommand
        {
            get { return _toggleActionsCommand ?? (_toggleActionsCommand = new RelayCommand(ToggleActions)); }
        }

        private RelayCommand _toggleDefectCausesCommand;
        /// <summary>
        /// Command to toggle Defect Causes
        /// </summary>
        public RelayCommand ToggleDefectCausesCommand
        {
            get { return _toggleDefectCausesCommand ?? (_toggleDefectCausesCommand = new RelayCommand(ToggleDefectCauses)); }
        }

        private RelayCommand _editReportedDateCommand;
        /// <summary>
        /// Command to Edit the Reported Date
        /// </summary>
        public RelayCommand EditReportedDateCommand
        {
            get
            {
                // CanExecute mirrors the edit-icon visibility. RaiseCommandChanged calls
                // RaiseCanExecuteChanged on this command once it has been created.
                return _editReportedDateCommand ?? (_editReportedDateCommand = new RelayCommand(EditReportedDate, CanEditReportedDate));
            }
        }

        private RelayCommand _descriptionSelectCommand;
        /// <summary>
        /// DescriptionSelect Command
        /// </summary>
        public RelayCommand DescriptionSelectCommand
        {
            get { return _descriptionSelectCommand ?? (_descriptionSelectCommand = new RelayCommand(DescriptionSelect)); }
        }

        /// <summary>
        /// The description tab and the related-spares tab toggle the same flag: true for the
        /// description, false for spares.
        /// </summary>
        private void DescriptionSelect()
        {
            IsDescriptionSelected = true;
        }

        private RelayCommand _relatedSparesSelectCommand;
        /// <summary>
        /// RelatedSparesSelect Command
        /// </summary>
        public RelayCommand RelatedSparesSelectCommand
        {
            get { return _relatedSparesSelectCommand ?? (_relatedSparesSelectCommand = new RelayCommand(RelatedSparesSelect)); }
        }

        private void RelatedSparesSelect()
        {
            IsDescriptionSelected = false;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Create New defect constructor
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <param name="vesselId"></param>
        /// <param name="vesselName"></param>
        /// <param name="sharedObject"></param>
        /// <param name="onChange"></param>
        public RepairJobDetailsTabViewModel(INavigationContext navigationContext, string vesselId, string vesselName, DefectWorkOrderViewModel sharedObject, Action onChange, string userId, string userName, bool isGuaranteeClaim)
            : base(navigationContext, "REPAIR/JOB DETAILS", canRemove: true, hasRequiredLabel: true)
        {
            // The global setting is read before SetupData starts, because SetupData uses it to
            // decide whether to load reschedule rules.
            CanCheckRescheduleRules = VMService.ModuleService.GlobalSettings.CheckDefectRescheduleRules;
            // The three messenger registrations use string tokens. Only messages sent with the
            // same token and payload type reach these handlers, and Cleanup unregisters the same
            // three.
            Messenger.Default.Register<Dictionary<string, object>>(this, "ChangedSystemArea", ChangedSystemArea);
            Messenger.Default.Register<DefectActionTakenViewModel>(this, "ActionAddEditToken", RefreshActionTakenList);
            Messenger.Default.Register<bool>(this, "SetIsCocRequiredFlag", SetCocRequiredFlag);

            _vesselId = vesselId;
            _vesselName = vesselName;
            Onchanged = onChange;
            _userId = userId;
            _userName = userName;

            // The reported-date picker allows dates from 30 days before construction onwards. The
            // value is computed once and does not move while the tab stays open.
            _reportedDateSelectableDateStart = DateTime.Now.AddDays(-30);
            RaisePropertyChanged(() => ReportedDateSelectableDateStart);



            // SetupData runs synchronously up to its first incomplete await. SharedObject is
            // therefore already assigned, and GuaranteeClaimRequired already set, when the lines
            // below read them. Lookup lists, reschedule rules and the equipment spare list arrive
            // later, once the awaited loads complete.
            var _ = SetupData(sharedObject, isGuaranteeClaim);


            if (SharedObject != null)
            {
                // Hands SharedObject two callbacks. The first reacts to the class/flag flag by
                // switching reschedule rules on or off; the second reloads or clears drydock
                // details when the planned-for type changes.
                SharedObject.IsApplyRescheduleRules = CheckCanApplyRescheduleRulesForCoc;

                SharedObject.OnPlannedForTypeChange = SetDryDockDetails;
            }

            // A blank DwoId marks a defect being created. New non-claim defects get editable
            // fields and a mandatory priority, new claims get read-only fields with actions shown,
            // and both start with an enabled completion date and "No" for the damage form.
            if (SharedObject != null && string.IsNullOrWhiteSpace(SharedObject.DwoId))
            {
                if (!SharedObject.GuaranteeClaimRequired)
                {
                    IsEditableField = true;
                    IsPriorityMandatory = true;
                    ShowDefectCauses = !string.IsNullOrWhiteSpace(SharedObject.PtrId);
                }
                else
                {
                    IsEditableField = false;
                    ShowActions = true;
                }
                IsEnableEstimatedDate = true;
                IncludeInDamageFormNo = true;
            }
            else
            {
                // For an existing defect, the completion date stays editable only while it has
                // never been rescheduled, meaning a null or zero RescheduleCount.
                IsEnableEstimatedDate = SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.DwoId) && (!SharedObject.RescheduleCount.HasValue || SharedObject.RescheduleCount == 0);
                if (SharedObject != null && !SharedObject.GuaranteeClaimRequired)
                {
                    IsPriorityMandatory = true;
                    ShowDefectCauses = !string.IsNullOrWhiteSpace(SharedObject.PtrId);
                }
                else
                {
                    ShowActions = true;
                }
                // For an existing defect, both damage-form fields are set straight from the stored
                // value without running their setters, so SharedObject is not rewritten. Both
                // changes are raised so the radio buttons show it.
                if (SharedObject != null && SharedObject.IncludeInDamageForm.HasValue)
                {
                    _includeInDamageFormYes = SharedObject.IncludeInDamageForm.Value;
                    _includeInDamageFormNo = !SharedObject.IncludeInDamageForm.Value;
                    RaisePropertyChanged(() => IncludeInDamageFormYes);
                    RaisePropertyChanged(() => IncludeInDamageFormNo);
                }
            }

            // Planned for is editable for a new defect, or for an existing one with no
            // reschedules. For example, an existing defect with RescheduleCount 2 gets false.
            _isEnablePlannedFor = SharedObject != null && (string.IsNullOrWhiteSpace(SharedObject.DwoId) || !string.IsNullOrWhiteSpace(SharedObject.DwoId) && (!SharedObject.RescheduleCount.HasValue || SharedObject.RescheduleCount == 0));
            RaisePropertyChanged(() => IsEnablePlannedFor);

            _cocRequiredNote = string.Format("This defect created for {0} may require class/flag approval. Work on this defect cannot be reported until clarification on approval is provided by the office.", !string.IsNullOrWhiteSpace(sharedObject.ComponentName) ? sharedObject.ComponentName : sharedObject.SystemAreaName);
            RaisePropertyChanged(() => CocRequiredNote);
            SharedObject.SetCocRequired();
            // The class/flag approval option is enabled only with the named security permission,
            // and only for a new defect or an existing one that has no COC record id (DwcId).
            if ((SharedObject != null && string.IsNullOrWhiteSpace(SharedObject.DwoId) || (!string.IsNullOrWhiteSpace(SharedObject.DwoId) && string.IsNullOrWhiteSpace(SharedObject.DwcId))) && VMService.ModuleService.GetSecurityKey("DefectManager", "D3164ABA-1F3A-44BD-BF20-02F40CF9B277").Permission)
            {
                _isEnableCocRequired = true;
                RaisePropertyChanged(() => IsEnableCocRequired);
            }

            // A defect already flagged as needing a COC is also marked as a regulatory authority
            // item. That mark turns the reschedule rules off below and in the due-date lookup.
            if (sharedObject != null && sharedObject.IsCocRequired)
            {
                sharedObject.IsRegulatoryAuthority = true;
            }

            if (string.IsNullOrWhiteSpace(SharedObject.DwoId) )
            {
                // For a new defect the rule flag is set now: a regulatory authority item gets
                // false, anything else true. SetupData sets it for existing defects.
                CheckCanApplyRescheduleRulesForCoc(sharedObject.IsRegulatoryAuthority);
            }

            ChangeSystemAreaComponentLabel = SharedObject.GuaranteeClaimRequired ? "Change Component" : "Change System Area / Component";

            // Seeds the action-taken list from the entity. The list's date is the latest action
            // date, or today when there are none. Existing actions also switch the panel to
            // Actions unless defect causes are shown.
            if (ActionList == null)
            {
                DateTime? date = null;
                if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.ActionTaken != null && SharedObject.Entity.ActionTaken.Any())
                {
                    date = SharedObject.Entity.ActionTaken.Max(x => x.Date);
                    ActionList = new ActionTakenCollectionViewModel(navigationContext, date ?? DateTime.Now.Date, SharedObject.Entity.ActionTaken, _userId);
                    ShowActions = !ShowDefectCauses;
                }
                else
                {
                    ActionList = new ActionTakenCollectionViewModel(navigationContext, date ?? DateTime.Now.Date, null, _userId);

                }
            }

            // Every current action item reports property changes to RaiseCommandChanged. Items
            // added later are not subscribed by this line.
            ActionList.ToList().ForEach(x => x.PropertyChanged += ActionListPropertyChanged);

            // Backing fields are filled directly so the setters do not write the same values back
            // into SharedObject or re-run the due-date rule. Hours and minutes go through their
            // setters, which also raises their change events.
            _defectName = _sharedObject.DefectName;
            _proposedStartDate = _sharedObject.ProposedStartDate;
            _estimatedCompletionDate = _sharedObject.EstimatedCompletionDate;
            _foundDate = _sharedObject.FoundDate;
            _defectDescription = _sharedObject.DefectDescription;
            _yardGuaranteeClaimNumber = _sharedObject.YardGuaranteeClaimNumber;
            _siteTypeId = _sharedObject.SiteTypeId;
            _staffTypeId = _sharedObject.StaffTypeId;
            _priorityId = _sharedObject.PriorityId;
            _categoryId = _sharedObject.CategoryId;
            _guaranteeClaimRequired = _sharedObject.GuaranteeClaimRequired;
            _rnkId = _sharedObject.RnkId;
            _specificAttributeValue = _sharedObject.SpecificAttributeValue;
            _estimatedPeriod = _sharedObject.EstimatedPeriod;
            OffHireHours = _sharedObject.OffHireHours;
            OffHireMins = _sharedObject.OffHireMins;
            _isOffHireRequired = _sharedObject.IsOffHireRequired;
            _offHirePeriodId = _sharedObject.OffHirePeriodId;
            _ntyId = _sharedObject.NtyId;
            _ownerSpecificId = _sharedObject.OwnerSpecificId;

            // The rank lookup reports selections to SelectedRank. For an existing rank id, a
            // placeholder item with just the id and description is preselected.
            sharedObject.RankLookupControl = new RankLookupControlViewModel(NavigationContext, SelectedRank);
            if (!string.IsNullOrWhiteSpace(SharedObject.RnkId))
            {
                sharedObject.RankLookupControl.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse() { RankId = SharedObject.RnkId, RankDescription = SharedObject.RankDescription }, NavigationContext);
            }

            // Both visibility properties are computed in their getters, so they are re-raised once
            // the model and action list are in place.
            RaisePropertyChanged(() => IsActionsVisible);
            RaisePropertyChanged(() => IsRelatedEquipmentSparesVisible);


            // The edit icon must be settled before the editable flag: a new defect (blank DwoId)
            // starts with an editable reported date, while an existing one waits for
            // EditReportedDateCommand.
            ShowEditReportedDateIcon();
            SetReportDateEnablity(SharedObject != null && string.IsNullOrWhiteSpace(SharedObject.DwoId));

            // Validations are registered last, after every field they read has its initial value.
            CreateValidations();
            IsDescriptionSelected = true;

        }

        /// <summary>
        /// Constructor for Design time
        /// </summary>
        public RepairJobDetailsTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "REPAIR/JOB DETAILS", canRemove: true)
        {
            // Design-time data only: outside design mode this constructor leaves the view model
            // empty. The setters below write into the sample SharedObject built first, which the
            // null-unsafe setters require.
            if (IsInDesignMode)
            {
                SharedObject = new DefectWorkOrderViewModel(new Contracts.Custom.DefectManager.DefectWorkOrder(), EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
                {
                    DwoId = "123456",
                    DefectName = "Test Defect",
                    ProposedStartDate = DateTime.Now,
                    EstimatedCompletionDate = DateTime.Now,
                    FoundDate = DateTime.Now,
                    IsCritical = true,
                    DefectDescription = "Test description.",
                    EstimatedCost = 990.0212m,
                    CurrencyCode = "USD",

                    GuaranteeClaimRequired = true,
                    YardGuaranteeClaimNumber = "Test yard guarantee number for the new defect created.",
                    RankDescription = "Fag",
                    EstimatedPeriod = 10,
                    StatusId = EnumsHelper.GetKeyValue(Enums.Vessel.DefectWorkOrderStatus.Reopen)
                };

                DefectName = "Test Defect";
                ProposedStartDate = DateTime.Now;
                EstimatedCompletionDate = DateTime.Now;
                FoundDate = DateTime.Now;
                DefectDescription = "Test description.";
                YardGuaranteeClaimNumber = "Test yard guarantee number for the new defect created.";

                if (string.IsNullOrWhiteSpace(SharedObject.DwoId))
                {
                    if (!SharedObject.GuaranteeClaimRequired)
                    {
                        IsEditableField = true;
                        IsPriorityMandatory = true;
                    }
                    else
                    {
                        IsEditableField = false;
                    }
                }
                else
                {
                    if (!SharedObject.GuaranteeClaimRequired)
                    {
                        IsPriorityMandatory = true;
                    }
                }
                if (SharedObject.GuaranteeClaimRequired)
                {
                    DetailHeader = "Guarantee Claim Details";
                }

                SiteTypeList = new List<DefectWorkOrderAttribute> { new DefectWorkOrderAttribute { AttributeName = "Layover" } };

                SharedObject.SelectedSiteType = SiteTypeList.FirstOrDefault();

                StaffTypeList = new List<DefectWorkOrderAttribute> { new DefectWorkOrderAttribute { AttributeName = "Shore Staff" } };
                SharedObject.SelectedStaffType = StaffTypeList.FirstOrDefault();

                PriorityList = new List<DefectWorkOrderAttribute> { new DefectWorkOrderAttribute { AttributeName = "Recommend Done" } };
                SharedObject.SelectedPriority = PriorityList.FirstOrDefault();

                OffHirePeriodList = new List<DefectWorkOrderAttribute> { new DefectWorkOrderAttribute { DalId = "GLAS00000051", AttributeName = "Hours" } };

                ImpactList = new List<DefectWorkOrderAttribute> { new DefectWorkOrderAttribute { DalId = "GLAS00000048", AttributeName = "Slow Steam" } };
                SharedObject.ImpactId = ImpactList.FirstOrDefault().DalId;

                SharedObject.RankLookupControl = new RankLookupControlViewModel(NavigationContext, null);
                SharedObject.RankLookupControl.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse() { RankDescription = "1st Engg." }, NavigationContext);

                var designActionList = new ActionTakenCollectionViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), default(DateTime?), null, null);
                designActionList.Add(new DefectActionTakenViewModel(new DefectActionTaken()
                {
                    Date = DateTime.Today,
                    ReportedBy = "John Smith",
                    Action = "Item entered"
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
                designActionList.Add(new DefectActionTakenViewModel(new DefectActionTaken()
                {
                    Date = DateTime.Today.AddDays(4),
                    ReportedBy = "Mary Jones",
                    Action = "RL 261 has been raised for the same"
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
                ActionList = designActionList;
            }
        }
        #endregion

        #region Method
        /// <summary>
        /// Callback given to SharedObject. A true argument (a regulatory authority/COC defect)
        /// turns reschedule rules off, false turns them on. The completion date is re-notified so
        /// its validation re-runs against the recomputed due-date rule.
        /// </summary>
        private void CheckCanApplyRescheduleRulesForCoc(bool obj)
        {
            if (obj)
            {
                _isApplyRescheduleRules = false;
            }
            else
            {
                _isApplyRescheduleRules = true;
            }
            RaisePropertyChanged(() => IsApplyRescheduleRules);
            RaisePropertyChanged(() => EstimatedCompletionDate);
            FindApplicableDueDateRule();
        }

        /// <summary>
        /// Loads the reschedule rules for the vessel and, for an existing defect, its DwoId. The
        /// old list is cleared first, so FindApplicableDueDateRule finds no rule while the request
        /// is pending or when it fails.
        /// </summary>
        private async Task GetDefectRescheduleRulesAsync()
        {
            //clear previous data
            RescheduleRules = null;

            //load data with cancellationtoken
            AddIsBusy();
            // A fresh current cancellation token is obtained before the request and passed to it.
            // A cancelled request is swallowed and leaves RescheduleRules null.
            ReleaseCurrentCancelationToken();
            var cancellationtoken = CreateCurrentCancelationToken();

            var request = new DefectRescheduleRulesRequest
            {
                VesselId = _vesselId,
                DwoId = SharedObject != null ? SharedObject.DwoId : null,
                IsAddEditDefect = true
            };

            try
            {
                // A blank vessel id skips the call, so RescheduleRules stays null and the
                // reschedule validation does nothing.
                if (request != null && !string.IsNullOrWhiteSpace(request.VesselId))
                {
                    RescheduleRules = await VMService.DataService.SSDefectManagerAPI.GetDefectRescheduleRules(request, cancellationtoken);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Picks the first reschedule rule matching four facts of the defect: drydock flag,
        /// critical flag, COC flag, and reschedule count. A null IsCritical counts as false and a
        /// null RescheduleCount as 0. The matched rule supplies the validation message and the day
        /// count used for _maxExtensionDate.
        /// </summary>
        private void FindApplicableDueDateRule()
        {
            bool isDefectCritical = false, isCocRequired = false;
            int rescheduleCount = 0;

            DefectRescheduleRulesResponse applicableRule = null;
            if (SharedObject != null)
            {
                isDefectCritical = SharedObject.IsCritical ?? false;
                isCocRequired = SharedObject.IsRegulatoryAuthority;
                rescheduleCount = SharedObject.RescheduleCount ?? 0;
                if (RescheduleRules != null && RescheduleRules.Any())
                {
                    // Example: a critical, non-COC defect planned for drydock with no reschedules
                    // needs a rule with IsPlannedForDryDock true, IsCritical true, IsCOC false and
                    // RescheduleCount 0. Only the first such rule in list order is used.
                    applicableRule = RescheduleRules.FirstOrDefault(x => x.IsPlannedForDryDock == _isCreatedOnDrydock && x.IsCritical == isDefectCritical && x.IsCOC == isCocRequired && x.RescheduleCount == rescheduleCount);
                }
            }

            if (applicableRule != null)
            {
                DueDateDescription = applicableRule.ValidationMessage;
                _numberOfDays = applicableRule.NumberOfdays;
                // When the found date is null, a matched rule updates the message and days but
                // leaves _maxExtensionDate at its previous value.
                if (_foundDate.HasValue)
                {
                    _maxExtensionDate = _foundDate.Value.AddDays(_numberOfDays);
                }
            }
            else
            {
                // With no matching rule, the message and limit are cleared, which switches off the
                // due-date check in the completion date validation.
                DueDateDescription = null;
                _maxExtensionDate = null;
            }

        }
        /// <summary>
        /// Called by the rank lookup control. It sets the rank id and description, then assigns
        /// SelectedResponsibilityRank, whose setter writes the same id again (Set ignores the
        /// repeat) and also copies the department id.
        /// </summary>
        private void SelectedRank(BaseScrollItem<SearchCrewRankResponse> selectedRank)
        {
            if (selectedRank != null && selectedRank.Entity != null)
            {
                RnkId = selectedRank.Entity.RankId;
                SharedObject.RankDescription = selectedRank.Entity.RankDescription;
                SelectedResponsibilityRank = selectedRank;
            }
            else
            {
                RnkId = null;
                SharedObject.RankDescription = null;
                SelectedResponsibilityRank = null;
            }
        }

        /// <summary>
        /// Each rule returns an empty string or null when valid and a message otherwise. Rules read
        /// several properties, which is why related setters raise change events for their
        /// neighbours.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => DefectName,
                                      () => string.IsNullOrWhiteSpace(DefectName) ? "Title cannot be blank." : string.Empty);
            AddPropertyValidation(() => CategoryId,
                                   () => string.IsNullOrWhiteSpace(CategoryId) ? "Category cannot be blank." : string.Empty);
            AddPropertyValidation(() => RnkId,
                                   () => string.IsNullOrWhiteSpace(RnkId) ? "Responsibility cannot be blank." : string.Empty);
            // Blank text gives the blank message. Otherwise the trimmed text must be at least four
            // characters, so "  ab " fails with the length message.
            AddPropertyValidation(() => DefectDescription,
                                  () => string.IsNullOrWhiteSpace(DefectDescription) ? "Description cannot be blank."
                                            : DefectDescription.Trim().Length < 4 ? "Description should be of atleast 4 characters." : string.Empty);
            // Fails only when an owner-specific type is chosen but its value is blank. With no
            // type chosen the rule passes whatever the value.
            AddPropertyValidation(() => SpecificAttributeValue,
                                    () => !(string.IsNullOrWhiteSpace(OwnerSpecificId) || !string.IsNullOrWhiteSpace(SpecificAttributeValue)) ? "Specific attribute number cannot be blank." : string.Empty);

            // With off-hire required, days, hours and minutes all zero or blank give the shared
            // message; otherwise days above 999 fail. For example, 0 days 0 hours 30 minutes
            // passes, and 1000 days fails. When off-hire is not required the rule always passes.
            AddPropertyValidation(() => EstimatedPeriod,
                                   () => IsOffHireRequired && ((EstimatedPeriod.GetValueOrDefault() <= 0) && (OffHireHours.GetValueOrDefault() <= 0) && (OffHireMins.GetValueOrDefault() <= 0))
                                   ? "Estimated period cannot be blank or zero." : !IsOffHireRequired || (IsOffHireRequired && (!EstimatedPeriod.HasValue || EstimatedPeriod.Value <= 999)) ? string.Empty : "Estimated Period Days cannot be greater than 999.");
            // Same shared zero check, then hours must be at most 23, so 24 hours fails even when
            // days are zero.
            AddPropertyValidation(() => OffHireHours,
                                    () => IsOffHireRequired && ((EstimatedPeriod.GetValueOrDefault() <= 0) && (OffHireHours.GetValueOrDefault() <= 0) && (OffHireMins.GetValueOrDefault() <= 0))
                                        ? "Estimated period cannot be blank or zero." : !IsOffHireRequired || (IsOffHireRequired && (!OffHireHours.HasValue || OffHireHours.Value <= 23)) ? string.Empty : "Estimated Period Hours cannot be greater than 23.");
            // Same shared zero check, then minutes must be at most 59.
            AddPropertyValidation(() => OffHireMins,
                                    () => IsOffHireRequired && ((EstimatedPeriod.GetValueOrDefault() <= 0) && (OffHireHours.GetValueOrDefault() <= 0) && (OffHireMins.GetValueOrDefault() <= 0))
                                        ? "Estimated period cannot be blank or zero." : !IsOffHireRequired || (IsOffHireRequired && (!OffHireMins.HasValue || OffHireMins.Value <= 59)) ? string.Empty : "Estimated Period Minutes cannot be greater than 59.");
            // The rule is keyed on NtyId but reads the value from SharedObject.NtyId.
            AddPropertyValidation(() => NtyId,
                                   () => string.IsNullOrWhiteSpace(SharedObject.NtyId) ? "System area cannot be blank." : string.Empty);
            // Order of checks: blank, then later than the start date (skipped for guarantee
            // claims), then later than the completion date. The start date is compared by calendar
            // date, and the completion date is compared with its stored value.
            AddPropertyValidation(() => FoundDate,
                                 () => !FoundDate.HasValue ? "Reported date cannot be blank."
                                 : !GuaranteeClaimRequired && (FoundDate != null && ProposedStartDate != null) && FoundDate.Value.Date > ProposedStartDate.Value.Date ? "Reported date cannot be greater than estimate start date."
                                 : (FoundDate != null && EstimatedCompletionDate != null) && FoundDate.Value.Date > EstimatedCompletionDate ? "Reported date cannot be greater than estimate completion date."
                                 : string.Empty);
            // Order of checks: blank, before the reported date, before the start date (not for
            // claims), then the due-date limit. The limit applies only when rules are switched on
            // for the defect, the global setting allows them, rules are loaded, a limit and
            // message exist, and the date is after _maxExtensionDate. It then shows the rule's own
            // message.
            AddPropertyValidation(() => EstimatedCompletionDate,
                                 () => !EstimatedCompletionDate.HasValue ? "Estimate completion date cannot be blank."
                                 : (EstimatedCompletionDate.HasValue && FoundDate.HasValue) && (EstimatedCompletionDate.Value.Date < FoundDate.Value.Date) ? "Estimate completion date cannot be less than reported date."
                                 : !GuaranteeClaimRequired && (EstimatedCompletionDate.HasValue && ProposedStartDate.HasValue) && EstimatedCompletionDate.Value.Date < ProposedStartDate.Value.Date ? "Estimate completion date cannot be less than estimate start date."
                                 : _isApplyRescheduleRules && CanCheckRescheduleRules && (RescheduleRules != null && RescheduleRules.Any()) && (EstimatedCompletionDate.HasValue && _maxExtensionDate.HasValue) && EstimatedCompletionDate.Value > _maxExtensionDate.Value && !string.IsNullOrWhiteSpace(DueDateDescription) ? DueDateDescription
                                 : string.Empty);
            // Planned for, assigned to and priority are mandatory only for non-claim defects.
            // Guarantee claims skip them.
            AddPropertyValidation(() => SiteTypeId,
                                   () => !GuaranteeClaimRequired && (string.IsNullOrWhiteSpace(SiteTypeId)) ? "Planned for cannot be blank." : null);
            AddPropertyValidation(() => StaffTypeId,
                                  () => !GuaranteeClaimRequired && (string.IsNullOrWhiteSpace(StaffTypeId)) ? "Assigned to cannot be blank." : null);
            AddPropertyValidation(() => PriorityId,
                                   () => !GuaranteeClaimRequired && (string.IsNullOrWhiteSpace(PriorityId)) ? "Priority cannot be blank." : null);
            // For non-claim defects the start date must be set and must lie between the reported
            // date and the completion date, inclusive, compared by calendar date.
            AddPropertyValidation(() => ProposedStartDate,
                                 () => !GuaranteeClaimRequired && (ProposedStartDate == null) ? "Estimate start date cannot be blank."
                                 : !GuaranteeClaimRequired && (ProposedStartDate != null && FoundDate != null) && ProposedStartDate.Value.Date < FoundDate.Value.Date ? "Estimate start date cannot be less than reported date."
                                 : !GuaranteeClaimRequired && (ProposedStartDate != null && EstimatedCompletionDate != null) && ProposedStartDate.Value.Date > EstimatedCompletionDate.Value.Date ? "Estimate start date cannot be greater than estimate completion date."
                                 : null);
        }
        /// <summary>
        /// Handler for the "ChangedSystemArea" message. The dictionary indexer throws if the
        /// "ComponentTreeResponse" key is missing. A value of another type is ignored, and a match
        /// copies the component and category ids into the model.
        /// </summary>
        private void ChangedSystemArea(Dictionary<string, object> parameter)
        {
            if (parameter != null)
            {
                var componentTreeResponse = parameter["ComponentTreeResponse"] as ComponentCategoryTreeResponseViewModel;
                if (componentTreeResponse != null)
                {
                    SharedObject.PtrId = componentTreeResponse.ComponentId;
                    SharedObject.PgrId = componentTreeResponse.CategoryId;
                }
            }
        }
        /// <summary>
        /// Action to change System area
        /// </summary>
        private void ChangeSystemArea()
        {
            // Opens the system area/component tree for this vessel. Guarantee claims pass
            // ComponentSelectionMandatory true, matching the "Change Component" label used for
            // claims.
            var navParam = new Dictionary<string, object>
            {
                { "VesselId", _vesselId },
                { "VesselName", _vesselName },
                { "ChangeSystemArea", true },
                { "ComponentSelectionMandatory",SharedObject.GuaranteeClaimRequired },
                { "SystemAreaOriginModule", EnumsHelper.GetKeyValue(VesselModules.DefectManagement)}
            };

            VMService.ModuleNavigationService.Common.NavigateSystemAreaComponentTreeView(NavigationContext, navParam);
        }

        /// <summary>
        /// Handler for the "ActionAddEditToken" message. It rebuilds the action list from copies of
        /// the current items and then adds or updates the received item. The command-changed chain
        /// runs even when nothing was rebuilt.
        /// </summary>
        private void RefreshActionTakenList(DefectActionTakenViewModel selectedItem)
        {
            if (selectedItem != null && ActionList != null)
            {
                // Each copy wraps the same entity and keeps its SerialNumber, so edits to a copy
                // reach the existing DefectActionTaken objects.
                List<DefectActionTakenViewModel> actions = ActionList.Select(x => new DefectActionTakenViewModel(x.Entity, NavigationContext)
                {
                    SerialNumber = x.SerialNumber
                }).ToList();

                // No serial number and no DatId means a new action. It gets the next serial number
                // and the current user as ReportedBy, and is inserted at the top before the final
                // sort by date.
                if (selectedItem.SerialNumber == null && string.IsNullOrWhiteSpace(selectedItem.DatId))
                {
                    // Max over nullable serials ignores nulls and returns null for an empty list.
                    // For example, serials 1, 3 and 2 give 4, while an empty list gives 1.
                    var serialNumber = actions.Max(x => x.SerialNumber);
                    var srno = serialNumber.HasValue ? (serialNumber + 1) ?? default(int?) : 1;

                    actions.Insert(
                        0,
                        new DefectActionTakenViewModel(NavigationContext)
                        {
                            Date = selectedItem.Date,
                            ReportedBy = _userName,
                            Cleared = selectedItem.Cleared,
                            Action = selectedItem.Action,
                            SerialNumber = srno
                        });
                }
                else
                {
                    // Otherwise the item with the same serial number takes the new date and action
                    // text. If no item has that serial number, FirstOrDefault returns null and the
                    // assignment throws.
                    var selectedItemIndex = actions.FirstOrDefault(x => x.SerialNumber == selectedItem.SerialNumber);
                    selectedItemIndex.Date = selectedItem.Date;
                    selectedItemIndex.Action = selectedItem.Action;
                }

                // The old items are cleaned up and replaced by the copies, newest date first.
                ActionList.CleanupItems();
                ActionList.Clear();
                ActionList.AddRange(actions.OrderByDescending(x => x.Date));
            }
            RaiseCommandChanged();
        }

        /// <summary>
        /// Any property change on an action item runs the same refresh as a list change.
        /// </summary>
        void ActionListPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanged();
        }
        /// <summary>
        /// Central refresh: it recounts non-deleted spares, re-queries the edit reported date
        /// command, and notifies the owner through Onchanged. The command is re-queried only once
        /// it has been created.
        /// </summary>
        private void RaiseCommandChanged()
        {
            SetEquipmentSpareCount();
            if (_editReportedDateCommand != null)
            {
                EditReportedDateCommand.RaiseCanExecuteChanged();
            }
            if (Onchanged != null)
                Onchanged();
        }

        /// <summary>
        /// The count is refreshed only when the spare list has items. Emptying the list leaves the
        /// previous count in place.
        /// </summary>
        private void SetEquipmentSpareCount()
        {
            if (EquipmentSpareList != null && EquipmentSpareList.Any())
            {
                EquipmentSpareList.EquipmentSpareCount = EquipmentSpareList.Count(x => !x.IsDeleted);
            }
        }

        #region Tab Data Logic

        /// <summary>
        /// Method to Set the Tab saveData to ViewModel.
        /// </summary>
        public bool SetSaveData()
        {
            // Resolves the category name from the selected category id, when the loaded
            // CategoryList has a matching DalId.
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.CategoryId) && CategoryList != null && CategoryList.Any(x => x.DalId == SharedObject.CategoryId))
            {
                SharedObject.Category = CategoryList.FirstOrDefault(x => x.DalId == SharedObject.CategoryId).AttributeName;
            }

            // The entity's action-taken list is rebuilt from ActionList each time, so repeated
            // saves do not duplicate entries.
            if (SharedObject != null && SharedObject.Entity != null)
            {
                //Add Action taken
                if (SharedObject.Entity.ActionTaken == null)
                    SharedObject.Entity.ActionTaken = new List<DefectActionTaken>();
                else
                    SharedObject.Entity.ActionTaken.Clear();

                if (ActionList != null)
                {
                    // The second OrderBy replaces the first ordering, so actions end up sorted by
                    // SerialNumber. Because LINQ ordering is stable, entries with equal serial
                    // numbers stay in date order.
                    SharedObject.Entity.ActionTaken.AddRange(ActionList.OrderBy(z => z.Date).OrderBy(y => y.SerialNumber).Select(x => x.Entity).ToList());
                }
                // The entity's off-hire flag is copied from the view model flag at save time.
                SharedObject.Entity.IsOffHire = SharedObject.IsOffHireRequired;

                //OwnerSpecific

                if (SharedObject.Entity.AccessoryWork == null)
                {
                    // With no accessory work list, one entry is created only when both the
                    // owner-specific id and its value are filled in.
                    if (!string.IsNullOrWhiteSpace(SharedObject.OwnerSpecificId) && !string.IsNullOrWhiteSpace(SharedObject.SpecificAttributeValue))
                    {
                        SharedObject.Entity.AccessoryWork = new List<DefectAccessoryWork>();
                        SharedObject.Entity.AccessoryWork.Add(new DefectAccessoryWork()
                        {
                            DalId = SharedObject.OwnerSpecificId,
                            SpecificValue = SharedObject.SpecificAttributeValue
                        });
                    }
                }
                else if (SharedObject.Entity.AccessoryWork.Any())
                {
                    // An existing entry counts as owner-specific when its DalId is a substring of
                    // some DalId in OwnerSpecifics. The first such entry is overwritten with the
                    // current selection, even when that selection is null.
                    if (SharedObject.Entity.AccessoryWork.Any(work => work != null && !string.IsNullOrWhiteSpace(work.DalId) && OwnerSpecifics != null && OwnerSpecifics.Any() && OwnerSpecifics.Any(x => x.DalId.Contains(work.DalId))))
                    {
                        DefectAccessoryWork existingOwnerSpecific = SharedObject.Entity.AccessoryWork.FirstOrDefault(work => work != null && !string.IsNullOrWhiteSpace(work.DalId) && OwnerSpecifics != null && OwnerSpecifics.Any() && OwnerSpecifics.Any(x => x.DalId.Contains(work.DalId)));
                        existingOwnerSpecific.DalId = SharedObject.OwnerSpecificId;
                        existingOwnerSpecific.SpecificValue = SharedObject.SpecificAttributeValue;

                    }
                    else if (!SharedObject.Entity.AccessoryWork.Any(work => work != null && !string.IsNullOrWhiteSpace(work.DalId) && OwnerSpecifics != null && OwnerSpecifics.Any() && OwnerSpecifics.Any(x => x.DalId.Contains(work.DalId))))
                    {
                        // With no owner-specific entry in a non-empty list, a new entry is
                        // appended only when both id and value are filled in. Other accessory work
                        // entries are left untouched.
                        if (!string.IsNullOrWhiteSpace(SharedObject.OwnerSpecificId) && !string.IsNullOrWhiteSpace(SharedObject.SpecificAttributeValue))
                        {
                            SharedObject.Entity.AccessoryWork.Add(new DefectAccessoryWork()
                            {
                                DalId = SharedObject.OwnerSpecificId,
                                SpecificValue = SharedObject.SpecificAttributeValue
                            });
                        }
                    }
                }
                else if (!SharedObject.Entity.AccessoryWork.Any())
                {
                    // An empty but existing list gets the entry added the same way as a missing
                    // list.
                    if (!string.IsNullOrWhiteSpace(SharedObject.OwnerSpecificId) && !string.IsNullOrWhiteSpace(SharedObject.SpecificAttributeValue))
                    {
                        SharedObject.Entity.AccessoryWork.Add(new DefectAccessoryWork()
                        {
                            DalId = SharedObject.OwnerSpecificId,
                            SpecificValue = SharedObject.SpecificAttributeValue
                        });
                    }
                }
            }
            // The method returns true in every case, so in Validate it never blocks the result.
            return true;
        }



        #endregion Tab Data Logic

        #region DataFetching Commands

        /// <summary>
        /// Method to Fetch Static data.
        /// </summary>
        async Task GetDropdownData(CancellationToken token)
        {
            // All seven attribute kinds come from one request. The reply is split by LookupCode,
            // matched against each enum value's description.
            List<DefectWorkOrderAttribute> filters = null;

            List<DefectAttribute> filterRequest = new List<DefectAttribute>();
            filterRequest.Add(DefectAttribute.Category);
            filterRequest.Add(DefectAttribute.SiteType);
            filterRequest.Add(DefectAttribute.StaffType);
            filterRequest.Add(DefectAttribute.Priority);
            filterRequest.Add(DefectAttribute.Impact);
            filterRequest.Add(DefectAttribute.OffHirePeriod);
            filterRequest.Add(DefectAttribute.OwnerSpecific);

            AddIsBusy();
            try
            {
                // A cancelled request leaves filters null, and then none of the lists is replaced.
                filters = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderAttribute(filterRequest, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (filters != null && filters.Any())
            {
                // The Any check skips entries with a blank lookup code, and the Where filter that
                // follows skips entries with a null lookup code.
                if (filters.Any(x => !string.IsNullOrWhiteSpace(x.LookupCode) && x.LookupCode.Equals(DefectAttribute.Category.GetDescription().ToString())))
                {
                    CategoryList = filters.Where(x => x.LookupCode != null && x.LookupCode.Equals(DefectAttribute.Category.GetDescription().ToString())).ToList();
                    // For defects raised from a break-in-passage or port-call event, the category
                    // defaults to the entry named "Repair", but only when none is chosen yet. The
                    // CategoryId setter also writes it to SharedObject.
                    if ((SharedObject.IsFromBreakInPassage || SharedObject.IsFromPortCallEvent))
                    {
                        var repair = CategoryList.FirstOrDefault(x => x.AttributeName == "Repair");
                        if (repair != null && string.IsNullOrWhiteSpace(CategoryId))
                        {
                            CategoryId = repair.DalId;
                        }
                    }
                }
                // Each remaining list is replaced only when the reply contains at least one entry
                // of its kind. Otherwise the previous list, possibly null, stays.
                if (filters.Any(x => !string.IsNullOrWhiteSpace(x.LookupCode) && x.LookupCode.Equals(DefectAttribute.SiteType.GetDescription().ToString())))
                {
                    SiteTypeList = filters.Where(x => x.LookupCode != null && x.LookupCode.Equals(DefectAttribute.SiteType.GetDescription().ToString())).ToList();
                }

                if (filters.Any(x => !string.IsNullOrWhiteSpace(x.LookupCode) && x.LookupCode.Equals(DefectAttribute.StaffType.GetDescription().ToString())))
                {
                    StaffTypeList = filters.Where(x => x.LookupCode != null && x.LookupCode.Equals(DefectAttribute.StaffType.GetDescription().ToString())).ToList();
                }

                if (filters.Any(x => !string.IsNullOrWhiteSpace(x.LookupCode) && x.LookupCode.Equals(DefectAttribute.Priority.GetDescription().ToString())))
                {
                    PriorityList = filters.Where(x => x.LookupCode != null && x.LookupCode.Equals(DefectAttribute.Priority.GetDescription().ToString())).ToList();
                }

                if (filters.Any(x => !string.IsNullOrWhiteSpace(x.LookupCode) && x.LookupCode.Equals(DefectAttribute.Impact.GetDescription().ToString())))
                {
                    ImpactList = filters.Where(x => x.LookupCode != null && x.LookupCode.Equals(DefectAttribute.Impact.GetDescription().ToString())).ToList();
                }

                if (filters.Any(x => !string.IsNullOrWhiteSpace(x.LookupCode) && x.LookupCode.Equals(DefectAttribute.OffHirePeriod.GetDescription().ToString())))
                {
                    OffHirePeriodList = filters.Where(x => x.LookupCode != null && x.LookupCode.Equals(DefectAttribute.OffHirePeriod.GetDescription().ToString())).ToList();
                }

                if (filters.Any(x => !string.IsNullOrWhiteSpace(x.LookupCode) && x.LookupCode.Equals(DefectAttribute.OwnerSpecific.GetDescription().ToString())))
                {
                    OwnerSpecifics = filters.Where(x => x.LookupCode != null && x.LookupCode.Equals(DefectAttribute.OwnerSpecific.GetDescription().ToString())).ToList();
                }
            }
        }

        private async Task GetSystemAreaList(CancellationToken token)
        {
            // Loads all system areas. A cancelled call leaves the previous list.
            AddIsBusy();
            try
            {
                SystemAreaList = await VMService.DataService.VesselServiceCoreAPI.GetSystemArea(token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetSubSystemAreaDetail(string systemAreaId)
        {
            // A new current token is used for the sub-area request. Cancellation is swallowed, and
            // the enabled flag is then set from whatever list is present.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                SubSystemAreaList = await VMService.DataService.VesselServiceCoreAPI.GetSubSystemArea(systemAreaId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // Example: three sub-areas returned give true, while null or an empty list gives
            // false. The read-only property is raised by hand because it has no setter.
            if (SubSystemAreaList != null && SubSystemAreaList.Any())
            {
                _isSubSystemAreaEnabled = true;
                RaisePropertyChanged(() => IsSubSystemAreaEnabled);
            }
            else
            {
                _isSubSystemAreaEnabled = false;
                RaisePropertyChanged(() => IsSubSystemAreaEnabled);
            }
        }

        /// <summary>
        /// Method to Fetch Static data.
        /// </summary>
        async Task GetOffHireTypeList(CancellationToken token)
        {
            // Loads the off-hire type lookup using the shared SetupData token. Cancellation leaves
            // the list unchanged.
            AddIsBusy();
            try
            {
                OffHireTypeList = await VMService.DataService.VesselServiceCoreAPI.GetPosAttributeLookup(new List<PosAttributeLookupCode> { PosAttributeLookupCode.OffhireType }, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion DataFetching Commands
        #region Navigation
        private void NavigateToGuidanceDocument()
        {
            // The guidance document view model is built once on first use with fixed document
            // parameters. Later invocations keep the existing instance until Cleanup disposes it.
            if (GuidanceDocumentDetail == null)
            {
                GuidanceDocumentDetail = new GuidanceDocumentDetailViewModel(NavigationContext, new AttachmentParameters()
                {
                    DocumentSubModule = Enums.Common.SubModule.CBMPmGuidanceDocument,
                    Category = DocumentCategory.DefectAndCondition,
                    SourceId = EnumsHelper.GetKeyValue(DocumentCategoryType.Cbm),
                    DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.Cbm),
                    EtxId = "GLAS00000129"
                });
            }
        }

        #region drydock
        /// <summary>
        /// Called through SharedObject.OnPlannedForTypeChange. A drydock site type starts an
        /// unawaited reload of drydock details, and any other type clears them.
        /// </summary>
        private void SetDryDockDetails()
        {
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.SiteTypeId) && SharedObject.SiteTypeId == EnumsHelper.GetKeyValue(DefectSiteType.Drydock))
            {
                // Here the current token is read rather than created, after the release call.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                var _ = GetDryDockDetailsAsync(false, token);
            }
            else if (DrydockDetail != null)
            {
                DrydockDetail = null;
            }
        }

        /// <summary>
        /// Fetches the latest drydock for the vessel from today's date on. When isInitialLoad is
        /// true the result is dropped unless the defect is already planned for drydock, so
        /// SetupData does not show details for other site types.
        /// </summary>
        private async Task GetDryDockDetailsAsync(bool isInitialLoad, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // A blank vessel id clears the details instead of calling the service.
                    var request = new DrydockDetailRequest { VesselId = _vesselId, FromDate = DateTime.Now.Date };
                    DrydockDetail = await VMService.DataService.DrydockServiceAPI.GetLatestDrydockOnVessel(request, token);
                }
                else
                {
                    DrydockDetail = null;
                }
                if (isInitialLoad)
                {
                    if (SharedObject != null)
                    {
                        if (string.IsNullOrWhiteSpace(SharedObject.SiteTypeId) || SharedObject.SiteTypeId != EnumsHelper.GetKeyValue(DefectSiteType.Drydock))
                        {
                            DrydockDetail = null;
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// NavigateVesselCommand is enabled only while a vessel id is known.
        /// </summary>
        private bool CanNavigateVessel()
        {
            return !string.IsNullOrWhiteSpace(_vesselId);
        }

        private void NavigateVessel()
        {
            // The drydock callout is closed before leaving for the vessel screen.
            IsDryDockCalloutOpen = false;
            VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
        }
        #endregion

        /// <summary>
        /// The actions panel and the defect causes panel are mutually exclusive. Each toggle sets
        /// one flag and clears the other.
        /// </summary>
        private void ToggleDefectCauses()
        {
            ShowActions = false;
            ShowDefectCauses = true;
        }

        private void ToggleActions()
        {
            ShowActions = true;
            ShowDefectCauses = false;
        }

        #region Reported/Found Date
        /// <summary>
        /// Reported-date editing is available exactly when its icon is visible.
        /// </summary>
        private bool CanEditReportedDate()
        {
            return _isEditReportedDateIconVisible;
        }

        private void ShowEditReportedDateIcon()
        {
            // The icon shows only for a saved defect (non-blank DwoId) and a user holding the
            // named permission. RaiseCommandChanged then re-queries the edit command.
            _isEditReportedDateIconVisible = SharedObject != null
                && !string.IsNullOrWhiteSpace(SharedObject.DwoId)
                && VMService.ModuleService.GetSecurityKey("DefectManager", "C8645639-AA55-4AF0-98E7-779AC69E66DA").Permission;

            RaisePropertyChanged(() => IsEditReportedDateIconVisible);
            RaiseCommandChanged();
        }
        private void EditReportedDate()
        {
            // Editing unlocks the reported date and does not lock it again. Only the constructor
            // and this command set the flag.
            SetReportDateEnablity(true);
        }

        private void SetReportDateEnablity(bool isEditable)
        {
            // The property is read-only, so the field is written here and the change raised by
            // hand.
            _reportedDateEditable = isEditable;
            RaisePropertyChanged(() => ReportedDateEditable);
        }
        #endregion

        #endregion DataFetching
        #endregion

        #region Validate
        /// <summary>
        /// Validate call.
        /// </summary>
        public override bool Validate()
        {
            // Off-hire defects must have a linked off-hire incident. Otherwise a warning is shown
            // and the tab fails validation, whatever the field validations say.
            bool result = true;
            if (SharedObject != null)
            {
                if (SharedObject.IsOffHireRequired && SharedObject.LinkedOffhireIncident == null)
                {
                    result = false;
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Offhire incident linking is required.");
                }
            }
            // SetSaveData runs first and returns true, so the entity is updated before
            // base.Validate checks the registered rules. The combined result is stored in
            // IsTabValid.
            return IsTabValid = SetSaveData() && base.Validate() && result;
        }
        #endregion



        #region data
        private async Task SetupData(DefectWorkOrderViewModel sharedObject, bool isGuaranteeClaim)
        {
            // These statements run before the first await, so SharedObject and its
            // GuaranteeClaimRequired flag are in place before the constructor continues.
            SharedObject = sharedObject;
            SetIsCreatedOnDrydock();

            SharedObject.GuaranteeClaimRequired = isGuaranteeClaim;

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Lookups, off-hire types and drydock details load in parallel with one token. System
            // areas load afterwards, before the inspection-detail preset that needs them.
            await Task.WhenAll(GetDropdownData(token), GetOffHireTypeList(token), GetDryDockDetailsAsync(true, token));

            await GetSystemAreaList(token);

            // When opened from an inspection detail, the staff type and system area are preset
            // from the fixed identifiers shown. The reported date keeps the finding's issue date.
            if (_isFromInspectionDetail)
            {
                SharedObject.SetAssingedTo(StaffTypeList.FirstOrDefault(staff => staff.DalId == "GLAS00000007"));
                SelectedSystemArea = SystemAreaList.FirstOrDefault(area => area.Identifier == "OMV002");
            }
            // Repeats the constructor's create/edit decisions once the lookups are loaded. For an
            // existing defect it also sets the reschedule flag: regulatory authority items or
            // defects already rescheduled (count above 0) get false, and others true.
            if (string.IsNullOrWhiteSpace(SharedObject.DwoId))
            {
                if (!SharedObject.GuaranteeClaimRequired)
                {
                    IsEditableField = true;
                    IsPriorityMandatory = true;

                }
                else
                {
                    IsEditableField = false;
                }
            }
            else
            {
                if (!SharedObject.GuaranteeClaimRequired)
                {
                    IsPriorityMandatory = true;
                }
                if (SharedObject.IsRegulatoryAuthority)
                {
                    _isApplyRescheduleRules = false;
                }
                else if (SharedObject.RescheduleCount > 0)
                {
                    _isApplyRescheduleRules = false;
                }
                else
                {
                    _isApplyRescheduleRules = true;
                }
                RaisePropertyChanged(() => IsApplyRescheduleRules);
            }

            if (SharedObject.GuaranteeClaimRequired)
            {
                DetailHeader = "Guarantee Claim Details";
            }

            // For an existing defect, the responsibility rank is shown from the stored id and
            // description. The backing field is written directly so RnkId and the model are not
            // rewritten.
            if (!string.IsNullOrWhiteSpace(SharedObject.DwoId))
            {
                _selectedResponsibilityRank = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse
                {
                    RankId = RnkId,
                    RankDescription = SharedObject.RankDescription
                }, NavigationContext);
                RaisePropertyChanged(() => SelectedResponsibilityRank);
            }

            ChangeSystemAreaComponentLabel = SharedObject.GuaranteeClaimRequired ? "Change Component" : "Change System Area / Component";

            // Builds the action list only if the constructor has not already done so. The
            // PropertyChanged subscription below runs either way.
            if (ActionList == null)
            {
                DateTime? date = null;
                if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.ActionTaken != null && SharedObject.Entity.ActionTaken.Any())
                {
                    date = SharedObject.Entity.ActionTaken.Max(x => x.Date);
                    ActionList = new ActionTakenCollectionViewModel(NavigationContext, date ?? DateTime.Now.Date, SharedObject.Entity.ActionTaken, _userId);
                }
                else
                {
                    ActionList = new ActionTakenCollectionViewModel(NavigationContext, date ?? DateTime.Now.Date, null, _userId);

                }
            }
            ActionList.ToList().ForEach(x => x.PropertyChanged += ActionListPropertyChanged);


            // Reschedule rules are fetched only when the global setting allows checking them.
            // Otherwise RescheduleRules stays unloaded and the due-date check is off.
            if (CanCheckRescheduleRules)
            {
                await GetDefectRescheduleRulesAsync();
            }


            if (SharedObject != null)
            {
                // Once the lists are loaded, stored site type, staff type and priority ids are
                // resolved to their list entries, but only where no entry is selected yet. An id
                // missing from the list yields null.
                if (!string.IsNullOrWhiteSpace(SharedObject.SiteTypeId) && SharedObject.SelectedSiteType == null && SiteTypeList != null && SiteTypeList.Any())
                {
                    SharedObject.SelectedSiteType = SiteTypeList.FirstOrDefault(x => x.DalId == SharedObject.SiteTypeId);
                }
                if (!string.IsNullOrWhiteSpace(SharedObject.StaffTypeId) && SharedObject.SelectedStaffType == null && StaffTypeList != null && StaffTypeList.Any())
                {
                    SharedObject.SelectedStaffType = StaffTypeList.FirstOrDefault(x => x.DalId == SharedObject.StaffTypeId);
                }
                if (!string.IsNullOrWhiteSpace(SharedObject.PriorityId) && SharedObject.SelectedPriority == null && PriorityList != null && PriorityList.Any())
                {
                    SharedObject.SelectedPriority = PriorityList.FirstOrDefault(x => x.DalId == SharedObject.PriorityId);
                }
            }
            // The due-date rule and equipment spares are set up last, when reschedule rules and
            // the site type are known.
            FindApplicableDueDateRule();
            InitializationEquipmentSpareList();
        }

        private void InitializationEquipmentSpareList()
        {
            // Created once per tab for the defect's DwoId. Its change event runs
            // RaiseCommandChanged, and Refresh starts its load.
            if (EquipmentSpareList == null && SharedObject != null)
            {
                EquipmentSpareList = new DefectRelatedEquipmentSparesCollectionViewModel(NavigationContext, _sharedObject.DwoId, _vesselId, _vesselName, _sharedObject);
                EquipmentSpareList.OnRaiseCommandChange += RaiseCommandChanged;
                EquipmentSpareList.Refresh();
            }
        }

        public void SaveEquipmentComponentSpare(string dwoId)
        {
            // Saving is started without awaiting it and only when the spare list has items. The
            // caller passes the DwoId the spares are saved against.
            if (EquipmentSpareList != null && EquipmentSpareList.Any())
            {
                var _ = EquipmentSpareList.SaveEquipmentComponentSpare(dwoId);
            }
        }

        private void NavigateToUpdateCoc()
        {
            if (SharedObject != null)
            {
                // Opens the COC screen in view mode with the defect's ids and statuses. The
                // category id is passed as SystemAreaKey, and this tab's ID as ParentId.
                var navParam = new Dictionary<string, object>
                {
                    { "VesselId", _vesselId},
                    { "ParentId", base.ID},
                    { "VesselName", _vesselName },
                    { "SystemAreaKey", SharedObject.CategoryId},
                    { "ComponentId", SharedObject.PtrId },
                    { "DefectWorkOrderId", SharedObject.DwoId },
                    { "DefectCOCId", SharedObject.DwcId},
                    { "ParentComponentIdKey", null},
                    { "IsViewMode", true },
                    {"Status",SharedObject.DalIdCOCStatus },
                    {"FlagStatus", SharedObject.DalIdFlagStatus }
                };

                VMService.ModuleNavigationService.DefectManager.NavigateUpdateDefectCOC(NavigationContext, navParam);
            }
        }

        private void SetCocRequiredFlag(bool isRegulatoryAuthority)
        {
            // Handler for the "SetIsCocRequiredFlag" message. It sets the regulatory authority
            // flag on the model without re-running the due-date rule.
            SharedObject.IsRegulatoryAuthority = isRegulatoryAuthority;
        }

        private void SetIsCreatedOnDrydock()
        {
            // Sets the drydock flag only for the drydock site type key, then re-runs the due-date
            // rule, since rules are matched on this flag.
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.SiteTypeId) && SharedObject.SiteTypeId == EnumsHelper.GetKeyValue(DefectSiteType.Drydock))
            {
                _isCreatedOnDrydock = true;
            }
            else
            {
                _isCreatedOnDrydock = false;
            }
            FindApplicableDueDateRule();
        }
        #endregion

        #region Dispose

        public override void Cleanup()
        {
            // Unregisters the same three token-bound handlers registered in the constructor, so
            // later messages no longer reach this disposed tab.
            Messenger.Default.Unregister<Dictionary<string, object>>(this, "ChangedSystemArea", ChangedSystemArea);
            Messenger.Default.Unregister<DefectActionTakenViewModel>(this, "ActionAddEditToken", RefreshActionTakenList);
            Messenger.Default.Unregister<bool>(this, "SetIsCocRequiredFlag", SetCocRequiredFlag);
            if (_changeSystemAreaCommand != null)
            {
                _changeSystemAreaCommand = null;
            }
            // Child view models get their own Cleanup before being dropped. Plain lists are
            // cleared and nulled through their setters, which raise change events.
            if (ActionList != null)
            {
                ActionList.Cleanup();
                ActionList = null;
            }
            if (Onchanged != null)
            {
                Onchanged = null;
            }
            if (ImpactList != null)
            {
                ImpactList.Clear();
                ImpactList = null;
            }
            if (PriorityList != null)
            {
                PriorityList.Clear();
                PriorityList = null;
            }
            if (StaffTypeList != null)
            {
                StaffTypeList.Clear();
                StaffTypeList = null;
            }
            if (CategoryList != null)
            {
                CategoryList.Clear();
                CategoryList = null;
            }
            if (SiteTypeList != null)
            {
                SiteTypeList.Clear();
                SiteTypeList = null;
            }
            if (OffHirePeriodList != null)
            {
                OffHirePeriodList.Clear();
                OffHirePeriodList = null;
            }
            if (OwnerSpecifics != null)
            {
                OwnerSpecifics.Clear();
                OwnerSpecifics = null;
            }
            if (SystemAreaList != null)
            {
                SystemAreaList.Clear();
                SystemAreaList = null;
            }
            if (SubSystemAreaList != null)
            {
                SubSystemAreaList.Clear();
                SubSystemAreaList = null;
            }
            if (SelectedSystemArea != null)
            {
                SelectedSystemArea = null;
            }
            if (SelectedResponsibilityRank != null)
            {
                SelectedResponsibilityRank.Cleanup();
                SelectedResponsibilityRank = null;
            }
            if (_offHireTypeList != null)
            {
                _offHireTypeList.Clear();
                _offHireTypeList = null;
            }

            if (_rescheduleRules != null)
            {
                _rescheduleRules = null;
            }

            if (DrydockDetail != null)
            {
                DrydockDetail = null;
            }
            if (GuidanceDocumentDetail != null)
            {
                GuidanceDocumentDetail.Cleanup();
                GuidanceDocumentDetail = null;
            }

            // The spare list's dirty state is cleared before its Cleanup.
            if (_equipmentSpareList != null)
            {
                _equipmentSpareList.ClearIsDirty();
                _equipmentSpareList.Cleanup();
                _equipmentSpareList = null;
            }

            // Cached commands are dropped, and base.Cleanup runs last, after this tab's own
            // resources are released.
            _navigateToUpdateCocCommand = null;
            _navigateToGuidanceDocumentCommand = null;
            _navigateVesselCommand = null;
            _toggleActionsCommand = null;
            _toggleDefectCausesCommand = null;
            _editReportedDateCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
