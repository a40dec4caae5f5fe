/*
 * Wraps one job history response as a bindable view model, exposing each response field as a
 * property that writes through to the wrapped entity, and adds view-only state derived from those
 * fields. Every constructor path runs OnCreated and then OnInitialised. OnInitialised computes the
 * work-order flag, the JSA, HSE and permit KPI levels, the JSA short code, the e-permit item list,
 * the authority name, the risk colour and the type label, and then clears the dirty mark. Three
 * lazily built commands act on the property values current when they run: one opens the job or
 * plan dialog, one loads call-out details for stop-work, cancelled or rejected jobs, and one opens
 * the links view. The call-out loaders call the same base token and busy methods and store their
 * result in the matching details property, and Cleanup drops the cached commands before the base
 * cleanup runs.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

using Newtonsoft.Json;
using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    public partial class COWJobHistoryDetailResponseViewModel : BaseEntityWrapper<COWJobHistoryDetailResponse>
    {
        /// <summary>
        /// The fields below live in the view model itself rather than in the wrapped entity, so
        /// none of them travels with the entity and none of their setters calls
        /// AddConditionalIsDirty. OnInitialised fills most of them once at construction. The three
        /// details fields are filled later by the call-out loaders, and the command fields are
        /// filled on first access.
        /// </summary>
        private bool _isWorkOrder;
        private string _vesselId;
        /// <summary>
        /// Held only so it can be copied into the navigation request that ViewAdhocJoc builds,
        /// which reads this field directly. No code here assigns it apart from its own property
        /// setter, so the owner must set UserAuthorityDetail before the command runs, or the
        /// request carries null.
        /// </summary>
        private WorkPlanningCurrentUserDetail _userAuthorityDetail;
        /// <summary>
        /// Backing field for the read-only PerformanceAuthority. Only OnInitialised writes it,
        /// composing it from the forename and surname that the entity held at construction.
        /// </summary>
        private string _performanceAuthority;
        private string _riskColor;
        private string _type;
        /// <summary>
        /// The three KPI fields are assigned only inside the branch for their matching required
        /// flag. When the flag is false they keep the KPI enum's default value, whichever member
        /// that is, whatever the mapping flag says.
        /// </summary>
        private KPI _jsaLinkStatusKPI;
        private KPI _hseLinkStatusKPI;
        private KPI _permitLinkStatusKPI;
        private string _linkedJsaStatusShortCode;
        private List<LinkedWorkPlanningEPermitResponseViewModel> _linkedEPermitList;
        /// <summary>
        /// Each details field is reset to null at the start of its loader and filled only when the
        /// service call completes for a non-blank PpwId. A null here can therefore mean not yet
        /// loaded, still loading, cancelled or skipped.
        /// </summary>
        private COWJobStopWorkDetailRes _stopWorkDetails;
        private COWJobCancelDetailRes _cancelWorkDetails;
        private COWJobRejectedDetailRes _rejectedWorkDetails;
        /// <summary>
        /// The command fields are built on first access by the command properties and set back to
        /// null by Cleanup.
        /// </summary>
        private RelayCommand _viewAdhocJobCommand;
        private RelayCommand _showCallOutDetailsCommand;
        private RelayCommand _navigateViewLinksCommand;

        #region Properties

        /// <summary>
        /// OnInitialised computes this by comparing SourceTypeId with the work-order key.
        /// ViewAdhocJoc and NavigateViewLinks read it each time they run, so setting it later
        /// changes which view opens and what the links view receives, while Type keeps the label
        /// computed at construction.
        /// </summary>
        public bool IsWorkOrder
        {
            get { return _isWorkOrder; }
            set { Set(() => IsWorkOrder, ref _isWorkOrder, value); }
        }

        /// <summary>
        /// Goes into every navigation parameter and every call-out request built here. The vesselId
        /// constructor fills it only after initialisation has finished, and the other constructors
        /// leave it null until the owner sets it.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        public WorkPlanningCurrentUserDetail UserAuthorityDetail
        {
            get { return _userAuthorityDetail; }
            set { Set(() => UserAuthorityDetail, ref _userAuthorityDetail, value); }
        }

        /// <summary>
        /// Bindings can only read this property because it has no setter. Its value is fixed by
        /// OnInitialised, and later changes to the forename or surname do not refresh it.
        /// </summary>
        public string PerformanceAuthority
        {
            get { return _performanceAuthority; }
        }

        /// <summary>
        /// OnInitialised takes this from the RiskColor member of the JSON held in
        /// RiskFactorDetails. When either RiskFactor or RiskFactorDetails is blank, it stays null
        /// unless an owner assigns it through this setter.
        /// </summary>
        public string RiskColor
        {
            get { return _riskColor; }
            set { Set(() => RiskColor, ref _riskColor, value); }
        }

        /// <summary>
        /// The setter lets an owner override the label chosen at initialisation. Nothing in this
        /// class reads Type back.
        /// </summary>
        public string Type
        {
            get { return _type; }
            set { Set(() => Type, ref _type, value); }
        }

        /// <summary>
        /// Worked example: IsJsaRequired true, IsJsaMapped true and a LinkedJsaStatusId equal to
        /// the Review key give AtRisk here and short code ZZ. With IsJsaMapped false the KPI
        /// becomes Critical, but the short code is still derived from the status id, because the
        /// short-code table does not check the mapping flag.
        /// </summary>
        public KPI JsaLinkStatusKPI
        {
            get { return _jsaLinkStatusKPI; }
            set { Set(() => JsaLinkStatusKPI, ref _jsaLinkStatusKPI, value); }
        }

        /// <summary>
        /// This is set only when IsHseRequired is true. IsHseMapped on its own, with HSE not
        /// required, leaves this at the enum default.
        /// </summary>
        public KPI HseLinkStatusKPI
        {
            get { return _hseLinkStatusKPI; }
            set { Set(() => HseLinkStatusKPI, ref _hseLinkStatusKPI, value); }
        }

        /// <summary>
        /// With IsPermitRequired false this stays at the enum default even if IsPermitMapped is
        /// true, because the mapping flag is read only inside the required branch.
        /// </summary>
        public KPI PermitLinkStatusKPI
        {
            get { return _permitLinkStatusKPI; }
            set { Set(() => PermitLinkStatusKPI, ref _permitLinkStatusKPI, value); }
        }

        /// <summary>
        /// Filled only while IsJsaRequired is true. With JSA not required it stays null whatever
        /// LinkedJsaStatusId holds.
        /// </summary>
        public string LinkedJsaStatusShortCode
        {
            get { return _linkedJsaStatusShortCode; }
            set { Set(() => LinkedJsaStatusShortCode, ref _linkedJsaStatusShortCode, value); }
        }

        /// <summary>
        /// This is a plain List, so adding or removing items after construction raises no
        /// collection change. Bindings see a change only when the whole list is replaced through
        /// this setter. Each item wraps one entry of the entity's LinkedEPermitDetails and is given
        /// this view model's NavigationContext.
        /// </summary>
        public List<LinkedWorkPlanningEPermitResponseViewModel> LinkedEPermitList
        {
            get { return _linkedEPermitList; }
            set { Set(() => LinkedEPermitList, ref _linkedEPermitList, value); }
        }

        /// <summary>
        /// Filled by GetCOWJobStopWorkDetails when ShowCallOutDetailsCommand runs for a job whose
        /// StatusId equals the stop-work key.
        /// </summary>
        public COWJobStopWorkDetailRes StopWorkDetails
        {
            get { return _stopWorkDetails; }
            set { Set(() => StopWorkDetails, ref _stopWorkDetails, value); }
        }

        /// <summary>
        /// Filled by GetCOWJobCancelWorkDetails when ShowCallOutDetailsCommand runs for a job whose
        /// StatusId equals the cancelled key.
        /// </summary>
        public COWJobCancelDetailRes CancelWorkDetails
        {
            get { return _cancelWorkDetails; }
            set { Set(() => CancelWorkDetails, ref _cancelWorkDetails, value); }
        }

        /// <summary>
        /// Filled by GetCOWJobRejectedDetails from a request that carries only PpwId and VesselId.
        /// It is separate from the entity's RejectedBy, RejectedById and RejectedOn values.
        /// </summary>
        public COWJobRejectedDetailRes RejectedWorkDetails
        {
            get { return _rejectedWorkDetails; }
            set { Set(() => RejectedWorkDetails, ref _rejectedWorkDetails, value); }
        }

        /// <summary>
        /// Besides its binding role, this value gates the three call-out loaders, which send no
        /// request while it is blank. Both job navigation paths also pass it as WorkPlanningId.
        /// </summary>
        public string PpwId
        {
            get
            {
                // Every entity-backed property returns the type default when no entity is wrapped.
                // The setters do nothing at all in that case, not even a change notification.
                return Entity == null ? default(string) : Entity.PpwId;
            }
            set
            {
                if (Entity != null)
                {
                    // The changing hook can rewrite the incoming value before the comparison. The
                    // dirty mark and the changed hook fire only when the stored value actually
                    // differs. The property notification is raised on every assignment either way.
                    OnPpwIdChanging(ref value);
                    // object.Equals on two strings compares them ordinally and case-sensitively,
                    // and treats null and empty as different. For example, assigning "" over a
                    // null PpwId counts as a change and marks the record dirty, "abc" over "ABC"
                    // counts as a change, and assigning the same text again does not.
                    if (!object.Equals(Entity.PpwId, value))
                    {
                        Entity.PpwId = value;
                        // Marks the wrapper dirty only through the conditional path, so values set
                        // while dirty tracking is not started, or before RemoveIsDirty, do not
                        // count as user edits.
                        AddConditionalIsDirty();
                        // Runs after the entity has been updated, so an OnPpwIdChanged
                        // implementation sees the new value through either the property or the
                        // entity.
                        OnPpwIdChanged();
                    }
                    // Because this is raised even for an unchanged value, bindings re-read the
                    // stored value, which may differ from what they sent if the Changing hook
                    // replaced it.
                    RaisePropertyChanged(() => PpwId);
                }
            }
        }

        /// <summary>
        /// Under C# rules, a partial hook with no implementing declaration does nothing, so without
        /// one the value passes straight through. The Changing hook takes the value by ref, so an
        /// implementation can normalise it before the equality check.
        /// </summary>
        partial void OnPpwIdChanging(ref string value);
        partial void OnPpwIdChanged();
        /// <summary>
        /// Sent with both job navigation requests, the links request, and the stop-work and cancel
        /// requests, but not with the rejected-details request.
        /// </summary>
        public string SourceId
        {
            get
            {
                return Entity == null ? default(string) : Entity.SourceId;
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
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }

        partial void OnSourceIdChanging(ref string value);
        partial void OnSourceIdChanged();
        /// <summary>
        /// Passed to the ad hoc job view and to the plan dialog as JobName.
        /// </summary>
        public string TaskName
        {
            get
            {
                return Entity == null ? default(string) : Entity.TaskName;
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
                    RaisePropertyChanged(() => TaskName);
                }
            }
        }

        partial void OnTaskNameChanging(ref string value);
        partial void OnTaskNameChanged();
        /// <summary>
        /// For object.Equals, nullable dates are boxed, so null against null counts as equal. Two
        /// DateTime values compare by ticks only, so a value with the same ticks but another
        /// DateTimeKind counts as unchanged and is not stored, and the entity keeps its old Kind.
        /// The same holds for every nullable date property below.
        /// </summary>
        public DateTime? PlanDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.PlanDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnPlanDateChanging(ref value);
                    if (!object.Equals(Entity.PlanDate, value))
                    {
                        Entity.PlanDate = value;
                        AddConditionalIsDirty();
                        OnPlanDateChanged();
                    }
                    RaisePropertyChanged(() => PlanDate);
                }
            }
        }

        partial void OnPlanDateChanging(ref DateTime? value);
        partial void OnPlanDateChanged();
        public DateTime? EstimatedCompletionDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.EstimatedCompletionDate;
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
                    RaisePropertyChanged(() => EstimatedCompletionDate);
                }
            }
        }

        partial void OnEstimatedCompletionDateChanging(ref DateTime? value);
        partial void OnEstimatedCompletionDateChanged();
        /// <summary>
        /// Compared once, at initialisation, with the key of WorkPlanningSource.WorkOrder to set
        /// IsWorkOrder, so a later change here does not update IsWorkOrder. It is also sent in the
        /// job navigation request and in the stop-work and cancel requests.
        /// </summary>
        public string SourceTypeId
        {
            get
            {
                return Entity == null ? default(string) : Entity.SourceTypeId;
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
                    RaisePropertyChanged(() => SourceTypeId);
                }
            }
        }

        partial void OnSourceTypeIdChanging(ref string value);
        partial void OnSourceTypeIdChanged();
        /// <summary>
        /// ShowCallOutDetailsCommand reads this value each time it runs rather than caching it, so
        /// a status changed after construction decides which details are loaded. It is also passed
        /// to the job views as StatusId.
        /// </summary>
        public string StatusId
        {
            get
            {
                return Entity == null ? default(string) : Entity.StatusId;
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
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        public string StatusDescription
        {
            get
            {
                return Entity == null ? default(string) : Entity.StatusDescription;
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
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        partial void OnStatusDescriptionChanging(ref string value);
        partial void OnStatusDescriptionChanged();
        public string PerformingAuthorityCrwId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PerformingAuthorityCrwId;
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
                    RaisePropertyChanged(() => PerformingAuthorityCrwId);
                }
            }
        }

        partial void OnPerformingAuthorityCrwIdChanging(ref string value);
        partial void OnPerformingAuthorityCrwIdChanged();
        public string PerformingAuthorityCrwIdTp
        {
            get
            {
                return Entity == null ? default(string) : Entity.PerformingAuthorityCrwIdTp;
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
                    RaisePropertyChanged(() => PerformingAuthorityCrwIdTp);
                }
            }
        }

        partial void OnPerformingAuthorityCrwIdTpChanging(ref string value);
        partial void OnPerformingAuthorityCrwIdTpChanged();
        /// <summary>
        /// Becomes the start of PerformanceAuthority at initialisation. A null or blank forename is
        /// copied as it is, not replaced with a placeholder.
        /// </summary>
        public string PerformingAuthorityForename
        {
            get
            {
                return Entity == null ? default(string) : Entity.PerformingAuthorityForename;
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
                    RaisePropertyChanged(() => PerformingAuthorityForename);
                }
            }
        }

        partial void OnPerformingAuthorityForenameChanging(ref string value);
        partial void OnPerformingAuthorityForenameChanged();
        public string PerformingAuthorityMiddlename
        {
            get
            {
                return Entity == null ? default(string) : Entity.PerformingAuthorityMiddlename;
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
                    RaisePropertyChanged(() => PerformingAuthorityMiddlename);
                }
            }
        }

        partial void OnPerformingAuthorityMiddlenameChanging(ref string value);
        partial void OnPerformingAuthorityMiddlenameChanged();
        /// <summary>
        /// Appended to PerformanceAuthority only when it contains at least one non-whitespace
        /// character.
        /// </summary>
        public string PerformingAuthoritySurname
        {
            get
            {
                return Entity == null ? default(string) : Entity.PerformingAuthoritySurname;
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
                    RaisePropertyChanged(() => PerformingAuthoritySurname);
                }
            }
        }

        partial void OnPerformingAuthoritySurnameChanging(ref string value);
        partial void OnPerformingAuthoritySurnameChanged();
        public string Location
        {
            get
            {
                return Entity == null ? default(string) : Entity.Location;
            }
            set
            {
                if (Entity != null)
                {
                    OnLocationChanging(ref value);
                    if (!object.Equals(Entity.Location, value))
                    {
                        Entity.Location = value;
                        AddConditionalIsDirty();
                        OnLocationChanged();
                    }
                    RaisePropertyChanged(() => Location);
                }
            }
        }

        partial void OnLocationChanging(ref string value);
        partial void OnLocationChanged();
        /// <summary>
        /// Passed through from the entity unchanged. Unlike RiskColor, nothing here derives it.
        /// </summary>
        public string StatusColor
        {
            get
            {
                return Entity == null ? default(string) : Entity.StatusColor;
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
                    RaisePropertyChanged(() => StatusColor);
                }
            }
        }

        partial void OnStatusColorChanging(ref string value);
        partial void OnStatusColorChanged();
        public string JobNumber
        {
            get
            {
                return Entity == null ? default(string) : Entity.JobNumber;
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
                    RaisePropertyChanged(() => JobNumber);
                }
            }
        }

        partial void OnJobNumberChanging(ref string value);
        partial void OnJobNumberChanged();
        public string LocationId
        {
            get
            {
                return Entity == null ? default(string) : Entity.LocationId;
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
                    RaisePropertyChanged(() => LocationId);
                }
            }
        }

        partial void OnLocationIdChanging(ref string value);
        partial void OnLocationIdChanged();
        public DateTime? ActualStartDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.ActualStartDate;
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
                    RaisePropertyChanged(() => ActualStartDate);
                }
            }
        }

        partial void OnActualStartDateChanging(ref DateTime? value);
        partial void OnActualStartDateChanged();
        public DateTime? ActualCompletionDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.ActualCompletionDate;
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
                    RaisePropertyChanged(() => ActualCompletionDate);
                }
            }
        }

        partial void OnActualCompletionDateChanging(ref DateTime? value);
        partial void OnActualCompletionDateChanged();
        public string SourceHistoryID
        {
            get
            {
                return Entity == null ? default(string) : Entity.SourceHistoryID;
            }
            set
            {
                if (Entity != null)
                {
                    OnSourceHistoryIDChanging(ref value);
                    if (!object.Equals(Entity.SourceHistoryID, value))
                    {
                        Entity.SourceHistoryID = value;
                        AddConditionalIsDirty();
                        OnSourceHistoryIDChanged();
                    }
                    RaisePropertyChanged(() => SourceHistoryID);
                }
            }
        }

        partial void OnSourceHistoryIDChanging(ref string value);
        partial void OnSourceHistoryIDChanged();
        public DateTime? DueDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.DueDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnDueDateChanging(ref value);
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                        OnDueDateChanged();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        partial void OnDueDateChanging(ref DateTime? value);
        partial void OnDueDateChanged();
        /// <summary>
        /// Decides the work-order label at initialisation: a non-blank PstId gives WO whatever
        /// WorkOrderIndicationTypeId holds. It is also passed to the job views as ScheduleTaskId.
        /// </summary>
        public string PstId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PstId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPstIdChanging(ref value);
                    if (!object.Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();
                        OnPstIdChanged();
                    }
                    RaisePropertyChanged(() => PstId);
                }
            }
        }

        partial void OnPstIdChanging(ref string value);
        partial void OnPstIdChanged();
        public string PgrId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PgrId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPgrIdChanging(ref value);
                    if (!object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                        OnPgrIdChanged();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        partial void OnPgrIdChanging(ref string value);
        partial void OnPgrIdChanged();
        /// <summary>
        /// Passed to the job views as ComponentId.
        /// </summary>
        public string PtrId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PtrId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPtrIdChanging(ref value);
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                        OnPtrIdChanged();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        partial void OnPtrIdChanging(ref string value);
        partial void OnPtrIdChanged();
        /// <summary>
        /// Passed to the job views as JobId.
        /// </summary>
        public string PjbId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PjbId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPjbIdChanging(ref value);
                    if (!object.Equals(Entity.PjbId, value))
                    {
                        Entity.PjbId = value;
                        AddConditionalIsDirty();
                        OnPjbIdChanged();
                    }
                    RaisePropertyChanged(() => PjbId);
                }
            }
        }

        partial void OnPjbIdChanging(ref string value);
        partial void OnPjbIdChanged();
        /// <summary>
        /// This is separate from StatusId: ShowCalloutDetails and the job navigation request read
        /// StatusId only, never this value.
        /// </summary>
        public string WorkOrderStatusId
        {
            get
            {
                return Entity == null ? default(string) : Entity.WorkOrderStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    OnWorkOrderStatusIdChanging(ref value);
                    if (!object.Equals(Entity.WorkOrderStatusId, value))
                    {
                        Entity.WorkOrderStatusId = value;
                        AddConditionalIsDirty();
                        OnWorkOrderStatusIdChanged();
                    }
                    RaisePropertyChanged(() => WorkOrderStatusId);
                }
            }
        }

        partial void OnWorkOrderStatusIdChanging(ref string value);
        partial void OnWorkOrderStatusIdChanged();
        public string WorkOrderStatus
        {
            get
            {
                return Entity == null ? default(string) : Entity.WorkOrderStatus;
            }
            set
            {
                if (Entity != null)
                {
                    OnWorkOrderStatusChanging(ref value);
                    if (!object.Equals(Entity.WorkOrderStatus, value))
                    {
                        Entity.WorkOrderStatus = value;
                        AddConditionalIsDirty();
                        OnWorkOrderStatusChanged();
                    }
                    RaisePropertyChanged(() => WorkOrderStatus);
                }
            }
        }

        partial void OnWorkOrderStatusChanging(ref string value);
        partial void OnWorkOrderStatusChanged();
        /// <summary>
        /// These job type fields do not feed Type. That label comes only from IsWorkOrder, PstId
        /// and WorkOrderIndicationTypeId.
        /// </summary>
        public string JobTypeId
        {
            get
            {
                return Entity == null ? default(string) : Entity.JobTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    OnJobTypeIdChanging(ref value);
                    if (!object.Equals(Entity.JobTypeId, value))
                    {
                        Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                        OnJobTypeIdChanged();
                    }
                    RaisePropertyChanged(() => JobTypeId);
                }
            }
        }

        partial void OnJobTypeIdChanging(ref string value);
        partial void OnJobTypeIdChanged();
        public string ComponentName
        {
            get
            {
                return Entity == null ? default(string) : Entity.ComponentName;
            }
            set
            {
                if (Entity != null)
                {
                    OnComponentNameChanging(ref value);
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                        OnComponentNameChanged();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        partial void OnComponentNameChanging(ref string value);
        partial void OnComponentNameChanged();
        public string JobType
        {
            get
            {
                return Entity == null ? default(string) : Entity.JobType;
            }
            set
            {
                if (Entity != null)
                {
                    OnJobTypeChanging(ref value);
                    if (!object.Equals(Entity.JobType, value))
                    {
                        Entity.JobType = value;
                        AddConditionalIsDirty();
                        OnJobTypeChanged();
                    }
                    RaisePropertyChanged(() => JobType);
                }
            }
        }

        partial void OnJobTypeChanging(ref string value);
        partial void OnJobTypeChanged();
        public string JobTypeDescription
        {
            get
            {
                return Entity == null ? default(string) : Entity.JobTypeDescription;
            }
            set
            {
                if (Entity != null)
                {
                    OnJobTypeDescriptionChanging(ref value);
                    if (!object.Equals(Entity.JobTypeDescription, value))
                    {
                        Entity.JobTypeDescription = value;
                        AddConditionalIsDirty();
                        OnJobTypeDescriptionChanged();
                    }
                    RaisePropertyChanged(() => JobTypeDescription);
                }
            }
        }

        partial void OnJobTypeDescriptionChanging(ref string value);
        partial void OnJobTypeDescriptionChanged();
        /// <summary>
        /// The risk colour derivation does not read this value. Only RiskFactor and
        /// RiskFactorDetails decide whether a colour is set.
        /// </summary>
        public string MlaIdRiskFactor
        {
            get
            {
                return Entity == null ? default(string) : Entity.MlaIdRiskFactor;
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
                    RaisePropertyChanged(() => MlaIdRiskFactor);
                }
            }
        }

        partial void OnMlaIdRiskFactorChanging(ref string value);
        partial void OnMlaIdRiskFactorChanged();
        /// <summary>
        /// Only whether this is blank matters for the risk colour, because the colour itself comes
        /// from RiskFactorDetails. A non-blank RiskFactor with a blank details string gives no
        /// colour.
        /// </summary>
        public string RiskFactor
        {
            get
            {
                return Entity == null ? default(string) : Entity.RiskFactor;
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
                    RaisePropertyChanged(() => RiskFactor);
                }
            }
        }

        partial void OnRiskFactorChanging(ref string value);
        partial void OnRiskFactorChanged();
        public string RiskFactorDescription
        {
            get
            {
                return Entity == null ? default(string) : Entity.RiskFactorDescription;
            }
            set
            {
                if (Entity != null)
                {
                    OnRiskFactorDescriptionChanging(ref value);
                    if (!object.Equals(Entity.RiskFactorDescription, value))
                    {
                        Entity.RiskFactorDescription = value;
                        AddConditionalIsDirty();
                        OnRiskFactorDescriptionChanged();
                    }
                    RaisePropertyChanged(() => RiskFactorDescription);
                }
            }
        }

        partial void OnRiskFactorDescriptionChanging(ref string value);
        partial void OnRiskFactorDescriptionChanged();
        /// <summary>
        /// Expected to hold a JSON object that deserialises to WorkPlanningRiskFactorDetails. It is
        /// parsed once at initialisation, and its RiskColor member becomes RiskColor. Assigning new
        /// JSON later does not parse it again.
        /// </summary>
        public string RiskFactorDetails
        {
            get
            {
                return Entity == null ? default(string) : Entity.RiskFactorDetails;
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
                    RaisePropertyChanged(() => RiskFactorDetails);
                }
            }
        }

        partial void OnRiskFactorDetailsChanging(ref string value);
        partial void OnRiskFactorDetailsChanged();
        public DateTime? ClosedDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.ClosedDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnClosedDateChanging(ref value);
                    if (!object.Equals(Entity.ClosedDate, value))
                    {
                        Entity.ClosedDate = value;
                        AddConditionalIsDirty();
                        OnClosedDateChanged();
                    }
                    RaisePropertyChanged(() => ClosedDate);
                }
            }
        }

        partial void OnClosedDateChanging(ref DateTime? value);
        partial void OnClosedDateChanged();
        public string ClosedByUser
        {
            get
            {
                return Entity == null ? default(string) : Entity.ClosedByUser;
            }
            set
            {
                if (Entity != null)
                {
                    OnClosedByUserChanging(ref value);
                    if (!object.Equals(Entity.ClosedByUser, value))
                    {
                        Entity.ClosedByUser = value;
                        AddConditionalIsDirty();
                        OnClosedByUserChanged();
                    }
                    RaisePropertyChanged(() => ClosedByUser);
                }
            }
        }

        partial void OnClosedByUserChanging(ref string value);
        partial void OnClosedByUserChanged();
        /// <summary>
        /// Read only when PstId is blank. When PstId is non-blank, the type label ignores this
        /// value.
        /// </summary>
        public string WorkOrderIndicationTypeId
        {
            get
            {
                return Entity == null ? default(string) : Entity.WorkOrderIndicationTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    OnWorkOrderIndicationTypeIdChanging(ref value);
                    if (!object.Equals(Entity.WorkOrderIndicationTypeId, value))
                    {
                        Entity.WorkOrderIndicationTypeId = value;
                        AddConditionalIsDirty();
                        OnWorkOrderIndicationTypeIdChanged();
                    }
                    RaisePropertyChanged(() => WorkOrderIndicationTypeId);
                }
            }
        }

        partial void OnWorkOrderIndicationTypeIdChanging(ref string value);
        partial void OnWorkOrderIndicationTypeIdChanged();
        /// <summary>
        /// The navigation requests do not use this value. Their ParentId is the base class ID, not
        /// this parent id.
        /// </summary>
        public string ParentPpwId
        {
            get
            {
                return Entity == null ? default(string) : Entity.ParentPpwId;
            }
            set
            {
                if (Entity != null)
                {
                    OnParentPpwIdChanging(ref value);
                    if (!object.Equals(Entity.ParentPpwId, value))
                    {
                        Entity.ParentPpwId = value;
                        AddConditionalIsDirty();
                        OnParentPpwIdChanged();
                    }
                    RaisePropertyChanged(() => ParentPpwId);
                }
            }
        }

        partial void OnParentPpwIdChanging(ref string value);
        partial void OnParentPpwIdChanged();
        /// <summary>
        /// object.Equals boxes bool values and compares them by value, so assigning the current
        /// value does not mark the record dirty. OnInitialised reads this flag once to decide
        /// whether JsaLinkStatusKPI and the short code are set at all.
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
                    RaisePropertyChanged(() => IsJsaRequired);
                }
            }
        }

        partial void OnIsJsaRequiredChanging(ref bool value);
        partial void OnIsJsaRequiredChanged();
        /// <summary>
        /// Read only inside the JSA-required branch. It chooses between Critical and a status-based
        /// level.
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
                    RaisePropertyChanged(() => IsJsaMapped);
                }
            }
        }

        partial void OnIsJsaMappedChanging(ref bool value);
        partial void OnIsJsaMappedChanged();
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
                    RaisePropertyChanged(() => IsPermitRequired);
                }
            }
        }

        partial void OnIsPermitRequiredChanging(ref bool value);
        partial void OnIsPermitRequiredChanged();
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
                    RaisePropertyChanged(() => IsPermitMapped);
                }
            }
        }

        partial void OnIsPermitMappedChanging(ref bool value);
        partial void OnIsPermitMappedChanged();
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
                    RaisePropertyChanged(() => IsHseRequired);
                }
            }
        }

        partial void OnIsHseRequiredChanging(ref bool value);
        partial void OnIsHseRequiredChanged();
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
                    RaisePropertyChanged(() => IsHseMapped);
                }
            }
        }

        partial void OnIsHseMappedChanging(ref bool value);
        partial void OnIsHseMappedChanged();
        /// <summary>
        /// Only LinkedJsaStatusId drives the KPI and short code. This number and
        /// LinkedJsaStatusName are plain passthrough values.
        /// </summary>
        public string LinkedJsaNumber
        {
            get
            {
                return Entity == null ? default(string) : Entity.LinkedJsaNumber;
            }
            set
            {
                if (Entity != null)
                {
                    OnLinkedJsaNumberChanging(ref value);
                    if (!object.Equals(Entity.LinkedJsaNumber, value))
                    {
                        Entity.LinkedJsaNumber = value;
                        AddConditionalIsDirty();
                        OnLinkedJsaNumberChanged();
                    }
                    RaisePropertyChanged(() => LinkedJsaNumber);
                }
            }
        }

        partial void OnLinkedJsaNumberChanging(ref string value);
        partial void OnLinkedJsaNumberChanged();
        /// <summary>
        /// At initialisation this is compared with the JSAStatus keys twice: once for the KPI,
        /// where only the approved-for-audit and closed keys clear it, and once for the short-code
        /// table. A value matching none of the keys gives AtRisk when mapped and no short code.
        /// </summary>
        public string LinkedJsaStatusId
        {
            get
            {
                return Entity == null ? default(string) : Entity.LinkedJsaStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    OnLinkedJsaStatusIdChanging(ref value);
                    if (!object.Equals(Entity.LinkedJsaStatusId, value))
                    {
                        Entity.LinkedJsaStatusId = value;
                        AddConditionalIsDirty();
                        OnLinkedJsaStatusIdChanged();
                    }
                    RaisePropertyChanged(() => LinkedJsaStatusId);
                }
            }
        }

        partial void OnLinkedJsaStatusIdChanging(ref string value);
        partial void OnLinkedJsaStatusIdChanged();
        public string LinkedJsaStatusName
        {
            get
            {
                return Entity == null ? default(string) : Entity.LinkedJsaStatusName;
            }
            set
            {
                if (Entity != null)
                {
                    OnLinkedJsaStatusNameChanging(ref value);
                    if (!object.Equals(Entity.LinkedJsaStatusName, value))
                    {
                        Entity.LinkedJsaStatusName = value;
                        AddConditionalIsDirty();
                        OnLinkedJsaStatusNameChanged();
                    }
                    RaisePropertyChanged(() => LinkedJsaStatusName);
                }
            }
        }

        partial void OnLinkedJsaStatusNameChanging(ref string value);
        partial void OnLinkedJsaStatusNameChanged();
        /// <summary>
        /// The rejected, stopped and cancelled fields below come from the wrapped entity. They are
        /// separate from the details objects that ShowCallOutDetailsCommand loads from the service.
        /// </summary>
        public string RejectedBy
        {
            get
            {
                return Entity == null ? default(string) : Entity.RejectedBy;
            }
            set
            {
                if (Entity != null)
                {
                    OnRejectedByChanging(ref value);
                    if (!object.Equals(Entity.RejectedBy, value))
                    {
                        Entity.RejectedBy = value;
                        AddConditionalIsDirty();
                        OnRejectedByChanged();
                    }
                    RaisePropertyChanged(() => RejectedBy);
                }
            }
        }

        partial void OnRejectedByChanging(ref string value);
        partial void OnRejectedByChanged();
        public string RejectedById
        {
            get
            {
                return Entity == null ? default(string) : Entity.RejectedById;
            }
            set
            {
                if (Entity != null)
                {
                    OnRejectedByIdChanging(ref value);
                    if (!object.Equals(Entity.RejectedById, value))
                    {
                        Entity.RejectedById = value;
                        AddConditionalIsDirty();
                        OnRejectedByIdChanged();
                    }
                    RaisePropertyChanged(() => RejectedById);
                }
            }
        }

        partial void OnRejectedByIdChanging(ref string value);
        partial void OnRejectedByIdChanged();
        public DateTime? RejectedOn
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.RejectedOn;
            }
            set
            {
                if (Entity != null)
                {
                    OnRejectedOnChanging(ref value);
                    if (!object.Equals(Entity.RejectedOn, value))
                    {
                        Entity.RejectedOn = value;
                        AddConditionalIsDirty();
                        OnRejectedOnChanged();
                    }
                    RaisePropertyChanged(() => RejectedOn);
                }
            }
        }

        partial void OnRejectedOnChanging(ref DateTime? value);
        partial void OnRejectedOnChanged();
        public string WorkStoppedBy
        {
            get
            {
                return Entity == null ? default(string) : Entity.WorkStoppedBy;
            }
            set
            {
                if (Entity != null)
                {
                    OnWorkStoppedByChanging(ref value);
                    if (!object.Equals(Entity.WorkStoppedBy, value))
                    {
                        Entity.WorkStoppedBy = value;
                        AddConditionalIsDirty();
                        OnWorkStoppedByChanged();
                    }
                    RaisePropertyChanged(() => WorkStoppedBy);
                }
            }
        }

        partial void OnWorkStoppedByChanging(ref string value);
        partial void OnWorkStoppedByChanged();
        public string WorkStoppedById
        {
            get
            {
                return Entity == null ? default(string) : Entity.WorkStoppedById;
            }
            set
            {
                if (Entity != null)
                {
                    OnWorkStoppedByIdChanging(ref value);
                    if (!object.Equals(Entity.WorkStoppedById, value))
                    {
                        Entity.WorkStoppedById = value;
                        AddConditionalIsDirty();
                        OnWorkStoppedByIdChanged();
                    }
                    RaisePropertyChanged(() => WorkStoppedById);
                }
            }
        }

        partial void OnWorkStoppedByIdChanging(ref string value);
        partial void OnWorkStoppedByIdChanged();
        public DateTime? WorkStoppedOn
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.WorkStoppedOn;
            }
            set
            {
                if (Entity != null)
                {
                    OnWorkStoppedOnChanging(ref value);
                    if (!object.Equals(Entity.WorkStoppedOn, value))
                    {
                        Entity.WorkStoppedOn = value;
                        AddConditionalIsDirty();
                        OnWorkStoppedOnChanged();
                    }
                    RaisePropertyChanged(() => WorkStoppedOn);
                }
            }
        }

        partial void OnWorkStoppedOnChanging(ref DateTime? value);
        partial void OnWorkStoppedOnChanged();
        public string WorkCancelledBy
        {
            get
            {
                return Entity == null ? default(string) : Entity.WorkCancelledBy;
            }
            set
            {
                if (Entity != null)
                {
                    OnWorkCancelledByChanging(ref value);
                    if (!object.Equals(Entity.WorkCancelledBy, value))
                    {
                        Entity.WorkCancelledBy = value;
                        AddConditionalIsDirty();
                        OnWorkCancelledByChanged();
                    }
                    RaisePropertyChanged(() => WorkCancelledBy);
                }
            }
        }

        partial void OnWorkCancelledByChanging(ref string value);
        partial void OnWorkCancelledByChanged();
        public string WorkCancelledById
        {
            get
            {
                return Entity == null ? default(string) : Entity.WorkCancelledById;
            }
            set
            {
                if (Entity != null)
                {
                    OnWorkCancelledByIdChanging(ref value);
                    if (!object.Equals(Entity.WorkCancelledById, value))
                    {
                        Entity.WorkCancelledById = value;
                        AddConditionalIsDirty();
                        OnWorkCancelledByIdChanged();
                    }
                    RaisePropertyChanged(() => WorkCancelledById);
                }
            }
        }

        partial void OnWorkCancelledByIdChanging(ref string value);
        partial void OnWorkCancelledByIdChanged();
        public DateTime? WorkCancelledOn
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.WorkCancelledOn;
            }
            set
            {
                if (Entity != null)
                {
                    OnWorkCancelledOnChanging(ref value);
                    if (!object.Equals(Entity.WorkCancelledOn, value))
                    {
                        Entity.WorkCancelledOn = value;
                        AddConditionalIsDirty();
                        OnWorkCancelledOnChanged();
                    }
                    RaisePropertyChanged(() => WorkCancelledOn);
                }
            }
        }

        partial void OnWorkCancelledOnChanging(ref DateTime? value);
        partial void OnWorkCancelledOnChanged();
        public RelayCommand ViewAdhocJobCommand
        {
            get
            {
                // Commands are created lazily on first access and cached. Cleanup clears the
                // cached instances so a later access would build new ones.
                return _viewAdhocJobCommand ?? (_viewAdhocJobCommand = new RelayCommand(ViewAdhocJoc));
            }
        }

        public RelayCommand ShowCallOutDetailsCommand
        {
            get
            {
                return _showCallOutDetailsCommand ?? (_showCallOutDetailsCommand = new RelayCommand(ShowCalloutDetails));
            }
        }

        public RelayCommand NavigateViewLinksCommand
        {
            get
            {
                return _navigateViewLinksCommand ?? (_navigateViewLinksCommand = new RelayCommand(NavigateViewLinks));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Creates an empty entity for new records, passing the dirty-tracking start flag through
        /// to the base. Initialisation then derives the display values from the blank entity: no
        /// KPIs are set, and Type is labelled from SourceTypeId.
        /// </summary>
        public COWJobHistoryDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new COWJobHistoryDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so a partial implementation can adjust the
            // entity before the derived values are computed.
            OnCreated();
            // OnInitialised ends by clearing the dirty mark, so even this blank record starts
            // unmarked.
            OnInitialised();
        }

        /// <summary>
        /// Starts dirty tracking by default, passing true for isStartMarkingDirty to the
        /// constructor below.
        /// </summary>
        public COWJobHistoryDetailResponseViewModel(COWJobHistoryDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Differs from the blank-entity constructor only in the third base argument, which is
        /// false here and true there. Both then run OnCreated and OnInitialised in the same order.
        /// </summary>
        public COWJobHistoryDetailResponseViewModel(COWJobHistoryDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised reads Entity.LinkedEPermitDetails without a null check, so this path
            // needs a wrapped entity.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Chains to a constructor that takes the entity and context. That constructor is expected
        /// to run the initialisation before the vessel id below is assigned.
        /// </summary>
        public COWJobHistoryDetailResponseViewModel(COWJobHistoryDetailResponse entity, INavigationContext context, string vesselId)
            : this(entity, context)
        {
            // The field is set directly and then announced, rather than going through the VesselId
            // setter, after the chained constructor has already run initialisation. For this
            // reason VesselId is not available to anything OnInitialised derives.
            _vesselId = vesselId; RaisePropertyChanged(() => VesselId);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Derives every display value from the wrapped entity once, at construction. Later edits
        /// to the source fields, such as IsJsaMapped or RiskFactorDetails, do not recompute the
        /// KPIs, the type label or the risk colour.
        /// </summary>
        private void OnInitialised()
        {
            // Check if it is work order
            IsWorkOrder = SourceTypeId == EnumsHelper.GetKeyValue<WorkPlanningSource>(WorkPlanningSource.WorkOrder);

            // Check if JSA required and get the KPI
            if (IsJsaRequired)
            {
                // The JSA flag has three levels. Missing mapping gives Critical. A mapped JSA that
                // is approved for audit or closed gives None. A mapped JSA in any other state,
                // such as pending or under review, gives AtRisk. The nested conditional binds as
                // IsJsaMapped ? (approved-or-closed ? None : AtRisk) : Critical, so take care with
                // the grouping if you rewrite it.
                JsaLinkStatusKPI = IsJsaMapped ? LinkedJsaStatusId == EnumsHelper.GetKeyValue<JSAStatus>(JSAStatus.ApprovedForAudit) ||
                    LinkedJsaStatusId == EnumsHelper.GetKeyValue<JSAStatus>(JSAStatus.Closed) ? KPI.None : KPI.AtRisk : KPI.Critical;

                #region Linked JSA short code
                // The short code is set only when the status id matches one of the listed JSA
                // states. Any other id, including null when no JSA is mapped, leaves
                // LinkedJsaStatusShortCode at null.
                if (LinkedJsaStatusId == (EnumsHelper.GetKeyValue<JSAStatus>(JSAStatus.Pending)))
                {
                    // Worked example: a status id equal to the Pending key gives PL here. With the
                    // JSA mapped, the same row's KPI is AtRisk, because Pending is neither
                    // approved-for-audit nor closed.
                    LinkedJsaStatusShortCode = "PL";
                }
                else if (LinkedJsaStatusId == (EnumsHelper.GetKeyValue<JSAStatus>(JSAStatus.Review)))
                {
                    LinkedJsaStatusShortCode = "ZZ";
                }
                else if (LinkedJsaStatusId == (EnumsHelper.GetKeyValue<JSAStatus>(JSAStatus.Closed)))
                {
                    // Closed gives C, and when the JSA is mapped it also gives KPI None. It is one
                    // of the two statuses that clear the JSA KPI.
                    LinkedJsaStatusShortCode = "C";
                }
                else if (LinkedJsaStatusId == (EnumsHelper.GetKeyValue<JSAStatus>(JSAStatus.Rejected)))
                {
                    // A mapped JSA in the rejected state still counts as AtRisk, not Critical.
                    // Only a missing mapping gives Critical.
                    LinkedJsaStatusShortCode = "RJ";
                }
                else if (LinkedJsaStatusId == (EnumsHelper.GetKeyValue<JSAStatus>(JSAStatus.ApprovedForEngineering)))
                {
                    // Approved for engineering, like approved for operation below, gets its own
                    // code but leaves a mapped KPI at AtRisk, because only approved-for-audit and
                    // closed clear it.
                    LinkedJsaStatusShortCode = "AP";
                }
                else if (LinkedJsaStatusId == (EnumsHelper.GetKeyValue<JSAStatus>(JSAStatus.ApprovedForOperation)))
                {
                    LinkedJsaStatusShortCode = "OP";
                }
                else if (LinkedJsaStatusId == (EnumsHelper.GetKeyValue<JSAStatus>(JSAStatus.ReOpen)))
                {
                    LinkedJsaStatusShortCode = "RO";
                }
                else if (LinkedJsaStatusId == (EnumsHelper.GetKeyValue<JSAStatus>(JSAStatus.ApprovedForAudit)))
                {
                    // Approved for audit gives A, and when the JSA is mapped it also gives KPI
                    // None.
                    LinkedJsaStatusShortCode = "A";
                }
                #endregion
            }

            // Check if Hse required and get KPI
            if (IsHseRequired)
            {
                // HSE has only two outcomes. Mapped gives None and unmapped gives Critical,
                // whatever the linked item's status.
                HseLinkStatusKPI = IsHseMapped ? KPI.None : KPI.Critical;
            }

            // Check if Permit required and get KPI
            if (IsPermitRequired)
            {
                // The permit rule differs from the JSA and HSE rules. A mapped permit still shows
                // AtRisk, and a missing one shows Inactive rather than Critical. No level here
                // maps to None.
                PermitLinkStatusKPI = IsPermitMapped ? KPI.AtRisk : KPI.Inactive;
            }

            // Set linked e-permit list
            if (Entity.LinkedEPermitDetails != null && Entity.LinkedEPermitDetails.Any())
            {
                // The list stays null, not empty, when the entity has no e-permit details.
                // Bindings must tolerate a null LinkedEPermitList.
                LinkedEPermitList = new List<LinkedWorkPlanningEPermitResponseViewModel>(Entity.LinkedEPermitDetails.Select(x => new LinkedWorkPlanningEPermitResponseViewModel(x, NavigationContext)));
            }

            // Set the authority
            _performanceAuthority = PerformingAuthorityForename;

            // The surname is appended as "Forename, Surname" only when it is present. For example,
            // "Ana" and "Lee" give "Ana, Lee", while "Ana" with a blank surname gives "Ana". A
            // null forename with a surname gives ", Lee". The middle name is never used.
            if (!string.IsNullOrWhiteSpace(PerformingAuthoritySurname))
            {
                // The forename is not trimmed, so a whitespace-only forename with surname "Lee"
                // keeps its spaces before ", Lee".
                _performanceAuthority = _performanceAuthority + ", " + PerformingAuthoritySurname;
            }

            // _performanceAuthority is written directly because PerformanceAuthority has no
            // setter. Bindings therefore rely on this explicit notification.
            RaisePropertyChanged(() => PerformanceAuthority);

            // Set the color of risk factor
            if (!string.IsNullOrWhiteSpace(RiskFactor) && !string.IsNullOrWhiteSpace(RiskFactorDetails))
            {
                // This runs only when both RiskFactor and RiskFactorDetails are non-blank.
                // Malformed JSON makes the deserializer throw, and the exception leaves the
                // constructor, because nothing here catches it. A JSON literal null yields a null
                // rd, and the next line would then fail on it.
                WorkPlanningRiskFactorDetails rd = JsonConvert.DeserializeObject<WorkPlanningRiskFactorDetails>(RiskFactorDetails);
                // The field is written directly instead of through the RiskColor setter, so this
                // write does not pass through Set. The explicit notification on the next line
                // stands in for it.
                _riskColor = rd.RiskColor;
                // Outside this branch no RiskColor notification is raised, and RiskColor keeps
                // whatever its field held, which is null for a newly built view model.
                RaisePropertyChanged(() => RiskColor);
            }

            // Set job type
            if (!IsWorkOrder)
            {
                // Every entry that is not a work order is labelled "Adhoc", whatever its other
                // ids.
                _type = "Adhoc";
            }
            else
            {
                // A work order with a schedule task id is labelled "WO". A work order with neither
                // a schedule task id nor an indication type id is labelled "SWO". A work order
                // with only an indication type id gets no label, and Type stays null.
                if (!string.IsNullOrWhiteSpace(PstId))
                {
                    // Example: PstId "T1" with WorkOrderIndicationTypeId "I1" still gives WO,
                    // because PstId is tested first.
                    _type = "WO";
                }
                else if (string.IsNullOrWhiteSpace(PstId) && string.IsNullOrWhiteSpace(WorkOrderIndicationTypeId))
                {
                    // Example: with both PstId and WorkOrderIndicationTypeId null, empty or
                    // whitespace, the label is SWO.
                    _type = "SWO";
                }
            }
            // Raised whether or not a label was chosen, so a binding also refreshes when Type is
            // left null.
            RaisePropertyChanged(() => Type);

            // Runs last so that the derived values written during initialisation leave the record
            // unmarked. Moving this call earlier, or adding setter calls after it, would make a
            // freshly loaded history row look edited.
            RemoveIsDirty();
        }

        /// <summary>
        /// Builds the request from the property values current at execution time, so edits made
        /// after construction reach the opened view, even though the derived values such as Type
        /// were computed earlier. ParentId takes the base class ID.
        /// </summary>
        private void ViewAdhocJoc()
        {
            var request = new PMSNavigationParameter()
            {
                VesselId = VesselId,
                ParentId = ID,
                UserAuthorityDetail = _userAuthorityDetail,
                WorkPlanningId = PpwId,
                StatusId = StatusId,
                IsInViewMode = true,
                SourceId = SourceId,
                SourceTypeId = SourceTypeId,
                ScheduleTaskId = PstId,
                JobId = PjbId,
                JobName = TaskName,
                ComponentId = PtrId
            };

            // Work orders open the plan dialog, and all other entries open the ad hoc job view.
            // Both views open in view mode, with the same navigation parameters.
            if (IsWorkOrder)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(NavigationContext, request);
            }
            else
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(NavigationContext, request);
            }
        }

        /// <summary>
        /// StatusId is compared with the WorkPlanningStatus keys in the order StopWork, Cancelled,
        /// Rejected. The first match picks the loader, so at most one load starts per execution.
        /// </summary>
        private void ShowCalloutDetails()
        {
            // Only stop-work, cancelled and rejected statuses load call-out details. For any other
            // status the command does nothing.
            if (StatusId == EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.StopWork))
            {
                // The task is started and not awaited, so the command returns at once. The load
                // methods catch only cancellation, so any other fault stays on this unobserved
                // task and is not shown to the user.
                Task getStopWorkDetails = GetCOWJobStopWorkDetails();
            }
            else if (StatusId == EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.Cancelled))
            {
                // As in the stop-work branch, the returned task is held only in a local and not
                // awaited.
                Task getCancelWorkDetails = GetCOWJobCancelWorkDetails();
            }
            else if (StatusId == EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.Rejected))
            {
                // This loader fills RejectedWorkDetails and leaves the entity's own RejectedBy,
                // RejectedById and RejectedOn values untouched.
                Task getRejectedWorkDetails = GetCOWJobRejectedDetails();
            }
        }

        /// <summary>
        /// Loads stop-work details for the current PpwId into StopWorkDetails. Its only caller is
        /// ShowCalloutDetails, which does not await it.
        /// </summary>
        private async Task GetCOWJobStopWorkDetails()
        {
            // The old details are cleared first, so a failed or skipped load never leaves details
            // from an earlier call on display.
            StopWorkDetails = null;

            // The previous token is released before a new one is taken, so a detail request still
            // running for this row is cancelled by the new one. Only the latest request assigns
            // its result. A cancelled request is swallowed below.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            // Every AddIsBusy here is matched by RemoveIsBusy in finally, so the busy indicator is
            // released even on cancellation or failure.
            AddIsBusy();

            try
            {
                // With a blank PpwId no request is sent. The busy state is still balanced by the
                // finally block, and the details stay null.
                if (!string.IsNullOrWhiteSpace(PpwId))
                {
                    // All request values are read before the first await, so the request reflects
                    // the properties as they were when the command ran.
                    var request = new COWJobStopWorkDetailReq()
                    {
                        PpwId = PpwId,
                        VesselId = VesselId,
                        SourceId = SourceId,
                        SourceTypeId = SourceTypeId
                    };

                    // The result is assigned through the setter once the awaited call finishes. If
                    // the call ends in OperationCanceledException, the assignment is skipped and
                    // the details stay null from the reset above.
                    StopWorkDetails = await VMService.DataService.VesselPMSService.GetCOWJobStopWorkDetails(request, token);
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

        /// <summary>
        /// Follows the same sequence as the stop-work loader, with the cancel request type, the
        /// cancel service call and CancelWorkDetails in their place. Keep the three loaders in step
        /// when changing one of them.
        /// </summary>
        private async Task GetCOWJobCancelWorkDetails()
        {
            // Cleared before the token swap, so the view shows no cancel details from an earlier
            // load while the new request runs.
            CancelWorkDetails = null;

            // Calls the same base token methods as the other two loaders.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            // Matched by RemoveIsBusy in the finally block, as in the stop-work loader, including
            // the path where a blank PpwId skips the request.
            AddIsBusy();

            try
            {
                if (!string.IsNullOrWhiteSpace(PpwId))
                {
                    var request = new COWJobCancelDetailReq()
                    {
                        PpwId = PpwId,
                        VesselId = VesselId,
                        SourceId = SourceId,
                        SourceTypeId = SourceTypeId
                    };

                    // A cancellation thrown here is caught below and leaves CancelWorkDetails
                    // null. Any other exception passes through the finally block and faults the
                    // task that ShowCalloutDetails did not await.
                    CancelWorkDetails = await VMService.DataService.VesselPMSService.GetCOWJobCancelDetails(request, token);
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

        /// <summary>
        /// Has the same shape as the other two loaders. Only the request it builds and the property
        /// it fills differ.
        /// </summary>
        private async Task GetCOWJobRejectedDetails()
        {
            RejectedWorkDetails = null;

            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            AddIsBusy();

            try
            {
                if (!string.IsNullOrWhiteSpace(PpwId))
                {
                    // Unlike the stop and cancel requests, the rejected-details request sends only
                    // the job id and vessel id, without the source ids.
                    var request = new COWJobRejectedDetailReq()
                    {
                        PpwId = PpwId,
                        VesselId = VesselId
                    };

                    // Fills RejectedWorkDetails from the service. As in the other loaders, a
                    // cancelled call leaves it null.
                    RejectedWorkDetails = await VMService.DataService.VesselPMSService.GetCOWJobRejectedDetails(request, token);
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

        /// <summary>
        /// Sends a smaller parameter set than ViewAdhocJoc: no status, source type, job, component
        /// or schedule task ids, no ParentId and no user authority detail.
        /// </summary>
        private void NavigateViewLinks()
        {
            // Passes IsWorkOrder so the links view can tell work orders from ad hoc jobs for the
            // same PpwId.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToWorkPlanningLinksNavigationView(NavigationContext,
                new PMSNavigationParameter()
                {
                    VesselId = VesselId,
                    WorkPlanningId = PpwId,
                    IsWorkOrder = IsWorkOrder,
                    SourceId = SourceId
                });
        }
        public override void Cleanup()
        {
            // Drops the cached commands before the base cleanup so this view model holds no
            // command objects after it is disposed.
            _showCallOutDetailsCommand = null;
            _viewAdhocJobCommand = null;
            _navigateViewLinksCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
