/*
 * Wraps a WorkPlanningDetailResponse entity as a bindable view model for one job's details. Each
 * entity field is a property that writes through to the entity, marks it dirty on a real change
 * and notifies bindings, while selection and display state is kept in private backing fields.
 * Every constructor runs OnInitialised, which derives the selected crew id, the
 * performing-authority display name, the risk colour and the work-order flag from the loaded
 * entity, then registers the property validations. Some field changes call owner-supplied
 * callbacks (sim-ops check, bookmark-section check, required-links change) so the owning screen
 * can react. SetRequiredLinks turns true checklist answers into a deduplicated list of required
 * links, and ExecuteSave posts the entity to the work-planning API and copies the returned PpwId
 * back when a result comes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Newtonsoft.Json;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    public partial class WorkPlanningDetailResponseViewModel : BaseEntityWrapper<WorkPlanningDetailResponse>
    {

        /// <summary>
        /// Callbacks wired by the owning screen. Each one is invoked with a null check, so leaving
        /// any of them unset is allowed.
        /// </summary>
        public Action RaiseExternalChanges;
        /// <summary>
        /// Called after a real PlanDate change and after a newly selected performing authority has
        /// been copied into the entity fields. When it is null, the call is skipped.
        /// </summary>
        public Action CheckSimOpsAction;
        /// <summary>
        /// Called once at the end of a SetRequiredLinks rebuild, and only when ChecklistCollection
        /// had items, so the owner reads a finished RequiredLinks list.
        /// </summary>
        public Action OnRequiredLinksChanged;
        /// <summary>
        /// Invoked whenever a field that affects the bookmarked section changes, so the owner can
        /// re-evaluate that section.
        /// </summary>
        public Action CheckBookmarkSectionIsValid;

        #region Backing  Fields
        /// <summary>
        /// Backing fields for the business properties below. These values live only in the view
        /// model and are not stored on the entity. The exceptions are SelectedLocation and
        /// SelectedPerformingAuthority, whose setters copy values into entity fields.
        /// </summary>
        private string _selectedCrewId;
        private WorkPlanningLocationDetailViewModel _selectedLocation;
        private CertifiedCrewListResponseViewModel _selectedPerformingAuthority;
        private SpecialisedObservableCollection<WorkPlanningRequirementLinkSummary> _requiredLinks;
        private SpecialisedObservableCollection<WorkPlanningChecklistResponseViewModel> _checklistCollection;
        private List<LinkedWorkPlanningEPermitResponse> _linkedPermits;
        private string _performingAuthorityFullName;
        private string _riskColor;
        private bool _isWorkOrder;
        private string _newCrewId;
        private string _previousPpwId;
        private bool _isCopy;
        private string _componentId;
        private bool _isValidateCrewMeetingDate;
        #endregion

        #region Entity Properties
        /// <summary>
        /// All entity-backed properties follow one pattern. With no Entity, the getter returns null
        /// or the default value and the setter does nothing. The Changing hook may replace the
        /// value before it is compared. The entity is written, marked dirty and its Changed hook
        /// called only when the value differs. PropertyChanged is raised in both cases.
        /// </summary>
        public string PpwId
        {
            // Reading before an entity is attached yields null. OnInitialised treats that the same
            // as a job that has not been saved yet, so no crew is preselected.
            get
            {
                return Entity == null ? null : Entity.PpwId;
            }
            set
            {
                // Without an entity the assignment is dropped without notice: the hooks do not run
                // and no PropertyChanged is raised, so a binding keeps showing null.
                if (Entity != null)
                {
                    // The hook receives the value by ref, so the comparison and the write use
                    // whatever value it leaves.
                    OnPpwIdChanging(ref value);
                    // object.Equals compares strings by value and case. For example, "A" to "a"
                    // counts as a change, and so does null to an empty string; assigning the same
                    // text again does not.
                    if (!object.Equals(Entity.PpwId, value))
                    {
                        Entity.PpwId = value;
                        // Only a real change reaches this point. For example, when ExecuteSave
                        // copies back the same PpwId the entity already held, the dirty state
                        // stays as it was.
                        AddConditionalIsDirty();

                        OnPpwIdChanged();
                    }
                    // This is raised even when the value was unchanged, so bindings refresh after
                    // the hook has adjusted the input.
                    RaisePropertyChanged(() => this.PpwId);
                }
            }
        }

        public string VesselId
        {
            get
            {
                return Entity == null ? null : Entity.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();

                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string SourceId
        {
            get
            {
                return Entity == null ? null : Entity.SourceId;
            }
            set
            {
                if (Entity != null)
                {
                    OnSourceIdChanging(ref value);
                    if (!object.Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();

                        OnSourceIdChanged();
                    }
                    RaisePropertyChanged(() => this.SourceId);
                }
            }
        }

        public string SourceHistoryId
        {
            get
            {
                return Entity == null ? null : Entity.SourceHistoryId;
            }
            set
            {
                if (Entity != null)
                {
                    OnSourceHistoryIdChanging(ref value);
                    if (!object.Equals(Entity.SourceHistoryId, value))
                    {
                        Entity.SourceHistoryId = value;
                        AddConditionalIsDirty();

                        OnSourceHistoryIdChanged();
                    }
                    RaisePropertyChanged(() => this.SourceHistoryId);
                }
            }
        }
        
        /// <summary>
        /// Mandatory. CreateValidations and ValidateJobDetailsSection both treat null, empty or
        /// whitespace-only text such as "  " as blank. A real change also triggers the
        /// bookmark-section callback through OnTaskNameChanged.
        /// </summary>
        public string TaskName
        {
            get
            {
                return Entity == null ? null : Entity.TaskName;
            }
            set
            {
                if (Entity != null)
                {
                    OnTaskNameChanging(ref value);
                    if (!object.Equals(Entity.TaskName, value))
                    {
                        Entity.TaskName = value;
                        AddConditionalIsDirty();

                        OnTaskNameChanged();
                    }
                    RaisePropertyChanged(() => this.TaskName);
                }
            }
        }
        
        /// <summary>
        /// Compared including its time of day. A value that differs only in the hour counts as a
        /// change, so it marks the job dirty and reruns the sim-ops and bookmark callbacks. The
        /// crew meeting rule, by contrast, compares only the calendar day.
        /// </summary>
        public DateTime? PlanDate
        {
            get
            {
                return Entity == null ? null : Entity.PlanDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnPlanDateChanging(ref value);
                    // Nullable dates compare by value. Going from null to a date, or from a date
                    // back to null, both count as changes and run OnPlanDateChanged.
                    if (!object.Equals(Entity.PlanDate, value))
                    {
                        Entity.PlanDate = value;
                        AddConditionalIsDirty();

                        OnPlanDateChanged();
                    }
                    RaisePropertyChanged(() => this.PlanDate);
                }
            }
        }

        /// <summary>
        /// Has no validation rule and no change callback in this class, unlike PlanDate and
        /// EstimatedCompletionDate.
        /// </summary>
        public DateTime? ToDate
        {
            get
            {
                return Entity == null ? null : Entity.ToDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnToDateChanging(ref value);
                    if (!object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();

                        OnToDateChanged();
                    }
                    RaisePropertyChanged(() => this.ToDate);
                }
            }
        }

        /// <summary>
        /// Optional. When it is null, both the comparison with the plan date and the upper bound on
        /// the crew meeting date are skipped, so those rules pass.
        /// </summary>
        public DateTime? EstimatedCompletionDate
        {
            get
            {
                return Entity == null ? null : Entity.EstimatedCompletionDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnEstimatedCompletionDateChanging(ref value);
                    if (!object.Equals(Entity.EstimatedCompletionDate, value))
                    {
                        Entity.EstimatedCompletionDate = value;
                        AddConditionalIsDirty();

                        OnEstimatedCompletionDateChanged();
                    }
                    RaisePropertyChanged(() => this.EstimatedCompletionDate);
                }
            }
        }
        
        /// <summary>
        /// Preferred source for SelectedCrewId in OnInitialised. ResponsibleCrewIdTp is used
        /// instead only when this is null, empty or whitespace.
        /// </summary>
        public string ResponsibleCrewId
        {
            get
            {
                return Entity == null ? null : Entity.ResponsibleCrewId;
            }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleCrewIdChanging(ref value);
                    if (!object.Equals(Entity.ResponsibleCrewId, value))
                    {
                        Entity.ResponsibleCrewId = value;
                        AddConditionalIsDirty();

                        OnResponsibleCrewIdChanged();
                    }
                    RaisePropertyChanged(() => this.ResponsibleCrewId);
                }
            }
        }

        /// <summary>
        /// Fallback crew id. For example, with ResponsibleCrewId blank and ResponsibleCrewIdTp
        /// "T1", a job that has a PpwId starts with SelectedCrewId "T1".
        /// </summary>
        public string ResponsibleCrewIdTp
        {
            get
            {
                return Entity == null ? null : Entity.ResponsibleCrewIdTp;
            }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleCrewIdTpChanging(ref value);
                    if (!object.Equals(Entity.ResponsibleCrewIdTp, value))
                    {
                        Entity.ResponsibleCrewIdTp = value;
                        AddConditionalIsDirty();

                        OnResponsibleCrewIdTpChanged();
                    }
                    RaisePropertyChanged(() => this.ResponsibleCrewIdTp);
                }
            }
        }

        /// <summary>
        /// The responsible crew name and rank fields are plain pass-through values. Nothing in this
        /// class combines them into a display name, unlike the performing-authority forename and
        /// surname.
        /// </summary>
        public string ResponsibleCrewForename
        {
            get
            {
                return Entity == null ? null : Entity.ResponsibleCrewForename;
            }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleCrewForenameChanging(ref value);
                    if (!object.Equals(Entity.ResponsibleCrewForename, value))
                    {
                        Entity.ResponsibleCrewForename = value;
                        AddConditionalIsDirty();

                        OnResponsibleCrewForenameChanged();
                    }
                    RaisePropertyChanged(() => this.ResponsibleCrewForename);
                }
            }
        }

        public string ResponsibleCrewMiddlename
        {
            get
            {
                return Entity == null ? null : Entity.ResponsibleCrewMiddlename;
            }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleCrewMiddlenameChanging(ref value);
                    if (!object.Equals(Entity.ResponsibleCrewMiddlename, value))
                    {
                        Entity.ResponsibleCrewMiddlename = value;
                        AddConditionalIsDirty();

                        OnResponsibleCrewMiddlenameChanged();
                    }
                    RaisePropertyChanged(() => this.ResponsibleCrewMiddlename);
                }
            }
        }

        public string ResponsibleCrewSurname
        {
            get
            {
                return Entity == null ? null : Entity.ResponsibleCrewSurname;
            }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleCrewSurnameChanging(ref value);
                    if (!object.Equals(Entity.ResponsibleCrewSurname, value))
                    {
                        Entity.ResponsibleCrewSurname = value;
                        AddConditionalIsDirty();

                        OnResponsibleCrewSurnameChanged();
                    }
                    RaisePropertyChanged(() => this.ResponsibleCrewSurname);
                }
            }
        }
        
        public string ResponsibleRankId
        {
            get
            {
                return Entity == null ? null : Entity.ResponsibleRankId;
            }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleRankIdChanging(ref value);
                    if (!object.Equals(Entity.ResponsibleRankId, value))
                    {
                        Entity.ResponsibleRankId = value;
                        AddConditionalIsDirty();

                        OnResponsibleRankIdChanged();
                    }
                    RaisePropertyChanged(() => this.ResponsibleRankId);
                }
            }
        }

        public string ResponsibleRank
        {
            get
            {
                return Entity == null ? null : Entity.ResponsibleRank;
            }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleRankChanging(ref value);
                    if (!object.Equals(Entity.ResponsibleRank, value))
                    {
                        Entity.ResponsibleRank = value;
                        AddConditionalIsDirty();

                        OnResponsibleRankChanged();
                    }
                    RaisePropertyChanged(() => this.ResponsibleRank);
                }
            }
        }

        public string ResponsibleRankShortCode
        {
            get
            {
                return Entity == null ? null : Entity.ResponsibleRankShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleRankShortCodeChanging(ref value);
                    if (!object.Equals(Entity.ResponsibleRankShortCode, value))
                    {
                        Entity.ResponsibleRankShortCode = value;
                        AddConditionalIsDirty();

                        OnResponsibleRankShortCodeChanged();
                    }
                    RaisePropertyChanged(() => this.ResponsibleRankShortCode);
                }
            }
        }
        
        /// <summary>
        /// Department id, name and short code are stored independently; setting one does not update
        /// the other two.
        /// </summary>
        public string DepartmentId
        {
            get
            {
                return Entity == null ? null : Entity.DepartmentId;
            }
            set
            {
                if (Entity != null)
                {
                    OnDepartmentIdChanging(ref value);
                    if (!object.Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();

                        OnDepartmentIdChanged();
                    }
                    RaisePropertyChanged(() => this.DepartmentId);
                }
            }
        }

        public string DepartmentName
        {
            get
            {
                return Entity == null ? null : Entity.DepartmentName;
            }
            set
            {
                if (Entity != null)
                {
                    OnDepartmentNameChanging(ref value);
                    if (!object.Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();

                        OnDepartmentNameChanged();
                    }
                    RaisePropertyChanged(() => this.DepartmentName);
                }
            }
        }

        public string DepartmentShortCode
        {
            get
            {
                return Entity == null ? null : Entity.DepartmentShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    OnDepartmentShortCodeChanging(ref value);
                    if (!object.Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();

                        OnDepartmentShortCodeChanged();
                    }
                    RaisePropertyChanged(() => this.DepartmentShortCode);
                }
            }
        }
        
        /// <summary>
        /// Whether a blank description is accepted depends on IsWorkOrder. It passes for a work
        /// order and fails otherwise, both in the property rule and in ValidateJobDetailsSection.
        /// </summary>
        public string TaskDescription
        {
            get
            {
                return Entity == null ? null : Entity.TaskDescription;
            }
            set
            {
                if (Entity != null)
                {
                    OnTaskDescriptionChanging(ref value);
                    if (!object.Equals(Entity.TaskDescription, value))
                    {
                        Entity.TaskDescription = value;
                        AddConditionalIsDirty();

                        OnTaskDescriptionChanged();
                    }
                    RaisePropertyChanged(() => this.TaskDescription);
                }
            }
        }
        
        /// <summary>
        /// OnInitialised compares this with the key of WorkPlanningSource.WorkOrder to set
        /// IsWorkOrder. String == is ordinal and case-sensitive, so only an exact match makes the
        /// job a work order.
        /// </summary>
        public string SourceTypeId
        {
            get
            {
                return Entity == null ? null : Entity.SourceTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    OnSourceTypeIdChanging(ref value);
                    if (!object.Equals(Entity.SourceTypeId, value))
                    {
                        Entity.SourceTypeId = value;
                        AddConditionalIsDirty();

                        OnSourceTypeIdChanged();
                    }
                    RaisePropertyChanged(() => this.SourceTypeId);
                }
            }
        }

        public string SourceType
        {
            get
            {
                return Entity == null ? null : Entity.SourceType;
            }
            set
            {
                if (Entity != null)
                {
                    OnSourceTypeChanging(ref value);
                    if (!object.Equals(Entity.SourceType, value))
                    {
                        Entity.SourceType = value;
                        AddConditionalIsDirty();

                        OnSourceTypeChanged();
                    }
                    RaisePropertyChanged(() => this.SourceType);
                }
            }
        }

        public string StatusId
        {
            get
            {
                return Entity == null ? null : Entity.StatusId;
            }
            set
            {
                if (Entity != null)
                {
                    OnStatusIdChanging(ref value);
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();

                        OnStatusIdChanged();
                    }
                    RaisePropertyChanged(() => this.StatusId);
                }
            }
        }

        public string StatusDescription
        {
            get
            {
                return Entity == null ? null : Entity.StatusDescription;
            }
            set
            {
                if (Entity != null)
                {
                    OnStatusDescriptionChanging(ref value);
                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();

                        OnStatusDescriptionChanged();
                    }
                    RaisePropertyChanged(() => this.StatusDescription);
                }
            }
        }

        /// <summary>
        /// Reads false when there is no entity, the same as a not-deleted job.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    // Boxed bools compare by value, so only a real flip between true and false
                    // marks the entity dirty and calls OnIsDeletedChanged.
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();

                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        /// <summary>
        /// Not read by SetRequiredLinks. Only IsJsaMapped feeds the JSA link's mapped state.
        /// </summary>
        public bool IsJsaRequired
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsJsaRequired;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsJsaRequiredChanging(ref value);
                    if (!object.Equals(Entity.IsJsaRequired, value))
                    {
                        Entity.IsJsaRequired = value;
                        AddConditionalIsDirty();

                        OnIsJsaRequiredChanged();
                    }
                    RaisePropertyChanged(() => this.IsJsaRequired);
                }
            }
        }

        /// <summary>
        /// Read when a JSA-required checklist attribute adds its link, so the value at the time
        /// SetRequiredLinks runs is copied into that link. A later change here leaves the existing
        /// link as it is until the list is rebuilt.
        /// </summary>
        public bool IsJsaMapped
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsJsaMapped;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsJsaMappedChanging(ref value);
                    if (!object.Equals(Entity.IsJsaMapped, value))
                    {
                        Entity.IsJsaMapped = value;
                        AddConditionalIsDirty();

                        OnIsJsaMappedChanged();
                    }
                    RaisePropertyChanged(() => this.IsJsaMapped);
                }
            }
        }

        /// <summary>
        /// Not written by SetRequiredLinks, even when permit links are added from the checklist.
        /// </summary>
        public bool IsPermitRequired
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsPermitRequired;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsPermitRequiredChanging(ref value);
                    if (!object.Equals(Entity.IsPermitRequired, value))
                    {
                        Entity.IsPermitRequired = value;
                        AddConditionalIsDirty();

                        OnIsPermitRequiredChanged();
                    }
                    RaisePropertyChanged(() => this.IsPermitRequired);
                }
            }
        }

        public bool IsPermitMapped
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsPermitMapped;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsPermitMappedChanging(ref value);
                    if (!object.Equals(Entity.IsPermitMapped, value))
                    {
                        Entity.IsPermitMapped = value;
                        AddConditionalIsDirty();

                        OnIsPermitMappedChanged();
                    }
                    RaisePropertyChanged(() => this.IsPermitMapped);
                }
            }
        }

        /// <summary>
        /// This is the only required flag that SetRequiredLinks writes. It is set to true when the
        /// automatic HSE link is added for a job that is not a work order. An HSE link that comes
        /// from a checklist attribute leaves this flag alone.
        /// </summary>
        public bool IsHseRequired
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsHseRequired;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsHseRequiredChanging(ref value);
                    if (!object.Equals(Entity.IsHseRequired, value))
                    {
                        Entity.IsHseRequired = value;
                        AddConditionalIsDirty();

                        OnIsHseRequiredChanged();
                    }
                    RaisePropertyChanged(() => this.IsHseRequired);
                }
            }
        }

        /// <summary>
        /// Used both for the checklist-driven HSE link and for the automatic one, so the two ways
        /// of getting an HSE link show the same mapped state.
        /// </summary>
        public bool IsHseMapped
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsHseMapped;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsHseMappedChanging(ref value);
                    if (!object.Equals(Entity.IsHseMapped, value))
                    {
                        Entity.IsHseMapped = value;
                        AddConditionalIsDirty();

                        OnIsHseMappedChanged();
                    }
                    RaisePropertyChanged(() => this.IsHseMapped);
                }
            }
        }

        public bool IsMocRequired
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsMocRequired;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsMocRequiredChanging(ref value);
                    if (!object.Equals(Entity.IsMocRequired, value))
                    {
                        Entity.IsMocRequired = value;
                        AddConditionalIsDirty();

                        OnIsMocRequiredChanged();
                    }
                    RaisePropertyChanged(() => this.IsMocRequired);
                }
            }
        }

        public bool IsMocMapped
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsMocMapped;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsMocMappedChanging(ref value);
                    if (!object.Equals(Entity.IsMocMapped, value))
                    {
                        Entity.IsMocMapped = value;
                        AddConditionalIsDirty();

                        OnIsMocMappedChanged();
                    }
                    RaisePropertyChanged(() => this.IsMocMapped);
                }
            }
        }
        

        /// <summary>
        /// Filled from the selected crew member's CrewId, or set to null when the selection is
        /// cleared.
        /// </summary>
        public string PerformingAuthorityCrwId
        {
            get
            {
                return Entity == null ? null : Entity.PerformingAuthorityCrwId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPerformingAuthorityCrwIdChanging(ref value);
                    if (!object.Equals(Entity.PerformingAuthorityCrwId, value))
                    {
                        Entity.PerformingAuthorityCrwId = value;
                        AddConditionalIsDirty();

                        OnPerformingAuthorityCrwIdChanged();
                    }
                    RaisePropertyChanged(() => this.PerformingAuthorityCrwId);
                }
            }
        }

        /// <summary>
        /// Receives CrewIdTemp from the selection alongside CrewId. Each is copied as it is,
        /// including null.
        /// </summary>
        public string PerformingAuthorityCrwIdTp
        {
            get
            {
                return Entity == null ? null : Entity.PerformingAuthorityCrwIdTp;
            }
            set
            {
                if (Entity != null)
                {
                    OnPerformingAuthorityCrwIdTpChanging(ref value);
                    if (!object.Equals(Entity.PerformingAuthorityCrwIdTp, value))
                    {
                        Entity.PerformingAuthorityCrwIdTp = value;
                        AddConditionalIsDirty();

                        OnPerformingAuthorityCrwIdTpChanged();
                    }
                    RaisePropertyChanged(() => this.PerformingAuthorityCrwIdTp);
                }
            }
        }

        public string PerformingAuthorityForename
        {
            get
            {
                return Entity == null ? null : Entity.PerformingAuthorityForename;
            }
            set
            {
                if (Entity != null)
                {
                    OnPerformingAuthorityForenameChanging(ref value);
                    if (!object.Equals(Entity.PerformingAuthorityForename, value))
                    {
                        Entity.PerformingAuthorityForename = value;
                        AddConditionalIsDirty();

                        OnPerformingAuthorityForenameChanged();
                    }
                    RaisePropertyChanged(() => this.PerformingAuthorityForename);
                }
            }
        }

        /// <summary>
        /// Not part of PerformingAuthorityFullName, which OnInitialised builds from the forename
        /// and surname only.
        /// </summary>
        public string PerformingAuthorityMiddlename
        {
            get
            {
                return Entity == null ? null : Entity.PerformingAuthorityMiddlename;
            }
            set
            {
                if (Entity != null)
                {
                    OnPerformingAuthorityMiddlenameChanging(ref value);
                    if (!object.Equals(Entity.PerformingAuthorityMiddlename, value))
                    {
                        Entity.PerformingAuthorityMiddlename = value;
                        AddConditionalIsDirty();

                        OnPerformingAuthorityMiddlenameChanged();
                    }
                    RaisePropertyChanged(() => this.PerformingAuthorityMiddlename);
                }
            }
        }

        public string PerformingAuthoritySurname
        {
            get
            {
                return Entity == null ? null : Entity.PerformingAuthoritySurname;
            }
            set
            {
                if (Entity != null)
                {
                    OnPerformingAuthoritySurnameChanging(ref value);
                    if (!object.Equals(Entity.PerformingAuthoritySurname, value))
                    {
                        Entity.PerformingAuthoritySurname = value;
                        AddConditionalIsDirty();

                        OnPerformingAuthoritySurnameChanged();
                    }
                    RaisePropertyChanged(() => this.PerformingAuthoritySurname);
                }
            }
        }

        public string PerformingAuthorityRnkId
        {
            get
            {
                return Entity == null ? null : Entity.PerformingAuthorityRnkId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPerformingAuthorityRnkIdChanging(ref value);
                    if (!object.Equals(Entity.PerformingAuthorityRnkId, value))
                    {
                        Entity.PerformingAuthorityRnkId = value;
                        AddConditionalIsDirty();

                        OnPerformingAuthorityRnkIdChanged();
                    }
                    RaisePropertyChanged(() => this.PerformingAuthorityRnkId);
                }
            }
        }

        public string PerformingAuthorityRnkShortCode
        {
            get
            {
                return Entity == null ? null : Entity.PerformingAuthorityRnkShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    OnPerformingAuthorityRnkShortCodeChanging(ref value);
                    if (!object.Equals(Entity.PerformingAuthorityRnkShortCode, value))
                    {
                        Entity.PerformingAuthorityRnkShortCode = value;
                        AddConditionalIsDirty();

                        OnPerformingAuthorityRnkShortCodeChanged();
                    }
                    RaisePropertyChanged(() => this.PerformingAuthorityRnkShortCode);
                }
            }
        }

        public string PerformingAuthorityRank
        {
            get
            {
                return Entity == null ? null : Entity.PerformingAuthorityRank;
            }
            set
            {
                if (Entity != null)
                {
                    OnPerformingAuthorityRankChanging(ref value);
                    if (!object.Equals(Entity.PerformingAuthorityRank, value))
                    {
                        Entity.PerformingAuthorityRank = value;
                        AddConditionalIsDirty();

                        OnPerformingAuthorityRankChanged();
                    }
                    RaisePropertyChanged(() => this.PerformingAuthorityRank);
                }
            }
        }

        /// <summary>
        /// Written by SelectedLocation from its PigId. Assigning LocationId directly does not
        /// change SelectedLocation, so the two can hold different locations.
        /// </summary>
        public string LocationId
        {
            get
            {
                return Entity == null ? null : Entity.LocationId;
            }
            set
            {
                if (Entity != null)
                {
                    OnLocationIdChanging(ref value);
                    if (!object.Equals(Entity.LocationId, value))
                    {
                        Entity.LocationId = value;
                        AddConditionalIsDirty();

                        OnLocationIdChanged();
                    }
                    RaisePropertyChanged(() => this.LocationId);
                }
            }
        }

        /// <summary>
        /// Null when there is no entity or no factor has been set.
        /// </summary>
        public int? MaxRiskFactor
        {
            get
            {
                return Entity == null ? null : Entity.MaxRiskFactor;
            }
            set
            {
                if (Entity != null)
                {
                    OnMaxRiskFactorChanging(ref value);
                    // For a nullable int, null to 0 counts as a change, because a set value of 0
                    // differs from no value.
                    if (!object.Equals(Entity.MaxRiskFactor, value))
                    {
                        Entity.MaxRiskFactor = value;
                        AddConditionalIsDirty();

                        OnMaxRiskFactorChanged();
                    }
                    RaisePropertyChanged(() => this.MaxRiskFactor);
                }
            }
        }

        public string JobNumber
        {
            get
            {
                return Entity == null ? null : Entity.JobNumber;
            }
            set
            {
                if (Entity != null)
                {
                    OnJobNumberChanging(ref value);
                    if (!object.Equals(Entity.JobNumber, value))
                    {
                        Entity.JobNumber = value;
                        AddConditionalIsDirty();

                        OnJobNumberChanged();
                    }
                    RaisePropertyChanged(() => this.JobNumber);
                }
            }
        }

        public bool IsDraftMode
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsDraftMode;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsDraftModeChanging(ref value);
                    if (!object.Equals(Entity.IsDraftMode, value))
                    {
                        Entity.IsDraftMode = value;
                        AddConditionalIsDirty();

                        OnIsDraftModeChanged();
                    }
                    RaisePropertyChanged(() => this.IsDraftMode);
                }
            }
        }

        public DateTime? ActualStartDate
        {
            get
            {
                return Entity == null ? null : Entity.ActualStartDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnActualStartDateChanging(ref value);
                    if (!object.Equals(Entity.ActualStartDate, value))
                    {
                        Entity.ActualStartDate = value;
                        AddConditionalIsDirty();

                        OnActualStartDateChanged();
                    }
                    RaisePropertyChanged(() => this.ActualStartDate);
                }
            }
        }

        public DateTime? ActualCompletionDate
        {
            get
            {
                return Entity == null ? null : Entity.ActualCompletionDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnActualCompletionDateChanging(ref value);
                    if (!object.Equals(Entity.ActualCompletionDate, value))
                    {
                        Entity.ActualCompletionDate = value;
                        AddConditionalIsDirty();

                        OnActualCompletionDateChanged();
                    }
                    RaisePropertyChanged(() => this.ActualCompletionDate);
                }
            }
        }

        public string MlaIdRiskFactor
        {
            get
            {
                return Entity == null ? null : Entity.MlaIdRiskFactor;
            }
            set
            {
                if (Entity != null)
                {
                    OnMlaIdRiskFactorChanging(ref value);
                    if (!object.Equals(Entity.MlaIdRiskFactor, value))
                    {
                        Entity.MlaIdRiskFactor = value;
                        AddConditionalIsDirty();

                        OnMlaIdRiskFactorChanged();
                    }
                    RaisePropertyChanged(() => this.MlaIdRiskFactor);
                }
            }
        }

        public string RiskFactorName
        {
            get
            {
                return Entity == null ? null : Entity.RiskFactorName;
            }
            set
            {
                if (Entity != null)
                {
                    OnRiskFactorNameChanging(ref value);
                    if (!object.Equals(Entity.RiskFactorName, value))
                    {
                        Entity.RiskFactorName = value;
                        AddConditionalIsDirty();

                        OnRiskFactorNameChanged();
                    }
                    RaisePropertyChanged(() => this.RiskFactorName);
                }
            }
        }

        /// <summary>
        /// JSON text that is parsed only once, in OnInitialised. Assigning new details afterwards
        /// leaves RiskColor unchanged.
        /// </summary>
        public string RiskFactorDetails
        {
            get
            {
                return Entity == null ? null : Entity.RiskFactorDetails;
            }
            set
            {
                if (Entity != null)
                {
                    OnRiskFactorDetailsChanging(ref value);
                    if (!object.Equals(Entity.RiskFactorDetails, value))
                    {
                        Entity.RiskFactorDetails = value;
                        AddConditionalIsDirty();

                        OnRiskFactorDetailsChanged();
                    }
                    RaisePropertyChanged(() => this.RiskFactorDetails);
                }
            }
        }

        /// <summary>
        /// RiskFactor must be set for OnInitialised to read RiskColor from RiskFactorDetails.
        /// </summary>
        public int? RiskFactor
        {
            get
            {
                return Entity == null ? null : Entity.RiskFactor;
            }
            set
            {
                if (Entity != null)
                {
                    OnRiskFactorChanging(ref value);
                    if (!object.Equals(Entity.RiskFactor, value))
                    {
                        Entity.RiskFactor = value;
                        AddConditionalIsDirty();

                        OnRiskFactorChanged();
                    }
                    RaisePropertyChanged(() => this.RiskFactor);
                }
            }
        }

        public string LinkedJsaId
        {
            get
            {
                return Entity == null ? null : Entity.LinkedJsaId;
            }
            set
            {
                if (Entity != null)
                {
                    OnLinkedJsaIdChanging(ref value);
                    if (!object.Equals(Entity.LinkedJsaId, value))
                    {
                        Entity.LinkedJsaId = value;
                        AddConditionalIsDirty();

                        OnLinkedJsaIdChanged();
                    }
                    RaisePropertyChanged(() => this.LinkedJsaId);
                }
            }
        }

        public string StatusColor
        {
            get
            {
                return Entity == null ? null : Entity.StatusColor;
            }
            set
            {
                if (Entity != null)
                {
                    OnStatusColorChanging(ref value);
                    if (!object.Equals(Entity.StatusColor, value))
                    {
                        Entity.StatusColor = value;
                        AddConditionalIsDirty();

                        OnStatusColorChanged();
                    }
                    RaisePropertyChanged(() => this.StatusColor);
                }
            }
        }

        /// <summary>
        /// Stored independently of the comments, user and role fields. Setting it to true does not
        /// fill them.
        /// </summary>
        public bool DutyOfficerInformed
        {
            get
            {
                return Entity == null ? default(bool) : Entity.DutyOfficerInformed;
            }
            set
            {
                if (Entity != null)
                {
                    OnDutyOfficerInformedChanging(ref value);
                    if (!object.Equals(Entity.DutyOfficerInformed, value))
                    {
                        Entity.DutyOfficerInformed = value;
                        AddConditionalIsDirty();

                        OnDutyOfficerInformedChanged();
                    }
                    RaisePropertyChanged(() => this.DutyOfficerInformed);
                }
            }
        }

        public string DutyOfficerInformedComments
        {
            get
            {
                return Entity == null ? null : Entity.DutyOfficerInformedComments;
            }
            set
            {
                if (Entity != null)
                {
                    OnDutyOfficerInformedCommentsChanging(ref value);
                    if (!object.Equals(Entity.DutyOfficerInformedComments, value))
                    {
                        Entity.DutyOfficerInformedComments = value;
                        AddConditionalIsDirty();

                        OnDutyOfficerInformedCommentsChanged();
                    }
                    RaisePropertyChanged(() => this.DutyOfficerInformedComments);
                }
            }
        }

        public string DutyOfficerInformedByUser
        {
            get
            {
                return Entity == null ? null : Entity.DutyOfficerInformedByUser;
            }
            set
            {
                if (Entity != null)
                {
                    OnDutyOfficerInformedByUserChanging(ref value);
                    if (!object.Equals(Entity.DutyOfficerInformedByUser, value))
                    {
                        Entity.DutyOfficerInformedByUser = value;
                        AddConditionalIsDirty();

                        OnDutyOfficerInformedByUserChanged();
                    }
                    RaisePropertyChanged(() => this.DutyOfficerInformedByUser);
                }
            }
        }

        public string DutyOfficerInformedByUserRole
        {
            get
            {
                return Entity == null ? null : Entity.DutyOfficerInformedByUserRole;
            }
            set
            {
                if (Entity != null)
                {
                    OnDutyOfficerInformedByUserRoleChanging(ref value);
                    if (!object.Equals(Entity.DutyOfficerInformedByUserRole, value))
                    {
                        Entity.DutyOfficerInformedByUserRole = value;
                        AddConditionalIsDirty();

                        OnDutyOfficerInformedByUserRoleChanged();
                    }
                    RaisePropertyChanged(() => this.DutyOfficerInformedByUserRole);
                }
            }
        }

        /// <summary>
        /// Checked against PlanDate and EstimatedCompletionDate by calendar day only.
        /// </summary>
        public DateTime? CrewMeetingDate
        {
            get
            {
                return Entity == null ? null : Entity.CrewMeetingDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnCrewMeetingDateChanging(ref value);
                    // The stored value includes the time of day. Changing only the hour still
                    // counts as a change and calls the bookmark callback, even though the
                    // validation rule gives the same result.
                    if (!object.Equals(Entity.CrewMeetingDate, value))
                    {
                        Entity.CrewMeetingDate = value;
                        AddConditionalIsDirty();

                        OnCrewMeetingDateChanged();
                    }
                    RaisePropertyChanged(() => this.CrewMeetingDate);
                }
            }
        }

        public string MlaIdCommunicationProtocol
        {
            get
            {
                return Entity == null ? null : Entity.MlaIdCommunicationProtocol;
            }
            set
            {
                if (Entity != null)
                {
                    OnMlaIdCommunicationProtocolChanging(ref value);
                    if (!object.Equals(Entity.MlaIdCommunicationProtocol, value))
                    {
                        Entity.MlaIdCommunicationProtocol = value;
                        AddConditionalIsDirty();

                        OnMlaIdCommunicationProtocolChanged();
                    }
                    RaisePropertyChanged(() => this.MlaIdCommunicationProtocol);
                }
            }
        }

        public string CommunicationProtocolDesc
        {
            get
            {
                return Entity == null ? null : Entity.CommunicationProtocolDesc;
            }
            set
            {
                if (Entity != null)
                {
                    OnCommunicationProtocolDescChanging(ref value);
                    if (!object.Equals(Entity.CommunicationProtocolDesc, value))
                    {
                        Entity.CommunicationProtocolDesc = value;
                        AddConditionalIsDirty();

                        OnCommunicationProtocolDescChanged();
                    }
                    RaisePropertyChanged(() => this.CommunicationProtocolDesc);
                }
            }
        }

        /// <summary>
        /// No validation rule reads this date. Its only side effect here is the bookmark callback
        /// raised by its Changed hook.
        /// </summary>
        public DateTime? CrewAcknowledgedOn
        {
            get
            {
                return Entity == null ? null : Entity.CrewAcknowledgedOn;
            }
            set
            {
                if (Entity != null)
                {
                    OnCrewAcknowledgedOnChanging(ref value);
                    if (!object.Equals(Entity.CrewAcknowledgedOn, value))
                    {
                        Entity.CrewAcknowledgedOn = value;
                        AddConditionalIsDirty();

                        OnCrewAcknowledgedOnChanged();
                    }
                    RaisePropertyChanged(() => this.CrewAcknowledgedOn);
                }
            }
        }

        /// <summary>
        /// An acknowledgement change can change whether the bookmarked section is valid.
        /// </summary>
        private void OnCrewAcknowledgedOnChanged()
        {
            CheckBookmarkSectionIsValid?.Invoke();
        } 
        #endregion

        #region Business Properties
        /// <summary>
        /// OnInitialised fills this once, by writing the field directly, for jobs that already have
        /// a PpwId. Otherwise it stays null until the owner assigns it.
        /// </summary>
        public string SelectedCrewId
        {
            get { return _selectedCrewId; }
            set
            {
                // Kept separate from ResponsibleCrewId; assigning it does not write the entity.
                Set(() => this.SelectedCrewId, ref _selectedCrewId, value);
            }
        }

        public WorkPlanningLocationDetailViewModel SelectedLocation
        {
            get
            {
                return _selectedLocation;
            }
            set
            {
                // Set returns true only when the selection actually changes, so LocationId is
                // written only then. Clearing the selection writes a null LocationId.
                if (Set(() => SelectedLocation, ref _selectedLocation, value))
                {
                    // For example, choosing a location whose PigId is "P1" sets LocationId to "P1"
                    // and marks the job dirty. Assigning the same instance again does nothing.
                    LocationId = value?.PigId;
                }
            }
        }

        public CertifiedCrewListResponseViewModel SelectedPerformingAuthority
        {
            get { return _selectedPerformingAuthority; }
            set
            {
                // Copies the chosen crew member into the entity fields. The middle name, rank name
                // and rank short code are not touched here, so they keep their previous values.
                if (Set(() => SelectedPerformingAuthority, ref _selectedPerformingAuthority, value))
                {
                    // Each assignment goes through its entity setter, so every field that really
                    // changes marks the job dirty and raises its own notification. Clearing the
                    // selection sets all five fields to null.
                    PerformingAuthorityCrwId = value?.CrewId;
                    PerformingAuthorityRnkId = value?.RankId;
                    PerformingAuthorityCrwIdTp = value?.CrewIdTemp;
                    PerformingAuthorityForename = value?.CrewFirstName;
                    PerformingAuthoritySurname = value?.CrewLastName;
                    // Runs after all the fields are copied, so the sim-ops check sees the new
                    // performing authority.
                    CheckSimOpsAction?.Invoke();
                }
            }
        }

        /// <summary>
        /// Stays null until the first SetRequiredLinks call that finds checklist items. After that
        /// the same instance is reused, so this setter is called only when the list is first
        /// created.
        /// </summary>
        public SpecialisedObservableCollection<WorkPlanningRequirementLinkSummary> RequiredLinks
        {
            get { return _requiredLinks; }
            set
            {
                Set(() => RequiredLinks, ref _requiredLinks, value);
            }
        }

        /// <summary>
        /// Source data for SetRequiredLinks. Assigning a new collection does not rebuild
        /// RequiredLinks by itself, so SetRequiredLinks has to be called afterwards.
        /// </summary>
        public SpecialisedObservableCollection<WorkPlanningChecklistResponseViewModel> ChecklistCollection
        {
            get { return _checklistCollection; }
            set
            {
                Set(() => ChecklistCollection, ref _checklistCollection, value);
            }
        }

        /// <summary>
        /// A plain List, so adding or removing items raises no notification. Only replacing the
        /// whole list through this setter does.
        /// </summary>
        public List<LinkedWorkPlanningEPermitResponse> LinkedPermits
        {
            get { return _linkedPermits; }
            set
            {
                Set(() => LinkedPermits, ref _linkedPermits, value);
            }
        }

        /// <summary>
        /// Normally filled by OnInitialised. Assigning it here changes only the display value, not
        /// the forename or surname fields on the entity.
        /// </summary>
        public string PerformingAuthorityFullName
        {
            get { return _performingAuthorityFullName; }
            set
            {
                Set(() => PerformingAuthorityFullName, ref _performingAuthorityFullName, value);
            }
        }

        /// <summary>
        /// Holds the colour read from RiskFactorDetails. It stays null for a job without a risk
        /// factor or details unless it is assigned through this setter.
        /// </summary>
        public string RiskColor
        {
            get { return _riskColor; }
            set
            {
                Set(() => RiskColor, ref _riskColor, value);
            }
        }

        /// <summary>
        /// Controls three things: the TaskDescription rule, which success message is shown, and
        /// whether SetRequiredLinks adds the automatic HSE link.
        /// </summary>
        public bool IsWorkOrder
        {
            get { return _isWorkOrder; }
            set
            {
                Set(() => IsWorkOrder, ref _isWorkOrder, value);
            }
        }

        public string NewCrewId
        {
            get { return _newCrewId; }
            set
            {
                // NewCrewId drives the performing-authority validation, so the bookmark section is
                // rechecked when it changes.
                if (Set(() => NewCrewId, ref _newCrewId, value))
                {
                    CheckBookmarkSectionIsValid?.Invoke();
                }
            }
        }

        /// <summary>
        /// PreviousPpwId, IsCopy and ComponentId are plain storage. Setting them raises a change
        /// notification but triggers no callback, validation or entity write in this class.
        /// </summary>
        public string PreviousPpwId
        {
            get { return _previousPpwId; }
            set
            {
                Set(() => PreviousPpwId, ref _previousPpwId, value);
            }
        }

        public bool IsCopy
        {
            get { return _isCopy; }
            set
            {
                Set(() => IsCopy, ref _isCopy, value);
            }
        }

        public string ComponentId
        {
            get { return _componentId; }
            set
            {
                Set(() => ComponentId, ref _componentId, value);
            }
        }

        /// <summary>
        /// Changing this does not rerun validation or the bookmark callback. The new setting takes
        /// effect the next time the CrewMeetingDate rule is evaluated.
        /// </summary>
        public bool IsValidateCrewMeetingDate
        {
            get { return _isValidateCrewMeetingDate; }
            set
            {
                Set(() => IsValidateCrewMeetingDate, ref _isValidateCrewMeetingDate, value);
            }
        }

        #endregion

        /// <summary>
        /// OnCreated runs before OnInitialised, so any set-up it does is in place before the
        /// derived values and validations are built.
        /// </summary>
        public WorkPlanningDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty = true) : base(new WorkPlanningDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            // Only this constructor calls OnCreated. The constructors that receive an entity go
            // straight to OnInitialised.
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Behaves the same as the three-argument constructor below with isStartMarkingDirty set to
        /// true: the same base arguments, then OnInitialised.
        /// </summary>
        public WorkPlanningDetailResponseViewModel(WorkPlanningDetailResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Chains to the first constructor, so a new empty entity is created, OnCreated runs and
        /// dirty marking starts on. A call with only a context resolves here rather than to the
        /// overload with an optional parameter, because C# prefers the candidate that needs no
        /// default arguments.
        /// </summary>
        public WorkPlanningDetailResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public WorkPlanningDetailResponseViewModel(WorkPlanningDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// A plan that says whether it was opened from a component; the choice is kept in FromComponent.
        /// </summary>
        public WorkPlanningDetailResponseViewModel(WorkPlanningDetailResponse entity, INavigationContext context, bool isStartMarkingDirty = true, bool fromComponent = false)
            : this(entity, context, isStartMarkingDirty)
        {
            // Set after the chained constructor has already run OnInitialised, so FromComponent
            // still reads false during initialisation and validation set-up. A call that omits
            // fromComponent binds to the three-argument constructor instead, because no default
            // argument is needed there, and FromComponent stays false.
            FromComponent = fromComponent;
        }

        /// <summary>
        /// Whether the plan was opened from a component.
        /// </summary>
        public bool FromComponent { get; }

        /// <summary>
        /// Derives the display-only values from the entity and registers the validations. It is
        /// called once, from the constructor.
        /// </summary>
        private void OnInitialised()
        {
            if (!string.IsNullOrWhiteSpace(this.PpwId))
            {
                // Only for a job that already has a PpwId. The permanent crew id is used when
                // present; otherwise the temporary id is used. The backing field is written
                // directly and then announced. For a new job SelectedCrewId stays unset.
                _selectedCrewId = !string.IsNullOrWhiteSpace(this.ResponsibleCrewId) ? this.ResponsibleCrewId : this.ResponsibleCrewIdTp;
                // Raised by hand because the backing field was written directly, bypassing Set.
                RaisePropertyChanged(() => SelectedCrewId);
            }

            // Builds "Forename, Surname". For example, forename "A" and surname "B" give "A, B". A
            // blank surname leaves just the forename. A null forename with surname "B" gives ",
            // B".
            _performingAuthorityFullName = this.PerformingAuthorityForename;

            if (!string.IsNullOrWhiteSpace(this.PerformingAuthoritySurname))
            {
                _performingAuthorityFullName += ", " + this.PerformingAuthoritySurname;
            }
            // Raised only here. Later edits to the forename or surname, or a new
            // SelectedPerformingAuthority, do not refresh this value.
            RaisePropertyChanged(() => this.PerformingAuthorityFullName);

            // RiskFactorDetails holds JSON for WorkPlanningRiskFactorDetails. RiskColor is read
            // from it only when a risk factor is set and the JSON text is not blank; otherwise
            // RiskColor keeps its previous value.
            if (RiskFactor.HasValue && !string.IsNullOrWhiteSpace(this.RiskFactorDetails))
            {
                var riskFactordata = JsonConvert.DeserializeObject<WorkPlanningRiskFactorDetails>(RiskFactorDetails);
                // Assigned through the property, so the change is announced through Set rather
                // than by writing the field.
                RiskColor = riskFactordata.RiskColor;
            }

            // IsWorkOrder is worked out once, here. A later change to SourceTypeId does not update
            // it.
            this.IsWorkOrder = this.SourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.WorkOrder);
            // The last step of initialisation, so it runs once for each instance.
            this.CreateValidations();
        }

        private void OnTaskNameChanged()
        {
            // Only a real change to the task name reaches here, because the setter calls this hook
            // inside its changed branch.
            this.CheckBookmarkSectionIsValid?.Invoke();
        }

        /// <summary>
        /// The plan date feeds both the sim-ops check and the section validity, so both are rerun.
        /// </summary>
        private void OnPlanDateChanged()
        {
            // Both callbacks run after the new date is stored in the entity, so each of them reads
            // the updated PlanDate.
            this.CheckSimOpsAction?.Invoke();
            CheckBookmarkSectionIsValid?.Invoke();
        }

        /// <summary>
        /// The estimated completion date bounds the crew meeting date, so a change here can change
        /// the section's validity.
        /// </summary>
        private void OnEstimatedCompletionDateChanged()
        {
            this.CheckBookmarkSectionIsValid?.Invoke();
        }

        private void OnTaskDescriptionChanged()
        {
            // Edits that only change whitespace still count as changes and call the callback, even
            // though validation treats whitespace-only text as blank.
            this.CheckBookmarkSectionIsValid?.Invoke();
        }

        /// <summary>
        /// The crew meeting date is checked against both other dates, so the section is rechecked
        /// whenever it changes.
        /// </summary>
        private void OnCrewMeetingDateChanged()
        {
            this.CheckBookmarkSectionIsValid?.Invoke();
        }

        /// <summary>
        /// Each rule is evaluated against the current property values when validation runs, not
        /// when it is registered.
        /// </summary>
        private void CreateValidations()
        {
            this.AddPropertyValidation(() => TaskName,
                () =>
                {
                    // Returns the shared text from Messages, while the other rules in this method
                    // return literal strings.
                    if (string.IsNullOrWhiteSpace(this.TaskName))
                    {
                        return Messages.TaskNameMandatoryMessage;
                    }
                    return null;
                });

            this.AddPropertyValidation(() => PlanDate,
                () =>
                {
                    if (!this.PlanDate.HasValue)
                    {
                        return "Plan date cannot be blank.";
                    }
                    return null;
                });

            // Passes whenever either date is null, so an empty estimated completion date is always
            // accepted by this rule.
            this.AddPropertyValidation(() => EstimatedCompletionDate,
                () =>
                {
                    // This compares full date and time values. A completion on the same day but at
                    // an earlier hour than the plan date fails this rule.
                    if (this.EstimatedCompletionDate.HasValue && this.PlanDate.HasValue && this.EstimatedCompletionDate < this.PlanDate )
                    {
                        return "Estimated completion date cannot be less than plan date.";
                    }
                    return null;
                });

            // The performing authority is validated through NewCrewId, not through
            // PerformingAuthorityCrwId.
            this.AddPropertyValidation(() => NewCrewId,
                () =>
                {
                    // Whitespace-only ids are treated as blank, the same as null or empty.
                    if (string.IsNullOrWhiteSpace(this.NewCrewId))
                    {
                        return "Performing authority cannot be blank.";
                    }

                    return null;
                });

            // The description is mandatory only when the job is not a work order.
            this.AddPropertyValidation(() => TaskDescription,
              () =>
              {
                  if (string.IsNullOrWhiteSpace(this.TaskDescription) && !this.IsWorkOrder)
                  {
                      return "Description cannot be blank.";
                  }

                  return null;
              });

            this.AddPropertyValidation(() => CrewMeetingDate,
                () =>
                {
                    // Only the first rule that fails produces a message. The blank check applies
                    // only while IsValidateCrewMeetingDate is set.
                    if (this.IsValidateCrewMeetingDate && !this.CrewMeetingDate.HasValue)
                    {
                        return string.Format("{0} cannot be blank.", "Crew meeting date");
                    }
                    else if (this.CrewMeetingDate.HasValue && this.PlanDate.HasValue && this.CrewMeetingDate.Value.Date < this.PlanDate.Value.Date)
                    {
                        // For example, a plan date at 14:00 and a crew meeting at 08:00 on the
                        // same day passes, because only .Date is compared. A meeting on the
                        // previous day fails.
                        return "Crew meeting date cannot be less than plan date.";
                    }
                    else if (this.CrewMeetingDate.HasValue && this.EstimatedCompletionDate.HasValue && this.CrewMeetingDate.Value.Date > this.EstimatedCompletionDate.Value.Date)
                    {
                        // Likewise, a meeting on the same day as the estimated completion passes
                        // whatever the times, and one on the next day fails. With
                        // IsValidateCrewMeetingDate false and no meeting date, every branch is
                        // skipped and the rule passes.
                        return "Crew meeting date cannot be greater than estimated completion date.";
                    }

                    return null;
                });
        }

        /// <summary>
        /// The base validation must pass for the method to return true.
        /// </summary>
        public override bool Validate()
        {
            var isValidRequiredLinks = true;
            return base.Validate() && isValidRequiredLinks;
        }

        /// <summary>
        /// The entity sent to the API is the one passed in by the base save flow.
        /// </summary>
        protected override async Task<UpdateResponse<WorkPlanningDetailResponse>> ExecuteSave(WorkPlanningDetailResponse entity, System.Threading.CancellationToken token)
        {
            // Awaited before PpwId is touched, so the write-back happens only after the API call
            // completes.
            var response = await this.VMService.DataService.SSWorkPlanningAPI.SaveWorkPlanningDetail(entity, token);
            // The saved id is written back so that a newly created job behaves as an existing one
            // afterwards. A null response or result leaves PpwId unchanged.
            if (response != null && response.Result != null)
            {
                // Goes through the PpwId setter, so a new id marks the entity dirty and raises
                // PropertyChanged. A null id in a non-null result also replaces the current one.
                this.PpwId = response.Result.PpwId;
            }

            // The response is returned as it was received, including a null one, for the base save
            // flow to handle.
            return response;
        }

        /// <summary>
        /// Creating and saving show the same text. Only the job kind (work order or ad hoc) changes
        /// the message.
        /// </summary>
        protected override string GetSuccessCreateMessage(WorkPlanningDetailResponse entity)
        {
            return this.IsWorkOrder ? "Control Of Work job details saved successfully." : "Adhoc job details saved successfully.";
        }

        protected override string GetSuccessSaveMessage(WorkPlanningDetailResponse entity)
        {
            // Identical to GetSuccessCreateMessage; changing one text without the other would make
            // the create and save messages differ.
            return this.IsWorkOrder ? "Control Of Work job details saved successfully." : "Adhoc job details saved successfully.";
        }

        /// <summary>
        /// Checks the same job-detail rules as the property validations, but only returns a result
        /// and sets no messages. The crew meeting date rules are not included.
        /// </summary>
        public bool ValidateJobDetailsSection()
        {
            // Starts as valid and only ever moves to false. Both checks run even after the first
            // one has failed.
            bool isValid = true;
            // The description is optional for work orders, matching the TaskDescription
            // validation.
            if (string.IsNullOrWhiteSpace(this.TaskName)
                || !this.PlanDate.HasValue
                || string.IsNullOrWhiteSpace(this.NewCrewId)
                || (string.IsNullOrWhiteSpace(this.TaskDescription) && !this.IsWorkOrder))
            {
                // For example, a work order with task name "Lift", a plan date, a NewCrewId and a
                // blank description stays valid. The same job that is not a work order fails here.
                isValid = false;
            }

            // Uses the same full date-and-time comparison as the EstimatedCompletionDate rule, so
            // the two agree. A completion at 09:00 on the plan day with a plan at 10:00 fails
            // both.
            if (this.EstimatedCompletionDate.HasValue && this.PlanDate.HasValue && this.EstimatedCompletionDate < this.PlanDate)
            {
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Rebuilds the required-link list from the checklist answers. When ChecklistCollection is
        /// null or empty, the method returns early: the existing RequiredLinks stays as it is and
        /// OnRequiredLinksChanged is not raised.
        /// </summary>
        public void SetRequiredLinks()
        {
            if (ChecklistCollection != null && ChecklistCollection.Any())
            {
                // The collection is created only on the first call. Later calls empty the existing
                // instance, so anything bound to RequiredLinks keeps the same object.
                if (RequiredLinks == null)
                {
                    RequiredLinks = new SpecialisedObservableCollection<WorkPlanningRequirementLinkSummary>(NavigationContext);
                }
                else
                {
                    RequiredLinks.Cleanup();
                }

                // Only answers that are exactly true count. A false or unanswered (null) question
                // adds no links.
                var checkListCollection = ChecklistCollection.Where(x => x.BooleanAnswer == true);

                // For example, take two true answers: the first carries attributes JSA and A, the
                // second carries A and permit P. They produce links JSA, A and P in that order.
                // For a job that is not a work order, HSE is then appended as a fourth link.
                foreach (var item in checkListCollection)
                {
                    // Items with a null or empty attribute list go straight to their permits.
                    if (item.Entity.Attributes != null && item.Entity.Attributes.Any())
                    {
                        foreach (var attribute in item.Entity.Attributes)
                        {
                            // Links are unique by Identifier across all checklist items. If two
                            // questions carry the same attribute, the first one wins and its
                            // AttributeName is kept.
                            if (!RequiredLinks.Any(x => x.Identifier == attribute.VlkIdAttribute))
                            {
                                var requiredLink = new WorkPlanningRequirementLinkSummary()
                                {
                                    Identifier = attribute.VlkIdAttribute,
                                    RequiredLinkName = attribute.AttributeName
                                };

                                // The mapped state comes from the entity flag for that attribute.
                                // Attributes other than JSA, MOC and HSE are added with IsMapped
                                // left at its default.
                                if (attribute.VlkIdAttribute == EnumsHelper.GetKeyValue(QuestionChecklistAttribute.JSARequired))
                                {
                                    requiredLink.IsMapped = this.IsJsaMapped;
                                }
                                else if (attribute.VlkIdAttribute == EnumsHelper.GetKeyValue(QuestionChecklistAttribute.MOCRequired))
                                {
                                    requiredLink.IsMapped = this.IsMocMapped;
                                }
                                else if (attribute.VlkIdAttribute == EnumsHelper.GetKeyValue(QuestionChecklistAttribute.HSERequired))
                                {
                                    requiredLink.IsMapped = this.IsHseMapped;
                                }

                                RequiredLinks.Add(requiredLink);
                            }
                        }
                    }

                    // Permit links are deduplicated by EPermitId in the same list as the attribute
                    // links. Every permit link gets the single IsPermitMapped flag, so all permits
                    // show the same mapped state.
                    if (item.Entity.RequiredPermits != null && item.Entity.RequiredPermits.Any())
                    {
                        foreach (var permitItem in item.Entity.RequiredPermits)
                        {
                            // Permit ids share the Identifier space with attribute keys, so a
                            // permit whose id equals a key already in the list is not added.
                            if (!RequiredLinks.Any(x => x.Identifier == permitItem.EPermitId))
                            {
                                var requiredLink = new WorkPlanningRequirementLinkSummary()
                                {
                                    Identifier = permitItem.EPermitId,
                                    RequiredLinkName = permitItem.EPermitName,
                                    IsMapped = this.IsPermitMapped
                                };

                                RequiredLinks.Add(requiredLink);
                            }
                        }
                    }
                }

                // Jobs that are not work orders always get an HSE link, even when no true answer
                // asked for one. Work orders only get HSE when a checklist attribute requires it.
                if (!IsWorkOrder && RequiredLinks != null && !RequiredLinks.Any(x => x.Identifier == EnumsHelper.GetKeyValue(QuestionChecklistAttribute.HSERequired)))
                {
                    var requiredLink = new WorkPlanningRequirementLinkSummary()
                    {
                        Identifier = EnumsHelper.GetKeyValue(QuestionChecklistAttribute.HSERequired),
                        RequiredLinkName = "HSE",
                        IsMapped = this.IsHseMapped
                    };

                    // The entity is written directly rather than through the IsHseRequired setter,
                    // so this automatic change on its own does not flag the job as edited, while
                    // edits made earlier keep their dirty state.
                    if (Entity != null)
                    {
                        // Follows the IsHseRequired setter step by step, except for the dirty
                        // marking. The Changing hook may adjust the value, the Changed hook runs
                        // only on a real change, and the notification is raised either way.
                        var isHseRequired = true;
                        OnIsHseRequiredChanging(ref isHseRequired);
                        if (!object.Equals(Entity.IsHseRequired, isHseRequired))
                        {
                            Entity.IsHseRequired = isHseRequired;
                            OnIsHseRequiredChanged();
                        }
                        RaisePropertyChanged(() => this.IsHseRequired);
                    }

                    // Added after the flag is updated, so the list and IsHseRequired agree by the
                    // time the callback fires.
                    RequiredLinks.Add(requiredLink);
                }

                // Raised once, after the whole list has been rebuilt, so listeners never see a
                // partly filled list.
                OnRequiredLinksChanged?.Invoke();
            }
        }

        /// <summary>
        /// Releases the selected location and drops the owner callbacks before the base cleanup
        /// runs. The location field is set to null so it cannot be cleaned up twice.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedLocation != null)
            {
                // Cleaned up before the field is cleared. The SelectedLocation setter is not used,
                // so LocationId on the entity keeps its value.
                _selectedLocation.Cleanup();
                _selectedLocation = null;
            }

            // Without clearing these, the delegates would keep the owner reachable after this view
            // model is discarded.
            RaiseExternalChanges = null;
            CheckSimOpsAction = null;
            OnRequiredLinksChanged = null;
            // Runs last, after this class has released its own references.
            base.Cleanup();
        }
        /// <summary>
        /// Hook declarations called by the entity property setters. Each Changing hook takes the
        /// value by ref. A partial void method that has only this defining declaration does nothing
        /// when called, so these hooks are optional extension points.
        /// </summary>
        partial void OnPpwIdChanging(ref string value);
        partial void OnPpwIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnSourceIdChanging(ref string value);
        partial void OnSourceIdChanged();
        partial void OnSourceHistoryIdChanging(ref string value);
        partial void OnSourceHistoryIdChanged();
        /// <summary>
        /// No OnTaskNameChanged declaration follows. The Changed hooks for TaskName, PlanDate,
        /// EstimatedCompletionDate, TaskDescription, CrewMeetingDate and CrewAcknowledgedOn are
        /// ordinary private methods defined above, so only their Changing hooks are declared here.
        /// </summary>
        partial void OnTaskNameChanging(ref string value);
        partial void OnPlanDateChanging(ref DateTime? value);
        partial void OnToDateChanging(ref DateTime? value);
        partial void OnToDateChanged();
        partial void OnEstimatedCompletionDateChanging(ref DateTime? value);
        partial void OnResponsibleCrewIdChanging(ref string value);
        partial void OnResponsibleCrewIdChanged();
        partial void OnResponsibleCrewIdTpChanging(ref string value);
        partial void OnResponsibleCrewIdTpChanged();
        partial void OnResponsibleCrewForenameChanging(ref string value);
        partial void OnResponsibleCrewForenameChanged();
        partial void OnResponsibleCrewMiddlenameChanging(ref string value);
        partial void OnResponsibleCrewMiddlenameChanged();
        partial void OnResponsibleCrewSurnameChanging(ref string value);
        partial void OnResponsibleCrewSurnameChanged();
        partial void OnResponsibleRankIdChanging(ref string value);
        partial void OnResponsibleRankIdChanged();
        partial void OnResponsibleRankChanging(ref string value);
        partial void OnResponsibleRankChanged();
        partial void OnResponsibleRankShortCodeChanging(ref string value);
        partial void OnResponsibleRankShortCodeChanged();
        partial void OnDepartmentIdChanging(ref string value);
        partial void OnDepartmentIdChanged();
        partial void OnDepartmentNameChanging(ref string value);
        partial void OnDepartmentNameChanged();
        partial void OnDepartmentShortCodeChanging(ref string value);
        partial void OnDepartmentShortCodeChanged();
        partial void OnTaskDescriptionChanging(ref string value);
        partial void OnSourceTypeIdChanging(ref string value);
        partial void OnSourceTypeIdChanged();
        partial void OnSourceTypeChanging(ref string value);
        partial void OnSourceTypeChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnStatusDescriptionChanging(ref string value);
        partial void OnStatusDescriptionChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnIsJsaRequiredChanging(ref bool value);
        partial void OnIsJsaRequiredChanged();
        partial void OnIsJsaMappedChanging(ref bool value);
        partial void OnIsJsaMappedChanged();
        partial void OnIsPermitRequiredChanging(ref bool value);
        partial void OnIsPermitRequiredChanged();
        partial void OnIsPermitMappedChanging(ref bool value);
        partial void OnIsPermitMappedChanged();
        /// <summary>
        /// The IsHseRequired hooks are the only ones that are also called outside a property
        /// setter: SetRequiredLinks calls them when it adds the automatic HSE link.
        /// </summary>
        partial void OnIsHseRequiredChanging(ref bool value);
        partial void OnIsHseRequiredChanged();
        partial void OnIsHseMappedChanging(ref bool value);
        partial void OnIsHseMappedChanged();
        partial void OnIsMocRequiredChanging(ref bool value);
        partial void OnIsMocRequiredChanged();
        partial void OnIsMocMappedChanging(ref bool value);
        partial void OnIsMocMappedChanged();
        partial void OnPerformingAuthorityCrwIdChanging(ref string value);
        partial void OnPerformingAuthorityCrwIdChanged();
        partial void OnPerformingAuthorityCrwIdTpChanging(ref string value);
        partial void OnPerformingAuthorityCrwIdTpChanged();
        partial void OnPerformingAuthorityForenameChanging(ref string value);
        partial void OnPerformingAuthorityForenameChanged();
        partial void OnPerformingAuthorityMiddlenameChanging(ref string value);
        partial void OnPerformingAuthorityMiddlenameChanged();
        partial void OnPerformingAuthoritySurnameChanging(ref string value);
        partial void OnPerformingAuthoritySurnameChanged();
        partial void OnPerformingAuthorityRnkIdChanging(ref string value);
        partial void OnPerformingAuthorityRnkIdChanged();
        partial void OnPerformingAuthorityRnkShortCodeChanging(ref string value);
        partial void OnPerformingAuthorityRnkShortCodeChanged();
        partial void OnPerformingAuthorityRankChanging(ref string value);
        partial void OnPerformingAuthorityRankChanged();
        partial void OnLocationIdChanging(ref string value);
        partial void OnLocationIdChanged();
        partial void OnMaxRiskFactorChanging(ref int? value);
        partial void OnMaxRiskFactorChanged();
        partial void OnJobNumberChanging(ref string value);
        partial void OnJobNumberChanged();
        partial void OnIsDraftModeChanging(ref bool value);
        partial void OnIsDraftModeChanged();
        partial void OnActualStartDateChanging(ref DateTime? value);
        partial void OnActualStartDateChanged();
        partial void OnActualCompletionDateChanging(ref DateTime? value);
        partial void OnActualCompletionDateChanged();
        partial void OnMlaIdRiskFactorChanging(ref string value);
        partial void OnMlaIdRiskFactorChanged();
        partial void OnRiskFactorNameChanging(ref string value);
        partial void OnRiskFactorNameChanged();
        partial void OnRiskFactorDetailsChanging(ref string value);
        partial void OnRiskFactorDetailsChanged();
        partial void OnRiskFactorChanging(ref int? value);
        partial void OnRiskFactorChanged();
        partial void OnLinkedJsaIdChanging(ref string value);
        partial void OnLinkedJsaIdChanged();
        partial void OnStatusColorChanging(ref string value);
        partial void OnStatusColorChanged();
        partial void OnDutyOfficerInformedChanging(ref bool value);
        partial void OnDutyOfficerInformedChanged();
        partial void OnDutyOfficerInformedCommentsChanging(ref string value);
        partial void OnDutyOfficerInformedCommentsChanged();
        partial void OnDutyOfficerInformedByUserChanging(ref string value);
        partial void OnDutyOfficerInformedByUserChanged();
        partial void OnDutyOfficerInformedByUserRoleChanging(ref string value);
        partial void OnDutyOfficerInformedByUserRoleChanged();
        partial void OnCrewMeetingDateChanging(ref DateTime? value);
        partial void OnMlaIdCommunicationProtocolChanging(ref string value);
        partial void OnMlaIdCommunicationProtocolChanged();
        partial void OnCommunicationProtocolDescChanging(ref string value);
        partial void OnCommunicationProtocolDescChanged();
        partial void OnCrewAcknowledgedOnChanging(ref DateTime? value);

        private List<string> _errorList;

        /// <summary>
        /// A plain list of messages. Replacing it through this setter notifies bindings, but adding
        /// or removing entries in the same list does not.
        /// </summary>
        public List<string> ErrorList
        {
            get { return _errorList; }
            set { Set(() => ErrorList, ref _errorList, value); }
        }
    }
}
