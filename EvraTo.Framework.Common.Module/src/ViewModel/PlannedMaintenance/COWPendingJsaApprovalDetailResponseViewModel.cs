/*
 * Wraps one COWPendingJsaApprovalDetailResponse row for binding. Entity-backed properties read and
 * write straight through to the wrapped object, while wrapper-only properties hold values derived
 * once during construction. Both constructors end in OnInitialised, which derives JSA, HSE and
 * permit KPI values, a JSA short code and a work-order-or-adhoc decision with its status, wraps
 * linked e-permit details, reads a risk colour from JSON risk details and builds the performing
 * authority display name. Two commands send the row's identifiers to planned-maintenance
 * navigation views, with IsWorkOrder choosing the view and the user authority detail passed to the
 * adhoc-job path.
 */
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    public partial class COWPendingJsaApprovalDetailResponseViewModel : BaseEntityWrapper<COWPendingJsaApprovalDetailResponse>
    {
        #region Data Members

        /// <summary>
        /// Authorities of the current user. The four-argument constructor or the
        /// UserAuthorityDetail setter fills it; after the two-argument constructor it stays null.
        /// ViewAdhocJoc forwards it unchanged in the parameters it builds.
        /// </summary>
        private WorkPlanningCurrentUserDetail _userAuthorityDetail;
        private string _awaitingApprovalNote;
        /// <summary>
        /// OnInitialised assigns each of the three KPI fields only when the matching Is...Required
        /// flag is true; otherwise the field keeps the type's default value.
        /// </summary>
        private KPI _jsaLinkStatusKPI;
        private KPI _hseLinkStatusKPI;
        private KPI _permitLinkStatusKPI;
        /// <summary>
        /// A short code that OnInitialised picks from LinkedJsaStatusId. It stays null when JSA is
        /// not required or when the id matches none of the compared statuses.
        /// </summary>
        private string _linkedJsaStatusShortCode;
        /// <summary>
        /// Nothing here reads it from the entity. It carries whatever the owner assigns through
        /// VesselId, and both navigation methods forward it.
        /// </summary>
        private string _vesselId;
        private bool _isWorkOrder;
        /// <summary>
        /// Stays null unless the entity has at least one linked e-permit detail. A null or empty
        /// source leaves null rather than an empty list, so anything bound to it must handle null.
        /// </summary>
        private List<LinkedWorkPlanningEPermitResponseViewModel> _linkedEPermitList;
        private string _status;
        private string _riskColor;
        /// <summary>
        /// OnInitialised builds this display name once. It is exposed through a getter-only
        /// property, so its change notification has to be raised by hand.
        /// </summary>
        private string _performanceAuthority;

        #endregion Data Members

        #region Properties

        /// <summary>
        /// Every entity-backed property follows the same pattern as this one. Both navigation
        /// methods forward PpwId as WorkPlanningId.
        /// </summary>
        public string PpwId
        {
            get
            {
                // A wrapper with no entity reads as the type's default, null here, instead of
                // throwing.
                return Entity == null ? default(string) : Entity.PpwId;
            }
            set
            {
                // With no entity the assignment is dropped silently and no change notification is
                // raised.
                if (Entity == null) return;
                // The Changing hook gets the value by ref, so an implementation can replace it
                // before the comparison and the write. With no implementation the value passes
                // through as given.
                OnPpwIdChanging(ref value);
                // The static object.Equals compares by value, ordinal for strings. An equal value
                // skips the write, the dirty mark and the Changed hook.
                if (!Equals(Entity.PpwId, value))
                {
                    Entity.PpwId = value;
                    // Dirty marking happens only on a real change, and before the Changed hook
                    // runs, so the hook sees the wrapper after AddConditionalIsDirty has done its
                    // work.
                    AddConditionalIsDirty();
                    OnPpwIdChanged();
                }
                // Notification is raised even when the value was equal. Bindings therefore refresh
                // on every assignment while the entity and the dirty state stay untouched.
                RaisePropertyChanged(() => PpwId);
            }
        }

        /// <summary>
        /// Both navigation methods forward SourceId under the same name.
        /// </summary>
        public string SourceId
        {
            get
            {
                return Entity == null ? default(string) : Entity.SourceId;
            }
            set
            {
                if (Entity == null) return;
                OnSourceIdChanging(ref value);
                if (!Equals(Entity.SourceId, value))
                {
                    Entity.SourceId = value;
                    AddConditionalIsDirty();
                    OnSourceIdChanged();
                }
                RaisePropertyChanged(() => SourceId);
            }
        }

        /// <summary>
        /// TaskName reaches the adhoc-job and plan dialog views as JobName.
        /// </summary>
        public string TaskName
        {
            get
            {
                return Entity == null ? default(string) : Entity.TaskName;
            }
            set
            {
                if (Entity == null) return;
                OnTaskNameChanging(ref value);
                if (!Equals(Entity.TaskName, value))
                {
                    Entity.TaskName = value;
                    AddConditionalIsDirty();
                    OnTaskNameChanged();
                }
                RaisePropertyChanged(() => TaskName);
            }
        }

        public System.DateTime? PlanDate
        {
            get
            {
                // Nullable date: a missing entity and an entity with no date both read as null, so
                // the getter cannot tell the two apart.
                return Entity == null ? default(System.DateTime?) : Entity.PlanDate;
            }
            set
            {
                if (Entity == null) return;
                OnPlanDateChanging(ref value);
                if (!Equals(Entity.PlanDate, value))
                {
                    Entity.PlanDate = value;
                    AddConditionalIsDirty();
                    OnPlanDateChanged();
                }
                RaisePropertyChanged(() => PlanDate);
            }
        }

        public System.DateTime? EstimatedCompletionDate
        {
            get
            {
                // Like the other nullable dates, Equals treats two nulls as equal, so setting null
                // over null marks nothing dirty.
                return Entity == null ? default(System.DateTime?) : Entity.EstimatedCompletionDate;
            }
            set
            {
                if (Entity == null) return;
                OnEstimatedCompletionDateChanging(ref value);
                if (!Equals(Entity.EstimatedCompletionDate, value))
                {
                    Entity.EstimatedCompletionDate = value;
                    AddConditionalIsDirty();
                    OnEstimatedCompletionDateChanged();
                }
                RaisePropertyChanged(() => EstimatedCompletionDate);
            }
        }

        /// <summary>
        /// SourceTypeId decides IsWorkOrder, but only once: OnInitialised compares it at
        /// construction. This setter does not itself refresh IsWorkOrder or Status.
        /// </summary>
        public string SourceTypeId
        {
            get
            {
                return Entity == null ? default(string) : Entity.SourceTypeId;
            }
            set
            {
                if (Entity == null) return;
                OnSourceTypeIdChanging(ref value);
                if (!Equals(Entity.SourceTypeId, value))
                {
                    Entity.SourceTypeId = value;
                    AddConditionalIsDirty();
                    OnSourceTypeIdChanged();
                }
                RaisePropertyChanged(() => SourceTypeId);
            }
        }

        /// <summary>
        /// ViewAdhocJoc forwards StatusId under the same name. It is separate from the wrapper-only
        /// Status further down.
        /// </summary>
        public string StatusId
        {
            get
            {
                return Entity == null ? default(string) : Entity.StatusId;
            }
            set
            {
                if (Entity == null) return;
                OnStatusIdChanging(ref value);
                if (!Equals(Entity.StatusId, value))
                {
                    Entity.StatusId = value;
                    AddConditionalIsDirty();
                    OnStatusIdChanged();
                }
                RaisePropertyChanged(() => StatusId);
            }
        }

        public string StatusDescription
        {
            get
            {
                return Entity == null ? default(string) : Entity.StatusDescription;
            }
            set
            {
                if (Entity == null) return;
                OnStatusDescriptionChanging(ref value);
                if (!Equals(Entity.StatusDescription, value))
                {
                    Entity.StatusDescription = value;
                    AddConditionalIsDirty();
                    OnStatusDescriptionChanged();
                }
                RaisePropertyChanged(() => StatusDescription);
            }
        }

        public string PerformingAuthorityCrwId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PerformingAuthorityCrwId;
            }
            set
            {
                if (Entity == null) return;
                OnPerformingAuthorityCrwIdChanging(ref value);
                if (!Equals(Entity.PerformingAuthorityCrwId, value))
                {
                    Entity.PerformingAuthorityCrwId = value;
                    AddConditionalIsDirty();
                    OnPerformingAuthorityCrwIdChanged();
                }
                RaisePropertyChanged(() => PerformingAuthorityCrwId);
            }
        }

        public string PerformingAuthorityCrwIdTp
        {
            get
            {
                return Entity == null ? default(string) : Entity.PerformingAuthorityCrwIdTp;
            }
            set
            {
                if (Entity == null) return;
                OnPerformingAuthorityCrwIdTpChanging(ref value);
                if (!Equals(Entity.PerformingAuthorityCrwIdTp, value))
                {
                    Entity.PerformingAuthorityCrwIdTp = value;
                    AddConditionalIsDirty();
                    OnPerformingAuthorityCrwIdTpChanged();
                }
                RaisePropertyChanged(() => PerformingAuthorityCrwIdTp);
            }
        }

        /// <summary>
        /// OnInitialised uses forename and surname to build PerformanceAuthority; the middle name
        /// is not part of that display value.
        /// </summary>
        public string PerformingAuthorityForename
        {
            get
            {
                return Entity == null ? default(string) : Entity.PerformingAuthorityForename;
            }
            set
            {
                if (Entity == null) return;
                OnPerformingAuthorityForenameChanging(ref value);
                if (!Equals(Entity.PerformingAuthorityForename, value))
                {
                    Entity.PerformingAuthorityForename = value;
                    AddConditionalIsDirty();
                    OnPerformingAuthorityForenameChanged();
                }
                RaisePropertyChanged(() => PerformingAuthorityForename);
            }
        }

        public string PerformingAuthorityMiddlename
        {
            get
            {
                return Entity == null ? default(string) : Entity.PerformingAuthorityMiddlename;
            }
            set
            {
                if (Entity == null) return;
                OnPerformingAuthorityMiddlenameChanging(ref value);
                if (!Equals(Entity.PerformingAuthorityMiddlename, value))
                {
                    Entity.PerformingAuthorityMiddlename = value;
                    AddConditionalIsDirty();
                    OnPerformingAuthorityMiddlenameChanged();
                }
                RaisePropertyChanged(() => PerformingAuthorityMiddlename);
            }
        }

        public string PerformingAuthoritySurname
        {
            get
            {
                return Entity == null ? default(string) : Entity.PerformingAuthoritySurname;
            }
            set
            {
                if (Entity == null) return;
                OnPerformingAuthoritySurnameChanging(ref value);
                if (!Equals(Entity.PerformingAuthoritySurname, value))
                {
                    Entity.PerformingAuthoritySurname = value;
                    AddConditionalIsDirty();
                    OnPerformingAuthoritySurnameChanged();
                }
                RaisePropertyChanged(() => PerformingAuthoritySurname);
            }
        }

        public string PerformingAuthorityRnkId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PerformingAuthorityRnkId;
            }
            set
            {
                if (Entity == null) return;
                OnPerformingAuthorityRnkIdChanging(ref value);
                if (!Equals(Entity.PerformingAuthorityRnkId, value))
                {
                    Entity.PerformingAuthorityRnkId = value;
                    AddConditionalIsDirty();
                    OnPerformingAuthorityRnkIdChanged();
                }
                RaisePropertyChanged(() => PerformingAuthorityRnkId);
            }
        }

        public string StatusColor
        {
            get
            {
                return Entity == null ? default(string) : Entity.StatusColor;
            }
            set
            {
                if (Entity == null) return;
                OnStatusColorChanging(ref value);
                if (!Equals(Entity.StatusColor, value))
                {
                    Entity.StatusColor = value;
                    AddConditionalIsDirty();
                    OnStatusColorChanged();
                }
                RaisePropertyChanged(() => StatusColor);
            }
        }

        public string JobNumber
        {
            get
            {
                return Entity == null ? default(string) : Entity.JobNumber;
            }
            set
            {
                if (Entity == null) return;
                OnJobNumberChanging(ref value);
                if (!Equals(Entity.JobNumber, value))
                {
                    Entity.JobNumber = value;
                    AddConditionalIsDirty();
                    OnJobNumberChanged();
                }
                RaisePropertyChanged(() => JobNumber);
            }
        }

        /// <summary>
        /// OnInitialised matches LinkedJsaStatusId against JSAStatus keys to pick both the JSA KPI
        /// and LinkedJsaStatusShortCode.
        /// </summary>
        public string LinkedJsaStatusId
        {
            get
            {
                return Entity == null ? default(string) : Entity.LinkedJsaStatusId;
            }
            set
            {
                if (Entity == null) return;
                OnLinkedJsaStatusIdChanging(ref value);
                if (!Equals(Entity.LinkedJsaStatusId, value))
                {
                    Entity.LinkedJsaStatusId = value;
                    AddConditionalIsDirty();
                    OnLinkedJsaStatusIdChanged();
                }
                RaisePropertyChanged(() => LinkedJsaStatusId);
            }
        }

        public string LinkedJsaStatusName
        {
            get
            {
                return Entity == null ? default(string) : Entity.LinkedJsaStatusName;
            }
            set
            {
                if (Entity == null) return;
                OnLinkedJsaStatusNameChanging(ref value);
                if (!Equals(Entity.LinkedJsaStatusName, value))
                {
                    Entity.LinkedJsaStatusName = value;
                    AddConditionalIsDirty();
                    OnLinkedJsaStatusNameChanged();
                }
                RaisePropertyChanged(() => LinkedJsaStatusName);
            }
        }

        public System.DateTime? DueDate
        {
            get
            {
                return Entity == null ? default(System.DateTime?) : Entity.DueDate;
            }
            set
            {
                if (Entity == null) return;
                OnDueDateChanging(ref value);
                if (!Equals(Entity.DueDate, value))
                {
                    Entity.DueDate = value;
                    AddConditionalIsDirty();
                    OnDueDateChanged();
                }
                RaisePropertyChanged(() => DueDate);
            }
        }

        /// <summary>
        /// ViewAdhocJoc forwards PstId, PjbId and PtrId as ScheduleTaskId, JobId and ComponentId.
        /// Neither navigation method passes PgrId.
        /// </summary>
        public string PstId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PstId;
            }
            set
            {
                if (Entity == null) return;
                OnPstIdChanging(ref value);
                if (!Equals(Entity.PstId, value))
                {
                    Entity.PstId = value;
                    AddConditionalIsDirty();
                    OnPstIdChanged();
                }
                RaisePropertyChanged(() => PstId);
            }
        }

        public string PgrId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PgrId;
            }
            set
            {
                if (Entity == null) return;
                OnPgrIdChanging(ref value);
                if (!Equals(Entity.PgrId, value))
                {
                    Entity.PgrId = value;
                    AddConditionalIsDirty();
                    OnPgrIdChanged();
                }
                RaisePropertyChanged(() => PgrId);
            }
        }

        public string PtrId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PtrId;
            }
            set
            {
                if (Entity == null) return;
                OnPtrIdChanging(ref value);
                if (!Equals(Entity.PtrId, value))
                {
                    Entity.PtrId = value;
                    AddConditionalIsDirty();
                    OnPtrIdChanged();
                }
                RaisePropertyChanged(() => PtrId);
            }
        }

        public string PjbId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PjbId;
            }
            set
            {
                if (Entity == null) return;
                OnPjbIdChanging(ref value);
                if (!Equals(Entity.PjbId, value))
                {
                    Entity.PjbId = value;
                    AddConditionalIsDirty();
                    OnPjbIdChanged();
                }
                RaisePropertyChanged(() => PjbId);
            }
        }

        public string JobTypeId
        {
            get
            {
                return Entity == null ? default(string) : Entity.JobTypeId;
            }
            set
            {
                if (Entity == null) return;
                OnJobTypeIdChanging(ref value);
                if (!Equals(Entity.JobTypeId, value))
                {
                    Entity.JobTypeId = value;
                    AddConditionalIsDirty();
                    OnJobTypeIdChanged();
                }
                RaisePropertyChanged(() => JobTypeId);
            }
        }

        public string ComponentName
        {
            get
            {
                return Entity == null ? default(string) : Entity.ComponentName;
            }
            set
            {
                if (Entity == null) return;
                OnComponentNameChanging(ref value);
                if (!Equals(Entity.ComponentName, value))
                {
                    Entity.ComponentName = value;
                    AddConditionalIsDirty();
                    OnComponentNameChanged();
                }
                RaisePropertyChanged(() => ComponentName);
            }
        }

        public string JobType
        {
            get
            {
                return Entity == null ? default(string) : Entity.JobType;
            }
            set
            {
                if (Entity == null) return;
                OnJobTypeChanging(ref value);
                if (!Equals(Entity.JobType, value))
                {
                    Entity.JobType = value;
                    AddConditionalIsDirty();
                    OnJobTypeChanged();
                }
                RaisePropertyChanged(() => JobType);
            }
        }

        public string JobTypeDescription
        {
            get
            {
                return Entity == null ? default(string) : Entity.JobTypeDescription;
            }
            set
            {
                if (Entity == null) return;
                OnJobTypeDescriptionChanging(ref value);
                if (!Equals(Entity.JobTypeDescription, value))
                {
                    Entity.JobTypeDescription = value;
                    AddConditionalIsDirty();
                    OnJobTypeDescriptionChanged();
                }
                RaisePropertyChanged(() => JobTypeDescription);
            }
        }

        public string MlaIdRiskFactor
        {
            get
            {
                return Entity == null ? default(string) : Entity.MlaIdRiskFactor;
            }
            set
            {
                if (Entity == null) return;
                OnMlaIdRiskFactorChanging(ref value);
                if (!Equals(Entity.MlaIdRiskFactor, value))
                {
                    Entity.MlaIdRiskFactor = value;
                    AddConditionalIsDirty();
                    OnMlaIdRiskFactorChanged();
                }
                RaisePropertyChanged(() => MlaIdRiskFactor);
            }
        }

        public string RiskFactor
        {
            get
            {
                return Entity == null ? default(string) : Entity.RiskFactor;
            }
            set
            {
                if (Entity == null) return;
                OnRiskFactorChanging(ref value);
                if (!Equals(Entity.RiskFactor, value))
                {
                    Entity.RiskFactor = value;
                    AddConditionalIsDirty();
                    OnRiskFactorChanged();
                }
                RaisePropertyChanged(() => RiskFactor);
            }
        }

        public string RiskFactorDescription
        {
            get
            {
                return Entity == null ? default(string) : Entity.RiskFactorDescription;
            }
            set
            {
                if (Entity == null) return;
                OnRiskFactorDescriptionChanging(ref value);
                if (!Equals(Entity.RiskFactorDescription, value))
                {
                    Entity.RiskFactorDescription = value;
                    AddConditionalIsDirty();
                    OnRiskFactorDescriptionChanged();
                }
                RaisePropertyChanged(() => RiskFactorDescription);
            }
        }

        /// <summary>
        /// OnInitialised parses this text as JSON to get RiskColor, but only when RiskFactor is
        /// also non-blank.
        /// </summary>
        public string RiskFactorDetails
        {
            get
            {
                return Entity == null ? default(string) : Entity.RiskFactorDetails;
            }
            set
            {
                if (Entity == null) return;
                OnRiskFactorDetailsChanging(ref value);
                if (!Equals(Entity.RiskFactorDetails, value))
                {
                    Entity.RiskFactorDetails = value;
                    AddConditionalIsDirty();
                    OnRiskFactorDetailsChanged();
                }
                RaisePropertyChanged(() => RiskFactorDetails);
            }
        }

        /// <summary>
        /// Nullable int. The getter returns null both when no entity is wrapped and when the entity
        /// has no reference number.
        /// </summary>
        public System.Nullable<int> LinkedJsaRefNo
        {
            get
            {
                return Entity == null ? default(System.Nullable<int>) : Entity.LinkedJsaRefNo;
            }
            set
            {
                if (Entity == null) return;
                OnLinkedJsaRefNoChanging(ref value);
                if (!Equals(Entity.LinkedJsaRefNo, value))
                {
                    Entity.LinkedJsaRefNo = value;
                    AddConditionalIsDirty();
                    OnLinkedJsaRefNoChanged();
                }
                RaisePropertyChanged(() => LinkedJsaRefNo);
            }
        }

        public string LinkedJsaUpdatedSite
        {
            get
            {
                return Entity == null ? default(string) : Entity.LinkedJsaUpdatedSite;
            }
            set
            {
                if (Entity == null) return;
                OnLinkedJsaUpdatedSiteChanging(ref value);
                if (!Equals(Entity.LinkedJsaUpdatedSite, value))
                {
                    Entity.LinkedJsaUpdatedSite = value;
                    AddConditionalIsDirty();
                    OnLinkedJsaUpdatedSiteChanged();
                }
                RaisePropertyChanged(() => LinkedJsaUpdatedSite);
            }
        }

        /// <summary>
        /// The six Required and Mapped flags read false without an entity. In OnInitialised each
        /// Required flag decides whether its Mapped flag is consulted at all.
        /// </summary>
        public bool IsJsaRequired
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsJsaRequired;
            }
            set
            {
                if (Entity == null) return;
                OnIsJsaRequiredChanging(ref value);
                if (!Equals(Entity.IsJsaRequired, value))
                {
                    Entity.IsJsaRequired = value;
                    AddConditionalIsDirty();
                    OnIsJsaRequiredChanged();
                }
                RaisePropertyChanged(() => IsJsaRequired);
            }
        }

        public bool IsJsaMapped
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsJsaMapped;
            }
            set
            {
                if (Entity == null) return;
                OnIsJsaMappedChanging(ref value);
                if (!Equals(Entity.IsJsaMapped, value))
                {
                    Entity.IsJsaMapped = value;
                    AddConditionalIsDirty();
                    OnIsJsaMappedChanged();
                }
                RaisePropertyChanged(() => IsJsaMapped);
            }
        }

        public bool IsHseRequired
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsHseRequired;
            }
            set
            {
                if (Entity == null) return;
                OnIsHseRequiredChanging(ref value);
                if (!Equals(Entity.IsHseRequired, value))
                {
                    Entity.IsHseRequired = value;
                    AddConditionalIsDirty();
                    OnIsHseRequiredChanged();
                }
                RaisePropertyChanged(() => IsHseRequired);
            }
        }

        public bool IsHseMapped
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsHseMapped;
            }
            set
            {
                if (Entity == null) return;
                OnIsHseMappedChanging(ref value);
                if (!Equals(Entity.IsHseMapped, value))
                {
                    Entity.IsHseMapped = value;
                    AddConditionalIsDirty();
                    OnIsHseMappedChanged();
                }
                RaisePropertyChanged(() => IsHseMapped);
            }
        }

        public bool IsPermitRequired
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsPermitRequired;
            }
            set
            {
                if (Entity == null) return;
                OnIsPermitRequiredChanging(ref value);
                if (!Equals(Entity.IsPermitRequired, value))
                {
                    Entity.IsPermitRequired = value;
                    AddConditionalIsDirty();
                    OnIsPermitRequiredChanged();
                }
                RaisePropertyChanged(() => IsPermitRequired);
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
                if (Entity == null) return;
                OnIsPermitMappedChanging(ref value);
                if (!Equals(Entity.IsPermitMapped, value))
                {
                    Entity.IsPermitMapped = value;
                    AddConditionalIsDirty();
                    OnIsPermitMappedChanged();
                }
                RaisePropertyChanged(() => IsPermitMapped);
            }
        }

        public string WorkOrderStatusId
        {
            get
            {
                return Entity == null ? default(string) : Entity.WorkOrderStatusId;
            }
            set
            {
                if (Entity == null) return;
                OnWorkOrderStatusIdChanging(ref value);
                if (!Equals(Entity.WorkOrderStatusId, value))
                {
                    Entity.WorkOrderStatusId = value;
                    AddConditionalIsDirty();
                    OnWorkOrderStatusIdChanged();
                }
                RaisePropertyChanged(() => WorkOrderStatusId);
            }
        }

        /// <summary>
        /// When IsWorkOrder is true, OnInitialised copies this value into Status.
        /// </summary>
        public string WorkOrderStatus
        {
            get
            {
                return Entity == null ? default(string) : Entity.WorkOrderStatus;
            }
            set
            {
                if (Entity == null) return;
                OnWorkOrderStatusChanging(ref value);
                if (!Equals(Entity.WorkOrderStatus, value))
                {
                    Entity.WorkOrderStatus = value;
                    AddConditionalIsDirty();
                    OnWorkOrderStatusChanged();
                }
                RaisePropertyChanged(() => WorkOrderStatus);
            }
        }

        /// <summary>
        /// The wrapper-only properties from here on keep their values in private fields through the
        /// base class's Set. They are not written to Entity, are not marked dirty, and still work
        /// when Entity is null.
        /// </summary>
        public string AwaitingApprovalNote
        {
            get
            {
                return _awaitingApprovalNote;
            }
            set
            {
                Set(nameof(AwaitingApprovalNote), ref _awaitingApprovalNote, value);
            }
        }

        /// <summary>
        /// Passing nameof to Set keeps the notified name in step if the property is renamed.
        /// </summary>
        public KPI JsaLinkStatusKPI
        {
            get
            {
                return _jsaLinkStatusKPI;
            }
            set
            {
                Set(nameof(JsaLinkStatusKPI), ref _jsaLinkStatusKPI, value);
            }
        }

        public KPI HseLinkStatusKPI
        {
            get
            {
                return _hseLinkStatusKPI;
            }
            set
            {
                Set(nameof(HseLinkStatusKPI), ref _hseLinkStatusKPI, value);
            }
        }

        public KPI PermitLinkStatusKPI
        {
            get
            {
                return _permitLinkStatusKPI;
            }
            set
            {
                Set(nameof(PermitLinkStatusKPI), ref _permitLinkStatusKPI, value);
            }
        }

        public string LinkedJsaStatusShortCode
        {
            get
            {
                return _linkedJsaStatusShortCode;
            }
            set
            {
                Set(nameof(LinkedJsaStatusShortCode), ref _linkedJsaStatusShortCode, value);
            }
        }

        public string VesselId
        {
            get
            {
                return _vesselId;
            }
            set
            {
                Set(nameof(VesselId), ref _vesselId, value);
            }
        }

        /// <summary>
        /// The public setter lets callers overwrite the value OnInitialised derived. Both
        /// navigation methods read whatever value is current.
        /// </summary>
        public bool IsWorkOrder
        {
            get
            {
                return _isWorkOrder;
            }
            set
            {
                Set(nameof(IsWorkOrder), ref _isWorkOrder, value);
            }
        }

        /// <summary>
        /// Assigning a new list raises notification. Adding to or removing from the existing List
        /// raises none, because List&lt;T&gt; does not report its changes.
        /// </summary>
        public List<LinkedWorkPlanningEPermitResponseViewModel> LinkedEPermitList
        {
            get
            {
                return _linkedEPermitList;
            }
            set
            {
                Set(nameof(LinkedEPermitList), ref _linkedEPermitList, value);
            }
        }

        /// <summary>
        /// Holds the literal "Adhoc" for rows that are not work orders and a copy of
        /// WorkOrderStatus otherwise. Later edits through the WorkOrderStatus setter do not flow
        /// into it.
        /// </summary>
        public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                Set(nameof(Status), ref _status, value);
            }
        }

        /// <summary>
        /// Filled only from the parsed risk details; otherwise it stays null.
        /// </summary>
        public string RiskColor
        {
            get
            {
                return _riskColor;
            }
            set
            {
                Set(nameof(RiskColor), ref _riskColor, value);
            }
        }

        /// <summary>
        /// Getter-only: OnInitialised builds the value, and later edits through the name setters do
        /// not change it.
        /// </summary>
        public string PerformanceAuthority => _performanceAuthority;

        #endregion Properties

        #region Commands

        /// <summary>
        /// Each command is created on first read and cached in its field, so bindings always get
        /// the same instance. No can-execute delegate is given, so MvvmLight's RelayCommand reports
        /// it as always executable.
        /// </summary>
        private RelayCommand _navigateViewLinksCommand;
        public RelayCommand NavigateViewLinksCommand => _navigateViewLinksCommand ?? (_navigateViewLinksCommand = new RelayCommand(NavigateViewLinks));

        private RelayCommand _viewAdhocJobCommand;
        /// <summary>
        /// Bound to ViewAdhocJoc, which opens either the plan dialog or the adhoc-job editor
        /// depending on IsWorkOrder.
        /// </summary>
        public RelayCommand ViewAdhocJobCommand => _viewAdhocJobCommand ?? (_viewAdhocJobCommand = new RelayCommand(ViewAdhocJoc));

        #endregion Commands

        /// <summary>
        /// Builds a wrapper around a new, empty response. OnCreated runs before OnInitialised, and
        /// no user authority detail is stored.
        /// </summary>
        public COWPendingJsaApprovalDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new COWPendingJsaApprovalDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            // Only this constructor calls OnCreated; the loading constructor below skips it, so
            // logic needed on both paths must live in OnInitialised.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Wraps a loaded row for the given user, whose authorities decide what the row allows.
        /// </summary>
        public COWPendingJsaApprovalDetailResponseViewModel(COWPendingJsaApprovalDetailResponse entity, INavigationContext context, bool isStartMarkingDirty, WorkPlanningCurrentUserDetail userAuthorityDetail)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Stored before OnInitialised runs, although OnInitialised itself does not read it.
            _userAuthorityDetail = userAuthorityDetail;
            OnInitialised();
        }

        /// <summary>
        /// Derives all wrapper-only display state from the entity as it stands at construction.
        /// Most steps go through entity-backed properties, but the e-permit check reads
        /// Entity.LinkedEPermitDetails directly, so Entity must be non-null here.
        /// </summary>
        private void OnInitialised()
        {
            // Exact, case-sensitive string comparison against the key for
            // WorkPlanningSource.WorkOrder. Any other source type text counts as adhoc.
            IsWorkOrder = SourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.WorkOrder);

            if (IsJsaRequired)
            {
                // Example: required and mapped, with LinkedJsaStatusId equal to the Completed or
                // Cancelled key, gives Success. Mapped with the Approved key gives Warning.
                // Required but not mapped gives NotAvailable whatever the status id.
                JsaLinkStatusKPI = IsJsaMapped
                    ? (LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.Cancelled)
                        || LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.Completed)
                    ? KPI.Success : KPI.Warning) : KPI.NotAvailable;

                // These are separate ifs, not else-ifs. When the keys differ at most one matches,
                // and an id that matches none leaves the short code as it was, which is null on a
                // new wrapper.
                if (LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.Planned))
                {
                    // Each code is a literal tied to one JSAStatus key. A status without its own
                    // branch here leaves the code unset.
                    LinkedJsaStatusShortCode = "PL";
                }
                if (LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.Revision))
                {
                    LinkedJsaStatusShortCode = "ZZ";
                }
                if (LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.Completed))
                {
                    LinkedJsaStatusShortCode = "C";
                }
                if (LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.Reopened))
                {
                    LinkedJsaStatusShortCode = "RJ";
                }
                if (LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.Approved))
                {
                    LinkedJsaStatusShortCode = "AP";
                }
                if (LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.Open))
                {
                    LinkedJsaStatusShortCode = "OP";
                }
                if (LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.ReadyToOpen))
                {
                    LinkedJsaStatusShortCode = "RO";
                }
                if (LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.Cancelled))
                {
                    LinkedJsaStatusShortCode = "A";
                }
            }
            // HSE has only two outcomes: Success when mapped, NotAvailable when not.
            if (IsHseRequired)
            {
                HseLinkStatusKPI = IsHseMapped ? KPI.Success : KPI.NotAvailable;
            }
            if (IsPermitRequired)
            {
                // Permit outcomes differ from the HSE ones: mapped gives Warning, unmapped gives
                // Pending, and neither gives Success.
                PermitLinkStatusKPI = IsPermitMapped ? KPI.Warning : KPI.Pending;
            }
            // The Any() check avoids building an empty list. Each detail is wrapped with this
            // row's NavigationContext, and the new list replaces any earlier one through
            // LinkedEPermitList's Set.
            if (Entity.LinkedEPermitDetails != null && Entity.LinkedEPermitDetails.Any())
            {
                LinkedEPermitList = new List<LinkedWorkPlanningEPermitResponseViewModel>(Entity.LinkedEPermitDetails.Select(x => new LinkedWorkPlanningEPermitResponseViewModel(x, NavigationContext)));
            }
            // Example: a SourceTypeId that does not equal the work-order key gives Status "Adhoc"
            // whatever WorkOrderStatus holds. An equal one gives Status = WorkOrderStatus, which
            // may be null.
            if (!IsWorkOrder)
            {
                Status = "Adhoc";
            }
            else
            {
                Status = WorkOrderStatus;
            }
            // Both texts must be non-blank, and whitespace-only text counts as blank and leaves
            // RiskColor unset. RiskFactorDetails must then hold JSON for
            // WorkPlanningRiskFactorDetails, because a parse error from JsonConvert propagates out
            // of the constructor.
            if (!string.IsNullOrWhiteSpace(RiskFactor) && !string.IsNullOrWhiteSpace(RiskFactorDetails))
            {
                var riskFactorDetails = JsonConvert.DeserializeObject<WorkPlanningRiskFactorDetails>(RiskFactorDetails);
                // Only RiskColor is taken from the parsed object; the rest of it is discarded.
                RiskColor = riskFactorDetails.RiskColor;
            }

            // Example: forename "A" with surname "B" gives "A, B", and a blank surname leaves just
            // "A". A null forename with surname "B" gives ", B", because interpolation renders
            // null as empty.
            _performanceAuthority = PerformingAuthorityForename;

            if (!string.IsNullOrWhiteSpace(PerformingAuthoritySurname))
            {
                // A comma and a space separate the forename from the surname, forename first.
                _performanceAuthority = $"{_performanceAuthority}, {PerformingAuthoritySurname}";
            }

            // Raised by hand because PerformanceAuthority has no setter that could notify for it.
            RaisePropertyChanged(() => PerformanceAuthority);
        }

        /// <summary>
        /// Opens the work-planning links view. VesselId comes from the wrapper-only property, PpwId
        /// and SourceId from the entity, and IsWorkOrder is the flag's current value.
        /// </summary>
        private void NavigateViewLinks()
        {
            // PpwId goes in as WorkPlanningId here, the same mapping ViewAdhocJoc uses.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToWorkPlanningLinksNavigationView(NavigationContext, new PMSNavigationParameter
            {
                VesselId = VesselId,
                WorkPlanningId = PpwId,
                IsWorkOrder = IsWorkOrder,
                SourceId = SourceId,
            });
        }

        /// <summary>
        /// Builds one parameter object with this row's ids, the stored user authority detail and
        /// IsInViewMode = true, then picks the target view. ParentId is the base wrapper's ID.
        /// </summary>
        private void ViewAdhocJoc()
        {
            var data = new PMSNavigationParameter()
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

            // Uses the current IsWorkOrder, which OnInitialised derived and which its public
            // setter can overwrite; SourceTypeId is not checked again here.
            if (IsWorkOrder)
            {
                // Work orders open the plan dialog with the same parameter object the adhoc path
                // would get.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(NavigationContext, data);
            }
            else
            {
                // Every row that is not a work order opens the adhoc-job editor, in view mode
                // because of IsInViewMode.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(NavigationContext, data);
            }
        }
        /// <summary>
        /// Changing hooks take the value by ref so they can rewrite it before the comparison. A
        /// partial method with no implementing body does nothing, and calls to it are dropped along
        /// with their argument evaluation.
        /// </summary>
        partial void OnPpwIdChanging(ref string value);
        /// <summary>
        /// Changed hooks run only after a real change has been written and marked dirty, and before
        /// the setter raises PropertyChanged.
        /// </summary>
        partial void OnPpwIdChanged();
        partial void OnSourceIdChanging(ref string value);
        partial void OnSourceIdChanged();
        partial void OnTaskNameChanging(ref string value);
        partial void OnTaskNameChanged();
        partial void OnPlanDateChanging(ref System.DateTime? value);
        partial void OnPlanDateChanged();
        partial void OnEstimatedCompletionDateChanging(ref System.DateTime? value);
        partial void OnEstimatedCompletionDateChanged();
        partial void OnSourceTypeIdChanging(ref string value);
        partial void OnSourceTypeIdChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnStatusDescriptionChanging(ref string value);
        partial void OnStatusDescriptionChanged();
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
        partial void OnStatusColorChanging(ref string value);
        partial void OnStatusColorChanged();
        partial void OnJobNumberChanging(ref string value);
        partial void OnJobNumberChanged();
        partial void OnLinkedJsaStatusIdChanging(ref string value);
        partial void OnLinkedJsaStatusIdChanged();
        partial void OnLinkedJsaStatusNameChanging(ref string value);
        partial void OnLinkedJsaStatusNameChanged();
        partial void OnDueDateChanging(ref System.DateTime? value);
        partial void OnDueDateChanged();
        partial void OnPstIdChanging(ref string value);
        partial void OnPstIdChanged();
        partial void OnPgrIdChanging(ref string value);
        partial void OnPgrIdChanged();
        partial void OnPtrIdChanging(ref string value);
        partial void OnPtrIdChanged();
        partial void OnPjbIdChanging(ref string value);
        partial void OnPjbIdChanged();
        partial void OnJobTypeIdChanging(ref string value);
        partial void OnJobTypeIdChanged();
        partial void OnComponentNameChanging(ref string value);
        partial void OnComponentNameChanged();
        partial void OnJobTypeChanging(ref string value);
        partial void OnJobTypeChanged();
        partial void OnJobTypeDescriptionChanging(ref string value);
        partial void OnJobTypeDescriptionChanged();
        partial void OnMlaIdRiskFactorChanging(ref string value);
        partial void OnMlaIdRiskFactorChanged();
        partial void OnRiskFactorChanging(ref string value);
        partial void OnRiskFactorChanged();
        partial void OnRiskFactorDescriptionChanging(ref string value);
        partial void OnRiskFactorDescriptionChanged();
        partial void OnRiskFactorDetailsChanging(ref string value);
        partial void OnRiskFactorDetailsChanged();
        partial void OnLinkedJsaRefNoChanging(ref System.Nullable<int> value);
        partial void OnLinkedJsaRefNoChanged();
        partial void OnLinkedJsaUpdatedSiteChanging(ref string value);
        partial void OnLinkedJsaUpdatedSiteChanged();
        /// <summary>
        /// The setters for these flags do not themselves recompute the KPI values that
        /// OnInitialised derived from them.
        /// </summary>
        partial void OnIsJsaRequiredChanging(ref bool value);
        partial void OnIsJsaRequiredChanged();
        partial void OnIsJsaMappedChanging(ref bool value);
        partial void OnIsJsaMappedChanged();
        partial void OnIsHseRequiredChanging(ref bool value);
        partial void OnIsHseRequiredChanged();
        partial void OnIsHseMappedChanging(ref bool value);
        partial void OnIsHseMappedChanged();
        partial void OnIsPermitRequiredChanging(ref bool value);
        partial void OnIsPermitRequiredChanged();
        partial void OnIsPermitMappedChanging(ref bool value);
        partial void OnIsPermitMappedChanged();
        partial void OnWorkOrderStatusIdChanging(ref string value);
        partial void OnWorkOrderStatusIdChanged();
        partial void OnWorkOrderStatusChanging(ref string value);
        partial void OnWorkOrderStatusChanged();

        /// <summary>
        /// Gives public access to the field the four-argument constructor fills. Whatever is set
        /// here is what ViewAdhocJoc forwards next.
        /// </summary>
        public WorkPlanningCurrentUserDetail UserAuthorityDetail
        {
            get { return _userAuthorityDetail; }
            // There is no equality check, so every assignment raises notification, even when the
            // same object is set again.
            set
            {
                _userAuthorityDetail = value;
                RaisePropertyChanged(() => UserAuthorityDetail);
            }
        }
    }
}
