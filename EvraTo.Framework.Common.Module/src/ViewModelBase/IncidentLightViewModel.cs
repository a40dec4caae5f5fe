/*
 * Wraps an incident (hazard/occurrence) report entity for editing, passing each field through to
 * the entity while tracking dirty state and raising change notifications. On construction it works
 * out flags from the report type, creates crew and rank lookups, registers validation rules,
 * stamps both dates with the current time and loads a fixed gender list. When the report type or
 * the "not in crew list" choice changes, dependent enable flags are recomputed and the
 * accident-party fields are cleared. Picking a crew member starts an asynchronous detail fetch
 * that fills the party fields. Nullable date mirrors and a public ExternalChanges callback let the
 * owning screen follow date and report-type edits, and Cleanup releases the lookups and detaches
 * that callback.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class IncidentLightViewModel : BaseEntityWrapper<IncidentLight>
    {
        #region Constructor

        /// <summary>
        /// Creates a wrapper around a fresh IncidentLight; isStartMarkingDirty is passed through to
        /// the base unchanged, and OnInitialised then builds lookups, validations and defaults.
        /// </summary>
        public IncidentLightViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new IncidentLight(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity. OnInitialised still runs SetDefaultValues, so IncidentDate and
        /// ReportDate on the passed entity are set to the current time.
        /// </summary>
        public IncidentLightViewModel(IncidentLight entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Fresh entity bound to a vessel. VesselId is assigned after OnInitialised, so it goes
        /// through the VesselId setter and is marked dirty if it differs from the new entity's
        /// value.
        /// </summary>
        public IncidentLightViewModel(INavigationContext context, string vesselId)
            : base(new IncidentLight(), context, true, true)
        {
            OnInitialised();
            VesselId = vesselId;
        }

        #endregion

        #region Events

        /// <summary>
        /// Public multicast callback, invoked through RaiseExternalChanges when the report type or
        /// either nullable date changes; Cleanup sets it to null so subscribers are not kept alive.
        /// </summary>
        public Action ExternalChanges;

        #endregion

        #region Private Fields

        /// <summary>
        /// Nullable mirror of ReportDate for the editor; a non-null value is pushed into
        /// ReportDate, while null leaves ReportDate unchanged and fails validation.
        /// </summary>
        private DateTime? _nullReportDate;
        /// <summary>
        /// Nullable mirror of IncidentDate, handled the same way as _nullReportDate through
        /// OnNullOccuranceDateChanged.
        /// </summary>
        private DateTime? _nullOccuranceDate;
        private bool _workRelatedYes;
        /// <summary>
        /// Set from WorkRelated only in OnInitialised; the WorkRelatedNo setter does not write back
        /// to the entity.
        /// </summary>
        private bool _workRelatedNo;
        private bool _accidentRelatedYes;
        private bool _accidentRelatedNo;
        private bool _createDefect;
        /// <summary>
        /// Component chosen for defect creation, kept on this wrapper and not written to the
        /// entity.
        /// </summary>
        private HierarchyExplorerMappingDetailViewModel _componentToCreateDefect;

        /// <summary>
        /// Worked out by the SelectedVessel setter from the management start and end dates; it has
        /// no public setter.
        /// </summary>
        private bool _isSelectedVesselInManagement;


        private string _vesselName;

        private VesselLookupWrapper _selectedVessel;
        private RankLookupControlViewModel _rankLookup;
        /// <summary>
        /// True only when ReportTypeId equals the CrewRelatedHOC key; recomputed in OnInitialised
        /// and OnReportTypeIdChanged.
        /// </summary>
        private bool _isCrewAccidentReport;
        /// <summary>
        /// True for a crew report where NotInCrewList is false, meaning the crew and rank lookups
        /// are used instead of free entry.
        /// </summary>
        private bool _isCrewRankEnabled;

        private OnBoardCrewLookupControlViewModel _crewLookup;
        /// <summary>
        /// Display crew id: the permanent CrewId if it is set, otherwise the temporary id, and null
        /// when NotInCrewList is true. It is kept here, not on the entity.
        /// </summary>
        private string _newCrewId;
        /// <summary>
        /// True for HazTSOB or Asset reports, or for a crew report with NotInCrewList set, so the
        /// party fields can be typed by hand.
        /// </summary>
        private bool _isAccidentPartyEditable;
        private List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> _genderList;
        /// <summary>
        /// True when the report type is CrewRelatedHOC, Asset or HazTSOB; several validations only
        /// apply while this is set.
        /// </summary>
        private bool _isAccident;
        #endregion
        #region Properties

        /// <summary>
        /// Entity-backed properties from here through IRE_AccidentRelatedToWorkOrder share one
        /// pattern: the getter returns null or default when Entity is null, and the setter does
        /// nothing at all, not even a notification, when Entity is null.
        /// </summary>
        public string ClassificationId
        {
            get
            {
                return Entity?.ClassificationId;
            }

            set
            {
                if (Entity != null)
                {
                    // Only a real change writes the entity, marks it dirty and runs the hook, so
                    // setting the same value again leaves dirty state alone.
                    if (!Equals(Entity.ClassificationId, value))
                    {
                        Entity.ClassificationId = value;

                        AddConditionalIsDirty();

                        OnClassificationIdChanged();
                    }

                    // Raised on every assignment, even when the value did not change, so bindings
                    // refresh either way.
                    RaisePropertyChanged(() => ClassificationId);
                }
            }
        }

        public string Comments
        {
            get
            {
                return Entity?.Comments;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Comments);
                }
            }
        }

        public string Description
        {
            get
            {
                return Entity?.Description;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;

                        AddConditionalIsDirty();

                        // Partial hook; it runs only after the description has actually changed.
                        OnDescriptionChanged();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string EquipmentType
        {
            get
            {
                return Entity?.EquipmentType;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EquipmentType, value))
                    {
                        Entity.EquipmentType = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EquipmentType);
                }
            }
        }

        public string ImrId
        {
            get
            {
                return Entity?.ImrId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ImrId);
                }
            }
        }

        public DateTime IncidentDate
        {
            get
            {
                // Value-type getters fall back to default, DateTime.MinValue here, when no entity
                // is wrapped.
                return Entity == null ? default : Entity.IncidentDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IncidentDate, value))
                    {
                        Entity.IncidentDate = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IncidentDate);
                }
            }
        }

        public DateTime ReportDate
        {
            get
            {
                return Entity == null ? default : Entity.ReportDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportDate, value))
                    {
                        Entity.ReportDate = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReportDate);
                }
            }
        }

        public string ReportTypeId
        {
            get
            {
                return Entity?.ReportTypeId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportTypeId, value))
                    {
                        Entity.ReportTypeId = value;

                        AddConditionalIsDirty();

                        // Runs after the new id is stored, so OnReportTypeIdChanged reads the new
                        // ReportTypeId when it recomputes its flags.
                        OnReportTypeIdChanged();
                    }

                    RaisePropertyChanged(() => ReportTypeId);
                }
            }
        }

        public string SeverityId
        {
            get
            {
                return Entity?.SeverityId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeverityId, value))
                    {
                        Entity.SeverityId = value;

                        AddConditionalIsDirty();

                        OnSeverityIdChanged();
                    }

                    RaisePropertyChanged(() => SeverityId);
                }
            }
        }

        public string UpdatedBy
        {
            get
            {
                return Entity?.UpdatedBy;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        public DateTime UpdatedDate
        {
            get
            {
                return Entity == null ? default : Entity.UpdatedDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedDate, value))
                    {
                        Entity.UpdatedDate = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UpdatedDate);
                }
            }
        }

        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Null means not answered yet; the WorkRelated validation rejects null for crew and asset
        /// reports.
        /// </summary>
        public bool? WorkRelated
        {
            get
            {
                return Entity == null ? default : Entity.WorkRelated;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkRelated, value))
                    {
                        Entity.WorkRelated = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkRelated);
                }
            }
        }

        public bool? IsEquipmentFailure
        {
            get
            {
                return Entity == null ? default : Entity.IsEquipmentFailure;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsEquipmentFailure, value))
                    {
                        Entity.IsEquipmentFailure = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsEquipmentFailure);
                }
            }
        }
        public string CrewId
        {
            get
            {
                return Entity?.CrewId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }
        public string FirstName
        {
            get
            {
                return Entity?.FirstName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FirstName);
                }
            }
        }
        public string LastName
        {
            get
            {
                return Entity?.LastName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastName);
                }
            }
        }
        /// <summary>
        /// Choosing "not in crew list" switches the party fields from lookup-filled to
        /// hand-entered; OnReportTypeIdChanged resets the entity value directly for non-crew
        /// reports, which skips this setter.
        /// </summary>
        public bool NotInCrewList
        {
            get { return Entity != null ? Entity.NotInCrewList : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NotInCrewList, value))
                    {
                        Entity.NotInCrewList = value;

                        AddConditionalIsDirty();

                        // Partial hook, run only after the flag has actually changed.
                        OnNotInCrewListChanged();
                    }

                    RaisePropertyChanged(() => NotInCrewList);
                }
            }
        }
        public string RankId
        {
            get
            {
                return Entity?.RankId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankId);
                }
            }
        }
        public DateTime? DateOfBirth
        {
            get
            {
                return Entity == null ? default : Entity.DateOfBirth;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DateOfBirth, value))
                    {
                        Entity.DateOfBirth = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DateOfBirth);
                }
            }
        }

        public string CrewIdTp
        {
            get
            {
                return Entity?.CrewIdTp;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewIdTp, value))
                    {
                        Entity.CrewIdTp = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewIdTp);
                }
            }
        }
        public string Nationality
        {
            get
            {
                return Entity?.Nationality;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Nationality, value))
                    {
                        Entity.Nationality = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Nationality);
                }
            }
        }
        public string MaritalStatus
        {
            get
            {
                return Entity?.MaritalStatus;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MaritalStatus, value))
                    {
                        Entity.MaritalStatus = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MaritalStatus);
                }
            }
        }
        public string Gender
        {
            get
            {
                return Entity?.Gender;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Gender, value))
                    {
                        Entity.Gender = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Gender);
                }
            }
        }

        public string BookNumber
        {
            get
            {
                return Entity?.BookNumber;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BookNumber, value))
                    {
                        Entity.BookNumber = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BookNumber);
                }
            }
        }
        public string PCN
        {
            get
            {
                return Entity?.PCN;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PCN, value))
                    {
                        Entity.PCN = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PCN);
                }
            }
        }
        public string PassportNumber
        {
            get
            {
                return Entity?.PassportNumber;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PassportNumber, value))
                    {
                        Entity.PassportNumber = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PassportNumber);
                }
            }
        }
        public string Address
        {
            get
            {
                return Entity?.Address;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Address, value))
                    {
                        Entity.Address = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Address);
                }
            }
        }
        public string RankDescription
        {
            get
            {
                return Entity?.RankDescription;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }
        public bool? HasWorkStopped
        {
            get
            {
                return Entity == null ? default : Entity.HasWorkStopped;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HasWorkStopped, value))
                    {
                        Entity.HasWorkStopped = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HasWorkStopped);
                }
            }
        }
        public string ActivityPerformedId
        {
            get
            {
                return Entity?.ActivityPerformedId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActivityPerformedId, value))
                    {
                        Entity.ActivityPerformedId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ActivityPerformedId);
                }
            }
        }
        public string ReportTitle
        {
            get
            {
                return Entity?.ReportTitle;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportTitle, value))
                    {
                        Entity.ReportTitle = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReportTitle);
                }
            }
        }
        public bool? IsBlackoutOccurence
        {
            get
            {
                return Entity == null ? default : Entity.IsBlackoutOccurence;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsBlackoutOccurence, value))
                    {
                        Entity.IsBlackoutOccurence = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsBlackoutOccurence);
                }
            }
        }
        public bool? IsLossOfPropulsion
        {
            get
            {
                return Entity == null ? default : Entity.IsLossOfPropulsion;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsLossOfPropulsion, value))
                    {
                        Entity.IsLossOfPropulsion = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsLossOfPropulsion);
                }
            }
        }
        public bool? IsLossOfManoeuvrability
        {
            get
            {
                return Entity == null ? default : Entity.IsLossOfManoeuvrability;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsLossOfManoeuvrability, value))
                    {
                        Entity.IsLossOfManoeuvrability = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsLossOfManoeuvrability);
                }
            }
        }
        public bool? IsCargoRelated
        {
            get
            {
                return Entity == null ? default : Entity.IsCargoRelated;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCargoRelated, value))
                    {
                        Entity.IsCargoRelated = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCargoRelated);
                }
            }
        }

        public bool? IRE_AccidentRelatedToWorkOrder
        {
            get
            {
                return Entity == null ? default : Entity.IRE_AccidentRelatedToWorkOrder;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IRE_AccidentRelatedToWorkOrder, value))
                    {
                        Entity.IRE_AccidentRelatedToWorkOrder = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IRE_AccidentRelatedToWorkOrder);
                }
            }
        }

        #endregion

        #region Functions
        /// <summary>
        /// Order matters: the report-type flags are set before UpdateAccidentPartyEnability reads
        /// them, and the lookups exist before SetDefaultValues, which only passes the transaction
        /// date to CrewLookup when it is non-null.
        /// </summary>
        private void OnInitialised()
        {
            // Spreads the tri-state WorkRelated into the two radio flags; when it is null both
            // stay false, so neither option shows as selected.
            if (WorkRelated.HasValue)
            {
                _workRelatedYes = Convert.ToBoolean(WorkRelated);
                RaisePropertyChanged(() => WorkRelatedYes);

                _workRelatedNo = !Convert.ToBoolean(WorkRelated);
                RaisePropertyChanged(() => WorkRelatedNo);
            }

            // Compared with the string key of the enum value, so a null or blank ReportTypeId
            // gives false.
            _isCrewAccidentReport = ReportTypeId == EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.CrewRelatedHOC);
            RaisePropertyChanged(() => IsCrewAccidentReport);

            // Crew, asset and HazTSOB reports all count as accidents; any other type, or a null
            // type, leaves the flag false.
            _isAccident = ReportTypeId == EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.CrewRelatedHOC) || ReportTypeId == EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.Asset) || ReportTypeId == EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.HazTSOB);
            RaisePropertyChanged(() => IsAccident);

            // Each lookup gets a callback (SelectedCrewChanged, OnSelectedRankChanged) through
            // which it reports selection changes back into this wrapper.
            CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, SelectedCrewChanged, true);
            RankLookup = new RankLookupControlViewModel(NavigationContext, OnSelectedRankChanged);

            // Validations are registered before defaults are set, so the rules exist when the date
            // mirrors and other fields are first assigned.
            CreateValidations();
            SetDefaultValues();
            GetGenderList();
            UpdateAccidentPartyEnability();
        }
        /// <summary>
        /// Notifies the owner first, then works out the crew and accident flags again from the new
        /// type, resets the party editability and wipes any party data entered under the previous
        /// type.
        /// </summary>
        private void OnReportTypeIdChanged()
        {
            RaiseExternalChanges();

            _isCrewAccidentReport = ReportTypeId == EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.CrewRelatedHOC);
            RaisePropertyChanged(() => IsCrewAccidentReport);

            _isAccident = ReportTypeId == EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.CrewRelatedHOC) || ReportTypeId == EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.Asset) || ReportTypeId == EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.HazTSOB);
            RaisePropertyChanged(() => IsAccident);

            // NotInCrewList only applies to crew reports. The entity field is written directly, so
            // there is no dirty mark, no hook and no NotInCrewList notification.
            if (_isCrewAccidentReport == false)
            {
                Entity.NotInCrewList = false;
            }
            // Editability is recomputed before clearing, and after NotInCrewList has been reset,
            // so both steps use the new state.
            UpdateAccidentPartyEnability();
            ClearAccidentPartyValues();

        }

        /// <summary>
        /// Saving goes straight to the vessel hazocc service; its response, including any failure
        /// it reports, is passed back to the base class unchanged.
        /// </summary>
        protected override async Task<UpdateResponse<IncidentLight>> ExecuteSave(IncidentLight entity, CancellationToken token)
        {
            return await VMService.DataService.VesselHazoccService.SaveIncidentLight(entity, token);
        }

        #region Validation
        /// <summary>
        /// Each rule returns an error message or an empty string for valid. Rules that read other
        /// properties, such as ReportTypeId or NotInCrewList, only give fresh results when the base
        /// class validates them again.
        /// </summary>
        private void CreateValidations()
        {
            // Occurrence date is checked by ValidateOccuranceDate, which also compares it with the
            // report date.
            AddPropertyValidation(() => NullOccuranceDate, ValidateOccuranceDate);

            AddPropertyValidation(() => NullReportDate, () => (!NullReportDate.HasValue) ? "Reported date cannnot be blank." : string.Empty);
            AddPropertyValidation(() => Description, () => string.IsNullOrWhiteSpace(Description) ? "Description cannot be blank." : string.Empty);

            // Work-related must be answered for crew and asset reports; HazTSOB and other types
            // may leave it null.
            AddPropertyValidation(() => WorkRelated, () =>
            {
                if (!string.IsNullOrWhiteSpace(ReportTypeId) && (ReportTypeId == EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.CrewRelatedHOC) || ReportTypeId == EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.Asset)) && !WorkRelated.HasValue)
                {
                    return "Please select whether accident is work related or not.";
                }

                return string.Empty;
            });

            // A crew selection is needed only for a crew accident where the person is taken from
            // the crew list; with NotInCrewList set, the name fields are checked instead.
            AddPropertyValidation(() => NewCrewId, () =>
            {
                if (IsAccident && string.IsNullOrWhiteSpace(NewCrewId) && !NotInCrewList && IsCrewAccidentReport)
                {
                    return "Crew cannot be blank";

                }

                return string.Empty;
            });

            // Names and date of birth are required for every accident type, whether they come from
            // the crew lookup or are typed in.
            AddPropertyValidation(() => FirstName, () =>
            {
                if (IsAccident && string.IsNullOrWhiteSpace(FirstName))
                {
                    return "First name cannot be blank.";

                }

                return string.Empty;
            });

            AddPropertyValidation(() => LastName, () =>
            {
                if (IsAccident && string.IsNullOrWhiteSpace(LastName))
                {
                    return "Last name cannot be blank.";

                }

                return string.Empty;
            });

            AddPropertyValidation(() => DateOfBirth, () =>
            {
                if (IsAccident && !DateOfBirth.HasValue)
                {
                    return "Date of birth cannot be blank.";

                }

                return string.Empty;
            });

            // Rank is required only when the person is entered by hand on a crew report; otherwise
            // it comes from the crew lookup.
            AddPropertyValidation(() => RankId, () =>
            {
                if (IsAccident && !string.IsNullOrWhiteSpace(ReportTypeId) && ReportTypeId == EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.CrewRelatedHOC) && string.IsNullOrWhiteSpace(RankId) && NotInCrewList)
                {
                    return "Rank cannot be blank.";
                }

                return string.Empty;
            });

            AddPropertyValidation(() => ReportTitle, () =>
            {
                if (string.IsNullOrWhiteSpace(ReportTitle))
                {
                    return "Hazocc Report Title cannot be blank.";

                }

                return string.Empty;
            });

            // Asked only when WorkRelated is true; a false or null WorkRelated makes this always
            // valid.
            AddPropertyValidation(() => IRE_AccidentRelatedToWorkOrder, () =>
            {
                if (WorkRelated.HasValue && WorkRelated.Value && !IRE_AccidentRelatedToWorkOrder.HasValue)
                {
                    return "Please select whether accident related to a reported PMS Work Order or not.";
                }

                return string.Empty;
            });
        }

        /// <summary>
        /// Empty is an error; otherwise the time part of the occurrence is dropped before comparing
        /// with the full report timestamp.
        /// </summary>
        private string ValidateOccuranceDate()
        {
            if (!NullOccuranceDate.HasValue)
            {
                return "Occurrence date cannot be blank";
            }

            // Example: occurrence 10 May 15:00 against report 10 May 09:00 becomes 10 May 00:00,
            // which is not greater, so it passes. Occurrence 11 May 00:30 against report 10 May
            // 23:00 becomes 11 May 00:00, which is greater, so it fails. With no report date the
            // check is skipped.
            if (NullReportDate.HasValue && NullOccuranceDate.HasValue && NullOccuranceDate != null && new DateTime(NullOccuranceDate.Value.Year, NullOccuranceDate.Value.Month, NullOccuranceDate.Value.Day) > NullReportDate)
            {
                return "Occurrence date and time cannnot greater than reported date.";
            }

            return string.Empty;
        }

        #endregion

        #region Common methods

        /// <summary>
        /// Sets both entity dates and both nullable mirrors to the current moment, bypassing the
        /// setters so nothing is marked dirty, then raises the notifications by hand.
        /// </summary>
        private void SetDefaultValues()
        {
            if (Entity != null)
            {
                // SpecifyKind keeps the local clock ticks but marks the value Unspecified, so it
                // carries no Local kind.
                Entity.IncidentDate = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
                Entity.ReportDate = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
            }
            // The backing fields are written directly so the Null*Changed handlers, with their
            // AddIsDirty and ExternalChanges calls, do not run during initialisation.
            _nullReportDate = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
            _nullOccuranceDate = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);

            RaisePropertyChanged(() => NullOccuranceDate);
            RaisePropertyChanged(() => NullReportDate);
            RaisePropertyChanged(() => WorkRelated);
            RaisePropertyChanged(() => IncidentDate);
            RaisePropertyChanged(() => ReportDate);

            // The crew lookup is given the incident date with its time removed, as its transaction
            // date.
            if (CrewLookup != null)
            {
                CrewLookup.SelectedTransactionDate = IncidentDate.Date;
            }
        }

        /// <summary>
        /// Invokes every subscriber to ExternalChanges, if there are any.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// A non-null value flows into IncidentDate through its setter. The wrapper is then marked
        /// dirty with AddIsDirty, even when clearing to null left IncidentDate unchanged, and the
        /// owner is notified.
        /// </summary>
        private void OnNullOccuranceDateChanged()
        {
            if (_nullOccuranceDate.HasValue)
            {
                IncidentDate = _nullOccuranceDate.Value;
            }

            AddIsDirty();
            RaiseExternalChanges();
        }

        /// <summary>
        /// Same flow as the occurrence date, for ReportDate.
        /// </summary>
        private void OnNullReportDateChanged()
        {
            if (_nullReportDate.HasValue)
            {
                ReportDate = _nullReportDate.Value;
            }

            AddIsDirty();
            RaiseExternalChanges();
        }

        /// <summary>
        /// Reads _isCrewAccidentReport and NotInCrewList, so it must run after both have been
        /// updated.
        /// </summary>
        private void UpdateAccidentPartyEnability()
        {
            _isAccidentPartyEditable = ReportTypeId == EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.HazTSOB) || ReportTypeId == EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.Asset) || (_isCrewAccidentReport == true && NotInCrewList);
            RaisePropertyChanged(() => IsAccidentPartyEditable);
        }

        /// <summary>
        /// Clears both lookup selections, updates crew/rank enablement and then nulls every party
        /// field.
        /// </summary>
        private void ClearAccidentPartyValues()
        {
            if (CrewLookup != null)
            {
                CrewLookup.SelectedItem = null;
            }
            if (RankLookup != null)
            {
                RankLookup.SelectedItem = null;
            }

            UpdateCrewRankEnability();
            UpdateAccidentPartyDetails();
        }

        /// <summary>
        /// Lookups are enabled only for crew reports where the person comes from the crew list.
        /// </summary>
        private void UpdateCrewRankEnability()
        {
            _isCrewRankEnabled = _isCrewAccidentReport && !NotInCrewList;
            RaisePropertyChanged(() => IsCrewRankEnabled);
        }

        /// <summary>
        /// Goes through the property setters, so each field that actually changes is marked dirty
        /// and notified; NewCrewId only touches its backing field. NotInCrewList is left as it is.
        /// </summary>
        private void UpdateAccidentPartyDetails()
        {
            CrewId = null;
            CrewIdTp = null;
            NewCrewId = null;
            RankId = null;
            FirstName = null;
            LastName = null;
            DateOfBirth = null;
            Gender = null;
            Nationality = null;
            Address = null;
            PCN = null;
            RankDescription = null;
            PassportNumber = null;
            BookNumber = null;
            MaritalStatus = null;

        }
        /// <summary>
        /// A null item or a null entity clears RankId; otherwise the selected rank's id is copied.
        /// </summary>
        private void OnSelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                RankId = selectedItem.Entity.RankId;
            }
            else
            {
                RankId = null;
            }
        }
        /// <summary>
        /// A selection with neither a permanent nor a temporary id counts as cleared and empties
        /// the party fields.
        /// </summary>
        private void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew)
        {
            bool detailFetchRequired = false;
            if (selectedCrew != null && selectedCrew.Entity != null && (!string.IsNullOrWhiteSpace(selectedCrew.Entity.CrewId) || !string.IsNullOrWhiteSpace(selectedCrew.Entity.CrewTempId)))
            {
                // Fetch only when the ids differ from those already stored. For example, picking
                // the crew member already loaded, with the same CrewId and temporary id, starts no
                // request.
                detailFetchRequired = CrewId != selectedCrew.Entity.CrewId || CrewIdTp != selectedCrew.Entity.CrewTempId;
                if (detailFetchRequired)
                {
                    // Fire-and-forget: the task is discarded, so the handler returns at once and
                    // the fields are filled in when the fetch completes.
                    _ = GetCrewDetail(selectedCrew.Entity.CrewId, selectedCrew.Entity.CrewTempId);
                }
            }
            else
            {
                UpdateAccidentPartyDetails();
            }
        }

        /// <summary>
        /// Loads one crew member's details for the current VesselId and copies them onto the party
        /// fields; with no result, or with no ids, the party fields are cleared.
        /// </summary>
        private async Task GetCrewDetail(string crewId, string crewTempId)
        {
            if (!string.IsNullOrWhiteSpace(crewId) || !string.IsNullOrWhiteSpace(crewTempId))
            {
                AddIsBusy();
                // Any earlier pending request is cancelled before a new token is made, so an older
                // fetch cannot finish after a newer selection.
                ReleaseCurrentCancelationToken();

                var token = CreateCurrentCancelationToken();
                VesselCrewMember crewMemberDetails = null;
                // A cancelled fetch is caught here and leaves crewMemberDetails null, which sends
                // control to the branch that clears the party fields; the busy count is always
                // released in finally.
                try
                {
                    crewMemberDetails = await VMService.DataService.VesselServiceCoreAPI.GetOnboardCrewDetailById(new EvraTo.Framework.Common.Model.VesselDetails.GetOnboardCrewDetailByIdRequest()
                    {
                        VesselId = this.VesselId,
                        CrewId = crewId,
                        CrewTempId = crewTempId
                    }, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                if (crewMemberDetails != null)
                {
                    CrewId = crewMemberDetails.CrewId;
                    CrewIdTp = crewMemberDetails.CrwIdTp;
                    // Nested conditional: with NotInCrewList true the result is null; otherwise it
                    // is the permanent CrewId if it is non-blank, else the temporary id CrwIdTp.
                    NewCrewId = !NotInCrewList ? !string.IsNullOrWhiteSpace(crewMemberDetails.CrewId) ? crewMemberDetails.CrewId : crewMemberDetails.CrwIdTp : null;
                    LastName = crewMemberDetails.Surname;
                    FirstName = crewMemberDetails.FirstName;
                    DateOfBirth = crewMemberDetails.DateOfBirth;
                    RankId = crewMemberDetails.RnkId;
                    RankDescription = crewMemberDetails.RankDescription;
                    PCN = crewMemberDetails.PCNNumber;
                    Address = crewMemberDetails.Address;
                    Nationality = crewMemberDetails.NatId;

                    // The returned gender may be a code or a description, so both are matched: "M"
                    // and "Male" both store "M". An unmatched value leaves Gender unchanged.
                    if (GenderList != null)
                    {
                        var gender = GenderList.FirstOrDefault(x => x.Identifier == crewMemberDetails.Gender || x.Description == crewMemberDetails.Gender);
                        if (gender != null)
                        {
                            Gender = gender.Identifier;
                        }
                    }

                    MaritalStatus = crewMemberDetails.MaritalStatus;
                    // Which document field to match depends on the kind of id: permanent crew
                    // match DocId against CrewDocumentType keys, temporary crew match DocTypeId
                    // against COBDocumentTypeEnum keys. Passport and book numbers are only
                    // assigned when a matching document is found.
                    if (crewMemberDetails.Documents != null && crewMemberDetails.Documents.Any())
                    {
                        if (!string.IsNullOrWhiteSpace(CrewId))
                        {
                            var passportNumber = crewMemberDetails.Documents.FirstOrDefault(doc => doc.DocId == EnumsHelper.GetKeyValue<CrewDocumentType>(CrewDocumentType.CrewPassport));
                            if (passportNumber != null)
                            {
                                PassportNumber = passportNumber.Number;
                            }

                            var seamanBookNumber = crewMemberDetails.Documents.FirstOrDefault(doc => doc.DocId == EnumsHelper.GetKeyValue<CrewDocumentType>(CrewDocumentType.CrewSeamanBook));
                            if (seamanBookNumber != null)
                            {
                                BookNumber = seamanBookNumber.Number;
                            }
                        }
                        else if (!string.IsNullOrWhiteSpace(CrewIdTp))
                        {
                            var passportNumber = crewMemberDetails.Documents.FirstOrDefault(doc => doc.DocTypeId == EnumsHelper.GetKeyValue(COBDocumentTypeEnum.Passport));
                            if (passportNumber != null)
                            {
                                PassportNumber = passportNumber.Number;
                            }

                            var seamanBookNumber = crewMemberDetails.Documents.FirstOrDefault(doc => doc.DocTypeId == EnumsHelper.GetKeyValue(COBDocumentTypeEnum.SeamansBook));
                            if (seamanBookNumber != null)
                            {
                                BookNumber = seamanBookNumber.Number;
                            }
                        }
                    }

                    // Shows the fetched rank in the rank lookup by building a selection item from
                    // the crew member's rank id and description.
                    if (RankLookup != null)
                    {
                        RankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>() { Entity = new SearchCrewRankResponse() { RankId = crewMemberDetails.RnkId, RankDescription = crewMemberDetails.RankDescription } };

                    }
                }
                else
                {
                    // No detail came back, from a null result or a cancelled request, so the party
                    // fields are cleared and no stale values remain.
                    UpdateAccidentPartyDetails();
                }
            }
            else
            {
                UpdateAccidentPartyDetails();
            }
        }
        /// <summary>
        /// Builds the two-entry gender list once; later calls keep the existing list. Its
        /// identifiers are what Gender stores.
        /// </summary>
        private void GetGenderList()
        {
            if (GenderList == null)
            {
                GenderList = new List<Lookup>()
                {
                    new Lookup{Description="Male",Identifier="M"},
                    new Lookup{Description="Female",Identifier="F"}
                };
            }
        }
        #endregion
        #endregion

        #region Dispose
        /// <summary>
        /// Cleans up and drops both lookups and the gender list, then detaches ExternalChanges
        /// before the base cleanup, so no callbacks into this wrapper remain.
        /// </summary>
        public override void Cleanup()
        {
            if (_rankLookup != null)
            {
                _rankLookup.Cleanup();
                _rankLookup = null;
            }

            if (_crewLookup != null)
            {
                _crewLookup.Cleanup();
                _crewLookup = null;
            }

            if (_genderList != null)
            {
                _genderList.Clear();
                _genderList = null;
            }
            ExternalChanges = null;
            base.Cleanup();
        }

        #endregion
        /// <summary>
        /// Hooks called from the setters after a real change. Under C# rules, a partial method with
        /// no implementing body does nothing, and calls to it are removed.
        /// </summary>
        partial void OnClassificationIdChanged();
        partial void OnDescriptionChanged();
        partial void OnSeverityIdChanged();
        partial void OnNotInCrewListChanged();

        /// <summary>
        /// Setter that the date editor binds to; Set returns true only when the value actually
        /// changed, and only then does OnNullReportDateChanged run.
        /// </summary>
        public DateTime? NullReportDate
        {
            get { return _nullReportDate; }
            set
            {
                if (Set(() => NullReportDate, ref _nullReportDate, value))
                {
                    OnNullReportDateChanged();
                }
            }
        }

        /// <summary>
        /// Same as NullReportDate; a real change flows into IncidentDate through
        /// OnNullOccuranceDateChanged.
        /// </summary>
        public DateTime? NullOccuranceDate
        {
            get { return _nullOccuranceDate; }
            set
            {
                if (Set(() => NullOccuranceDate, ref _nullOccuranceDate, value))
                {
                    OnNullOccuranceDateChanged();
                }
            }
        }

        /// <summary>
        /// Stores and notifies only; it does not update WorkRelated or WorkRelatedNo.
        /// </summary>
        public bool WorkRelatedYes
        {
            get { return _workRelatedYes; }
            set
            {
                _workRelatedYes = value;
                RaisePropertyChanged(() => WorkRelatedYes);
            }
        }

        public bool WorkRelatedNo
        {
            get { return _workRelatedNo; }
            set
            {
                _workRelatedNo = value;
                RaisePropertyChanged(() => WorkRelatedNo);
            }
        }

        /// <summary>
        /// Assigned once in OnInitialised and set to null in Cleanup; the code null-checks it
        /// before use.
        /// </summary>
        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set
            {
                _rankLookup = value;
                RaisePropertyChanged(() => RankLookup);
            }
        }

        public bool IsCrewAccidentReport
        {
            get { return _isCrewAccidentReport; }
            set
            {
                _isCrewAccidentReport = value;
                RaisePropertyChanged(() => IsCrewAccidentReport);
            }
        }

        public bool IsCrewRankEnabled
        {
            get { return _isCrewRankEnabled; }
            set
            {
                _isCrewRankEnabled = value;
                RaisePropertyChanged(() => IsCrewRankEnabled);
            }
        }

        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set
            {
                _crewLookup = value;
                RaisePropertyChanged(() => CrewLookup);
            }
        }

        /// <summary>
        /// Holds the crew id shown for display and checked by validation; it is never written to
        /// the entity.
        /// </summary>
        public string NewCrewId
        {
            get { return _newCrewId; }
            set
            {
                _newCrewId = value;
                RaisePropertyChanged(() => NewCrewId);
            }
        }

        /// <summary>
        /// Normally worked out by UpdateAccidentPartyEnability; setting it directly is overwritten
        /// the next time that method runs.
        /// </summary>
        public bool IsAccidentPartyEditable
        {
            get { return _isAccidentPartyEditable; }
            set
            {
                _isAccidentPartyEditable = value;
                RaisePropertyChanged(() => IsAccidentPartyEditable);
            }
        }

        public List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> GenderList
        {
            get { return _genderList; }
            set
            {
                _genderList = value;
                RaisePropertyChanged(() => GenderList);
            }
        }

        public bool IsAccident
        {
            get { return _isAccident; }
            set
            {
                _isAccident = value;
                RaisePropertyChanged(() => IsAccident);
            }
        }

        /// <summary>
        /// Uses Set, so it notifies only when the value changes; it is kept here, not on the
        /// entity.
        /// </summary>
        public bool CreateDefect
        {
            get { return _createDefect; }
            set { Set(() => CreateDefect, ref _createDefect, value); }
        }

        public HierarchyExplorerMappingDetailViewModel ComponentToCreateDefect
        {
            get { return _componentToCreateDefect; }
            set { Set(() => ComponentToCreateDefect, ref _componentToCreateDefect, value); }
        }

        /// <summary>
        /// True while the selected vessel's management period covers today; an open start or end
        /// counts as covering it.
        /// </summary>
        public bool IsSelectedVesselInManagement
        {
            get { return _isSelectedVesselInManagement; }
        }

        public string VesselName
        {
            get { return _vesselName; }
        }

        /// <summary>
        /// Selecting a vessel copies its id into the entity (marking it dirty on change), caches
        /// its name and works out the management flag; clearing the selection resets all three.
        /// </summary>
        public VesselLookupWrapper SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                // Follow-up work runs only when the selection actually changes, so selecting the
                // same vessel again does nothing.
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    if (SelectedVessel != null)
                    {
                        VesselId = SelectedVessel.VesselId;
                        _vesselName = SelectedVessel.VesselName;
                        // Dates are compared with their time removed against today. For example, a
                        // start of last month and no end gives true; an end date of yesterday
                        // gives false.
                        _isSelectedVesselInManagement = (!SelectedVessel.ManagementStartDate.HasValue || SelectedVessel.ManagementStartDate.Value.Date <= DateTime.Today)
                            && (!SelectedVessel.ManagementEndDate.HasValue || SelectedVessel.ManagementEndDate.Value.Date >= DateTime.Today);
                    }
                    else
                    {
                        // Clearing the selection also clears VesselId on the entity, through its
                        // setter.
                        VesselId = null;
                        _vesselName = null;
                        _isSelectedVesselInManagement = false;
                    }

                    RaisePropertyChanged(() => VesselName);
                    RaisePropertyChanged(() => IsSelectedVesselInManagement);
                }
            }
        }
    }
}
