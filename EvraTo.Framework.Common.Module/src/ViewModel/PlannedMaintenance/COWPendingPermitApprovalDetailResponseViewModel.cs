/*
 * Wraps one pending permit-approval row for planned maintenance as a bindable view model and opens
 * related views from it. The entity-backed properties pass reads and writes straight through to
 * the wrapped COWPendingPermitApprovalDetailResponse, while a second group of properties holds
 * values that exist only on the view model. Both constructors end by calling OnInitialised, which
 * reads the entity once and fills the view-only values: the work-order flag, the JSA, HSE and
 * permit KPIs, the JSA short code, the e-permit child list, the status text, the risk colour and
 * the performing authority name. The two commands combine these derived values with the raw
 * identifiers to build a PMSNavigationParameter for the planned-maintenance navigation service.
 * The partial hook declarations at the end let another part of the class react to, or rewrite,
 * each entity property change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Newtonsoft.Json;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    public partial class COWPendingPermitApprovalDetailResponseViewModel : BaseEntityWrapper<COWPendingPermitApprovalDetailResponse>
    {
        /// <summary>
        /// Only the constructor that takes an entity sets this field. ViewAdhocJoc is the only
        /// reader, and it copies the field into the navigation parameter. On the other constructor
        /// it stays null.
        /// </summary>
        WorkPlanningCurrentUserDetail _userAuthorityDetail;
        /// <summary>
        /// Backing field for AwaitingApprovalNote. Nothing in this class assigns it except the
        /// property setter, and OnInitialised leaves it alone.
        /// </summary>
        string _awaitingApprovalNote;
        /// <summary>
        /// OnInitialised writes this only when IsJsaRequired is true, from IsJsaMapped and
        /// LinkedJsaStatusId. Otherwise it keeps the KPI type's default value.
        /// </summary>
        KPI _jsaLinkStatusKPI;
        /// <summary>
        /// OnInitialised writes this only when IsHseRequired is true, and then from IsHseMapped
        /// alone.
        /// </summary>
        KPI _hseLinkStatusKPI;
        /// <summary>
        /// OnInitialised writes this only when IsPermitRequired is true, and then from
        /// IsPermitMapped alone.
        /// </summary>
        KPI _permitLinkStatusKPI;
        /// <summary>
        /// Holds the short code picked in OnInitialised. It stays null when no JSA is required or
        /// when the status id matches none of the JSAStatus keys tested there.
        /// </summary>
        string _linkedJsaStatusShortCode;
        /// <summary>
        /// Nothing in this class assigns the vessel id. Both navigation commands copy whatever
        /// value it holds when they run, including null.
        /// </summary>
        string _vesselId;
        /// <summary>
        /// Read by the Status choice in OnInitialised and by both navigation commands, so all three
        /// follow the same value.
        /// </summary>
        bool _isWorkOrder;
        /// <summary>
        /// Each element wraps one entry of Entity.LinkedEPermitDetails, in the order Select yields
        /// them.
        /// </summary>
        List<LinkedWorkPlanningEPermitResponseViewModel> _linkedEPermitList;
        /// <summary>
        /// Holds the display status, which is either the fixed ad hoc label or a copy of
        /// WorkOrderStatus taken during initialisation.
        /// </summary>
        string _status;
        /// <summary>
        /// Filled only from the deserialised risk factor details. It stays null when RiskFactor or
        /// RiskFactorDetails is blank.
        /// </summary>
        string _riskColor;
        /// <summary>
        /// OnInitialised is the only writer, because the public property exposes a getter alone.
        /// </summary>
        string _performanceAuthority;

        #region ViewModel Properties

        /// <summary>
        /// Every entity-backed property follows the same rules. With no entity, the getter returns
        /// the type's default and the setter does nothing. The Changing hook may rewrite the
        /// incoming value before it is compared. The entity is updated, marked dirty and the
        /// Changed hook called only when the value really differs. PropertyChanged is raised even
        /// when the value is unchanged.
        /// </summary>
        public string PpwId
        {
            get
            {
                // Here default(string) is null, so a wrapper without an entity reports PpwId as
                // null rather than empty.
                return this.Entity == null ? default(string) : this.Entity.PpwId;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPpwIdChanging(ref value);
                    // Object.Equals treats two nulls as equal and otherwise compares strings by
                    // value, case-sensitively. Changing "ab" to "AB" therefore counts as a change
                    // and marks the entity dirty.
                    if (!Object.Equals(this.Entity.PpwId, value))
                    {
                        this.Entity.PpwId = value;
                        // Dirty-marking runs before the Changed hook, so the hook sees the wrapper
                        // after AddConditionalIsDirty has run.
                        this.AddConditionalIsDirty();
                        this.OnPpwIdChanged();
                    }
                    // The expression form takes the property name from the lambda, so renaming
                    // PpwId keeps the notification in step.
                    this.RaisePropertyChanged(() => this.PpwId);
                }
            }
        }
             
        /// <summary>
        /// SourceId is copied into the SourceId of both navigation parameters, for the links view
        /// and for the job views.
        /// </summary>
        public string SourceId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.SourceId;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnSourceIdChanging(ref value);
                    if (!Object.Equals(this.Entity.SourceId, value))
                    {
                        this.Entity.SourceId = value;
                        this.AddConditionalIsDirty();
                        this.OnSourceIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.SourceId);
                }
            }
        }
             
        /// <summary>
        /// TaskName is forwarded to the job views as JobName.
        /// </summary>
        public string TaskName
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.TaskName;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTaskNameChanging(ref value);
                    if (!Object.Equals(this.Entity.TaskName, value))
                    {
                        this.Entity.TaskName = value;
                        this.AddConditionalIsDirty();
                        this.OnTaskNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.TaskName);
                }
            }
        }
             
        /// <summary>
        /// For nullable dates, Object.Equals compares the boxed values. Null against null is no
        /// change, and two DateTime values with the same ticks are equal even when their Kind
        /// differs.
        /// </summary>
        public Nullable<System.DateTime> PlanDate
        {
            get
            {
                // The default of a nullable date is null, so a wrapper without an entity shows no
                // date.
                return this.Entity == null ? default(Nullable<System.DateTime>) : this.Entity.PlanDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPlanDateChanging(ref value);
                    if (!Object.Equals(this.Entity.PlanDate, value))
                    {
                        this.Entity.PlanDate = value;
                        this.AddConditionalIsDirty();
                        this.OnPlanDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.PlanDate);
                }
            }
        }
             
        public Nullable<System.DateTime> EstimatedCompletionDate
        {
            get
            {
                return this.Entity == null ? default(Nullable<System.DateTime>) : this.Entity.EstimatedCompletionDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnEstimatedCompletionDateChanging(ref value);
                    if (!Object.Equals(this.Entity.EstimatedCompletionDate, value))
                    {
                        this.Entity.EstimatedCompletionDate = value;
                        this.AddConditionalIsDirty();
                        this.OnEstimatedCompletionDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.EstimatedCompletionDate);
                }
            }
        }
             
        /// <summary>
        /// OnInitialised compares SourceTypeId with the WorkOrder key, and ViewAdhocJoc sends it on
        /// as SourceTypeId. Setting it later does not repeat that comparison.
        /// </summary>
        public string SourceTypeId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.SourceTypeId;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnSourceTypeIdChanging(ref value);
                    if (!Object.Equals(this.Entity.SourceTypeId, value))
                    {
                        this.Entity.SourceTypeId = value;
                        this.AddConditionalIsDirty();
                        this.OnSourceTypeIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.SourceTypeId);
                }
            }
        }
             
        /// <summary>
        /// StatusId is forwarded only to the job views. Status and WorkOrderStatusId are not
        /// derived from it in this class.
        /// </summary>
        public string StatusId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.StatusId;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnStatusIdChanging(ref value);
                    if (!Object.Equals(this.Entity.StatusId, value))
                    {
                        this.Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                        this.OnStatusIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.StatusId);
                }
            }
        }
             
        /// <summary>
        /// No other member of this class reads StatusDescription. Status comes from WorkOrderStatus
        /// instead.
        /// </summary>
        public string StatusDescription
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.StatusDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnStatusDescriptionChanging(ref value);
                    if (!Object.Equals(this.Entity.StatusDescription, value))
                    {
                        this.Entity.StatusDescription = value;
                        this.AddConditionalIsDirty();
                        this.OnStatusDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => this.StatusDescription);
                }
            }
        }
             
        public string PerformingAuthorityCrwId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.PerformingAuthorityCrwId;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPerformingAuthorityCrwIdChanging(ref value);
                    if (!Object.Equals(this.Entity.PerformingAuthorityCrwId, value))
                    {
                        this.Entity.PerformingAuthorityCrwId = value;
                        this.AddConditionalIsDirty();
                        this.OnPerformingAuthorityCrwIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.PerformingAuthorityCrwId);
                }
            }
        }
             
        public string PerformingAuthorityCrwIdTp
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.PerformingAuthorityCrwIdTp;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPerformingAuthorityCrwIdTpChanging(ref value);
                    if (!Object.Equals(this.Entity.PerformingAuthorityCrwIdTp, value))
                    {
                        this.Entity.PerformingAuthorityCrwIdTp = value;
                        this.AddConditionalIsDirty();
                        this.OnPerformingAuthorityCrwIdTpChanged();
                    }
                    this.RaisePropertyChanged(() => this.PerformingAuthorityCrwIdTp);
                }
            }
        }
             
        public string PerformingAuthorityForename
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.PerformingAuthorityForename;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPerformingAuthorityForenameChanging(ref value);
                    if (!Object.Equals(this.Entity.PerformingAuthorityForename, value))
                    {
                        this.Entity.PerformingAuthorityForename = value;
                        this.AddConditionalIsDirty();
                        this.OnPerformingAuthorityForenameChanged();
                    }
                    this.RaisePropertyChanged(() => this.PerformingAuthorityForename);
                }
            }
        }
             
        /// <summary>
        /// The middle name is stored and bound, but PerformanceAuthority leaves it out.
        /// </summary>
        public string PerformingAuthorityMiddlename
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.PerformingAuthorityMiddlename;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPerformingAuthorityMiddlenameChanging(ref value);
                    if (!Object.Equals(this.Entity.PerformingAuthorityMiddlename, value))
                    {
                        this.Entity.PerformingAuthorityMiddlename = value;
                        this.AddConditionalIsDirty();
                        this.OnPerformingAuthorityMiddlenameChanged();
                    }
                    this.RaisePropertyChanged(() => this.PerformingAuthorityMiddlename);
                }
            }
        }
             
        public string PerformingAuthoritySurname
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.PerformingAuthoritySurname;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPerformingAuthoritySurnameChanging(ref value);
                    if (!Object.Equals(this.Entity.PerformingAuthoritySurname, value))
                    {
                        this.Entity.PerformingAuthoritySurname = value;
                        this.AddConditionalIsDirty();
                        this.OnPerformingAuthoritySurnameChanged();
                    }
                    this.RaisePropertyChanged(() => this.PerformingAuthoritySurname);
                }
            }
        }
             
        public string PerformingAuthorityRnkId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.PerformingAuthorityRnkId;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPerformingAuthorityRnkIdChanging(ref value);
                    if (!Object.Equals(this.Entity.PerformingAuthorityRnkId, value))
                    {
                        this.Entity.PerformingAuthorityRnkId = value;
                        this.AddConditionalIsDirty();
                        this.OnPerformingAuthorityRnkIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.PerformingAuthorityRnkId);
                }
            }
        }
             
        public string StatusColor
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.StatusColor;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnStatusColorChanging(ref value);
                    if (!Object.Equals(this.Entity.StatusColor, value))
                    {
                        this.Entity.StatusColor = value;
                        this.AddConditionalIsDirty();
                        this.OnStatusColorChanged();
                    }
                    this.RaisePropertyChanged(() => this.StatusColor);
                }
            }
        }
             
        public string JobNumber
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.JobNumber;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnJobNumberChanging(ref value);
                    if (!Object.Equals(this.Entity.JobNumber, value))
                    {
                        this.Entity.JobNumber = value;
                        this.AddConditionalIsDirty();
                        this.OnJobNumberChanged();
                    }
                    this.RaisePropertyChanged(() => this.JobNumber);
                }
            }
        }
             
        /// <summary>
        /// LinkedJsaStatusId drives both the JSA KPI and the JSA short code in OnInitialised. Each
        /// test compares it as a string against a JSAStatus key taken from EnumsHelper.
        /// </summary>
        public string LinkedJsaStatusId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.LinkedJsaStatusId;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLinkedJsaStatusIdChanging(ref value);
                    if (!Object.Equals(this.Entity.LinkedJsaStatusId, value))
                    {
                        this.Entity.LinkedJsaStatusId = value;
                        this.AddConditionalIsDirty();
                        this.OnLinkedJsaStatusIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.LinkedJsaStatusId);
                }
            }
        }
             
        public string LinkedJsaStatusName
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.LinkedJsaStatusName;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLinkedJsaStatusNameChanging(ref value);
                    if (!Object.Equals(this.Entity.LinkedJsaStatusName, value))
                    {
                        this.Entity.LinkedJsaStatusName = value;
                        this.AddConditionalIsDirty();
                        this.OnLinkedJsaStatusNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.LinkedJsaStatusName);
                }
            }
        }
             
        public Nullable<System.DateTime> DueDate
        {
            get
            {
                return this.Entity == null ? default(Nullable<System.DateTime>) : this.Entity.DueDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnDueDateChanging(ref value);
                    if (!Object.Equals(this.Entity.DueDate, value))
                    {
                        this.Entity.DueDate = value;
                        this.AddConditionalIsDirty();
                        this.OnDueDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.DueDate);
                }
            }
        }
             
        /// <summary>
        /// PstId is forwarded to the job views as ScheduleTaskId.
        /// </summary>
        public string PstId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.PstId;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPstIdChanging(ref value);
                    if (!Object.Equals(this.Entity.PstId, value))
                    {
                        this.Entity.PstId = value;
                        this.AddConditionalIsDirty();
                        this.OnPstIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.PstId);
                }
            }
        }
             
        /// <summary>
        /// Neither navigation command forwards PgrId.
        /// </summary>
        public string PgrId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.PgrId;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPgrIdChanging(ref value);
                    if (!Object.Equals(this.Entity.PgrId, value))
                    {
                        this.Entity.PgrId = value;
                        this.AddConditionalIsDirty();
                        this.OnPgrIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.PgrId);
                }
            }
        }
             
        /// <summary>
        /// PtrId is forwarded to the job views as ComponentId.
        /// </summary>
        public string PtrId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.PtrId;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPtrIdChanging(ref value);
                    if (!Object.Equals(this.Entity.PtrId, value))
                    {
                        this.Entity.PtrId = value;
                        this.AddConditionalIsDirty();
                        this.OnPtrIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.PtrId);
                }
            }
        }
             
        /// <summary>
        /// PjbId is forwarded to the job views as JobId.
        /// </summary>
        public string PjbId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.PjbId;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPjbIdChanging(ref value);
                    if (!Object.Equals(this.Entity.PjbId, value))
                    {
                        this.Entity.PjbId = value;
                        this.AddConditionalIsDirty();
                        this.OnPjbIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.PjbId);
                }
            }
        }
             
        public string JobTypeId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.JobTypeId;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnJobTypeIdChanging(ref value);
                    if (!Object.Equals(this.Entity.JobTypeId, value))
                    {
                        this.Entity.JobTypeId = value;
                        this.AddConditionalIsDirty();
                        this.OnJobTypeIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.JobTypeId);
                }
            }
        }
             
        public string ComponentName
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.ComponentName;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnComponentNameChanging(ref value);
                    if (!Object.Equals(this.Entity.ComponentName, value))
                    {
                        this.Entity.ComponentName = value;
                        this.AddConditionalIsDirty();
                        this.OnComponentNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.ComponentName);
                }
            }
        }
             
        public string JobType
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.JobType;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnJobTypeChanging(ref value);
                    if (!Object.Equals(this.Entity.JobType, value))
                    {
                        this.Entity.JobType = value;
                        this.AddConditionalIsDirty();
                        this.OnJobTypeChanged();
                    }
                    this.RaisePropertyChanged(() => this.JobType);
                }
            }
        }
             
        public string JobTypeDescription
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.JobTypeDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnJobTypeDescriptionChanging(ref value);
                    if (!Object.Equals(this.Entity.JobTypeDescription, value))
                    {
                        this.Entity.JobTypeDescription = value;
                        this.AddConditionalIsDirty();
                        this.OnJobTypeDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => this.JobTypeDescription);
                }
            }
        }
             
        public string MlaIdRiskFactor
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.MlaIdRiskFactor;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnMlaIdRiskFactorChanging(ref value);
                    if (!Object.Equals(this.Entity.MlaIdRiskFactor, value))
                    {
                        this.Entity.MlaIdRiskFactor = value;
                        this.AddConditionalIsDirty();
                        this.OnMlaIdRiskFactorChanged();
                    }
                    this.RaisePropertyChanged(() => this.MlaIdRiskFactor);
                }
            }
        }
             
        /// <summary>
        /// RiskFactor acts only as a gate for the risk colour. A blank value skips deserialising
        /// RiskFactorDetails, even when the details are present.
        /// </summary>
        public string RiskFactor
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.RiskFactor;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnRiskFactorChanging(ref value);
                    if (!Object.Equals(this.Entity.RiskFactor, value))
                    {
                        this.Entity.RiskFactor = value;
                        this.AddConditionalIsDirty();
                        this.OnRiskFactorChanged();
                    }
                    this.RaisePropertyChanged(() => this.RiskFactor);
                }
            }
        }
             
        public string RiskFactorDescription
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.RiskFactorDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnRiskFactorDescriptionChanging(ref value);
                    if (!Object.Equals(this.Entity.RiskFactorDescription, value))
                    {
                        this.Entity.RiskFactorDescription = value;
                        this.AddConditionalIsDirty();
                        this.OnRiskFactorDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => this.RiskFactorDescription);
                }
            }
        }
             
        /// <summary>
        /// Holds JSON text that OnInitialised parses into WorkPlanningRiskFactorDetails, but only
        /// when RiskFactor is also non-blank.
        /// </summary>
        public string RiskFactorDetails
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.RiskFactorDetails;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnRiskFactorDetailsChanging(ref value);
                    if (!Object.Equals(this.Entity.RiskFactorDetails, value))
                    {
                        this.Entity.RiskFactorDetails = value;
                        this.AddConditionalIsDirty();
                        this.OnRiskFactorDetailsChanged();
                    }
                    this.RaisePropertyChanged(() => this.RiskFactorDetails);
                }
            }
        }
             
        public Nullable<int> LinkedJsaRefNo
        {
            get
            {
                // A nullable int defaults to null, so without an entity no JSA reference number is
                // shown.
                return this.Entity == null ? default(Nullable<int>) : this.Entity.LinkedJsaRefNo;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLinkedJsaRefNoChanging(ref value);
                    if (!Object.Equals(this.Entity.LinkedJsaRefNo, value))
                    {
                        this.Entity.LinkedJsaRefNo = value;
                        this.AddConditionalIsDirty();
                        this.OnLinkedJsaRefNoChanged();
                    }
                    this.RaisePropertyChanged(() => this.LinkedJsaRefNo);
                }
            }
        }
             
        public string LinkedJsaUpdatedSite
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.LinkedJsaUpdatedSite;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLinkedJsaUpdatedSiteChanging(ref value);
                    if (!Object.Equals(this.Entity.LinkedJsaUpdatedSite, value))
                    {
                        this.Entity.LinkedJsaUpdatedSite = value;
                        this.AddConditionalIsDirty();
                        this.OnLinkedJsaUpdatedSiteChanged();
                    }
                    this.RaisePropertyChanged(() => this.LinkedJsaUpdatedSite);
                }
            }
        }
             
        /// <summary>
        /// IsJsaRequired decides whether the JSA KPI and short code are computed at all.
        /// IsJsaMapped matters only when this is true.
        /// </summary>
        public bool IsJsaRequired
        {
            get
            {
                // default(bool) is false, so without an entity every Required and Mapped flag
                // reads false.
                return this.Entity == null ? default(bool) : this.Entity.IsJsaRequired;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnIsJsaRequiredChanging(ref value);
                    // For Object.Equals the bool is boxed and compared by value. Setting true over
                    // true is no change, and only a real flip marks the entity dirty.
                    if (!Object.Equals(this.Entity.IsJsaRequired, value))
                    {
                        this.Entity.IsJsaRequired = value;
                        this.AddConditionalIsDirty();
                        this.OnIsJsaRequiredChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsJsaRequired);
                }
            }
        }
             
        public bool IsJsaMapped
        {
            get
            {
                return this.Entity == null ? default(bool) : this.Entity.IsJsaMapped;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnIsJsaMappedChanging(ref value);
                    if (!Object.Equals(this.Entity.IsJsaMapped, value))
                    {
                        this.Entity.IsJsaMapped = value;
                        this.AddConditionalIsDirty();
                        this.OnIsJsaMappedChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsJsaMapped);
                }
            }
        }
             
        /// <summary>
        /// IsHseRequired gates HseLinkStatusKPI in the same way, and IsHseMapped then picks the
        /// state.
        /// </summary>
        public bool IsHseRequired
        {
            get
            {
                return this.Entity == null ? default(bool) : this.Entity.IsHseRequired;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnIsHseRequiredChanging(ref value);
                    if (!Object.Equals(this.Entity.IsHseRequired, value))
                    {
                        this.Entity.IsHseRequired = value;
                        this.AddConditionalIsDirty();
                        this.OnIsHseRequiredChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsHseRequired);
                }
            }
        }
             
        public bool IsHseMapped
        {
            get
            {
                return this.Entity == null ? default(bool) : this.Entity.IsHseMapped;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnIsHseMappedChanging(ref value);
                    if (!Object.Equals(this.Entity.IsHseMapped, value))
                    {
                        this.Entity.IsHseMapped = value;
                        this.AddConditionalIsDirty();
                        this.OnIsHseMappedChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsHseMapped);
                }
            }
        }
             
        /// <summary>
        /// IsPermitRequired gates PermitLinkStatusKPI, and IsPermitMapped then picks InProgress or
        /// Remarks.
        /// </summary>
        public bool IsPermitRequired
        {
            get
            {
                return this.Entity == null ? default(bool) : this.Entity.IsPermitRequired;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnIsPermitRequiredChanging(ref value);
                    if (!Object.Equals(this.Entity.IsPermitRequired, value))
                    {
                        this.Entity.IsPermitRequired = value;
                        this.AddConditionalIsDirty();
                        this.OnIsPermitRequiredChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsPermitRequired);
                }
            }
        }
             
        public bool IsPermitMapped
        {
            get
            {
                return this.Entity == null ? default(bool) : this.Entity.IsPermitMapped;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnIsPermitMappedChanging(ref value);
                    if (!Object.Equals(this.Entity.IsPermitMapped, value))
                    {
                        this.Entity.IsPermitMapped = value;
                        this.AddConditionalIsDirty();
                        this.OnIsPermitMappedChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsPermitMapped);
                }
            }
        }
             
        /// <summary>
        /// The work-order decision does not use this id. IsWorkOrder comes from SourceTypeId.
        /// </summary>
        public string WorkOrderStatusId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.WorkOrderStatusId;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnWorkOrderStatusIdChanging(ref value);
                    if (!Object.Equals(this.Entity.WorkOrderStatusId, value))
                    {
                        this.Entity.WorkOrderStatusId = value;
                        this.AddConditionalIsDirty();
                        this.OnWorkOrderStatusIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.WorkOrderStatusId);
                }
            }
        }
             
        /// <summary>
        /// For work orders, WorkOrderStatus is copied into Status once. Later sets here change only
        /// the entity and its own binding.
        /// </summary>
        public string WorkOrderStatus
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.WorkOrderStatus;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnWorkOrderStatusChanging(ref value);
                    if (!Object.Equals(this.Entity.WorkOrderStatus, value))
                    {
                        this.Entity.WorkOrderStatus = value;
                        this.AddConditionalIsDirty();
                        this.OnWorkOrderStatusChanged();
                    }
                    this.RaisePropertyChanged(() => this.WorkOrderStatus);
                }
            }
        }
    
        /// <summary>
        /// The properties from here down live only on the view model, not the entity. Setting them
        /// never marks the entity dirty, and Set raises a change only when the value differs.
        /// </summary>
        public string AwaitingApprovalNote
        {
            get
            {
                return _awaitingApprovalNote;
            }
            set
            {
                // Set returns whether it changed the field, but this setter ignores that result.
                Set(() => AwaitingApprovalNote, ref _awaitingApprovalNote, value);
            }
        }

        public KPI JsaLinkStatusKPI
        {
            get
            {
                // Returns whatever OnInitialised left, or the KPI type's default when
                // IsJsaRequired was false.
                return _jsaLinkStatusKPI;
            }
            set
            {
                Set(() => JsaLinkStatusKPI, ref _jsaLinkStatusKPI, value);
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
                Set(() => HseLinkStatusKPI, ref _hseLinkStatusKPI, value);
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
                Set(() => PermitLinkStatusKPI, ref _permitLinkStatusKPI, value);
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
                // OnInitialised assigns this through the setter, so a code that is identical to
                // the current one raises no change.
                Set(() => LinkedJsaStatusShortCode, ref _linkedJsaStatusShortCode, value);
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
                // The value is forwarded as VesselId by both commands. Assigning it after
                // construction is the only way it gets a value in this class.
                Set(() => VesselId, ref _vesselId, value);
            }
        }

        /// <summary>
        /// This is computed in OnInitialised from SourceTypeId. Setting it directly does not change
        /// SourceTypeId.
        /// </summary>
        public bool IsWorkOrder
        {
            get
            {
                return _isWorkOrder;
            }
            set
            {
                // Assigned through Set in OnInitialised, so the first computation raises a change
                // only if the result is true.
                Set(() => IsWorkOrder, ref _isWorkOrder, value);
            }
        }

        /// <summary>
        /// This stays null when the entity has no linked e-permits.
        /// </summary>
        public List<LinkedWorkPlanningEPermitResponseViewModel> LinkedEPermitList
        {
            get
            {
                return _linkedEPermitList;
            }
            set
            {
                // Set compares lists by reference. Adding or removing items in the current list
                // raises no change; only assigning a different list instance does.
                Set(() => LinkedEPermitList, ref _linkedEPermitList, value);
            }
        }

        public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                // A write here replaces the derived text for display only. WorkOrderStatus on the
                // entity is not touched.
                Set(() => Status, ref _status, value);
            }
        }

        public string RiskColor
        {
            get
            {
                return _riskColor;
            }
            set
            {
                // RiskColor keeps the colour text exactly as read from the risk details JSON, with
                // no conversion in this class.
                Set(() => RiskColor, ref _riskColor, value);
            }
        }

        /// <summary>
        /// This is read-only and derived once in OnInitialised from the performing authority's name
        /// parts. Later edits to the forename or surname do not update it.
        /// </summary>
        public string PerformanceAuthority
        {
            get
            {
                // Returns null when the forename was null and the surname was blank at
                // initialisation.
                return _performanceAuthority;
            }
        }

        #endregion

        /// <summary>
        /// Backing field for the links command, created on first read of NavigateViewLinksCommand.
        /// </summary>
        RelayCommand _navigateViewLinksCommand;
        /// <summary>
        /// This opens the view listing the JSA, HSE and permit items linked to this planned work.
        /// </summary>
        public RelayCommand NavigateViewLinksCommand
        {
            get
            {
                // The command is created lazily on first access and then reused, so bindings
                // always see the same instance.
                return _navigateViewLinksCommand ?? (_navigateViewLinksCommand
                    = new RelayCommand(NavigateViewLinks));
            }
        }

        /// <summary>
        /// Backing field for the job command, created on first read of ViewAdhocJobCommand.
        /// </summary>
        RelayCommand _viewAdhocJobCommand;
        /// <summary>
        /// Opens the job behind this row. Work orders go to the plan dialog and other sources go to
        /// the ad hoc job view.
        /// </summary>
        public RelayCommand ViewAdhocJobCommand
        {
            get
            {
                // The command is created lazily once. It has no CanExecute, so it is always
                // enabled.
                return _viewAdhocJobCommand ?? (_viewAdhocJobCommand
                    = new RelayCommand(ViewAdhocJoc));
            }
        }

        #region Constructor

        /// Initialise a new instance of the viewmodel.
        public COWPendingPermitApprovalDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new COWPendingPermitApprovalDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so any setup it does is visible to the derived
            // values. OnInitialised reads whatever the entity holds at that point.
            OnCreated();
            // _userAuthorityDetail is never set on this path, so ViewAdhocJoc later passes a null
            // UserAuthorityDetail.
            OnInitialised();
        }

        /// <summary>
        /// Wraps a loaded row for the given user, whose authorities decide what the row allows.
        /// </summary>
        public COWPendingPermitApprovalDetailResponseViewModel(COWPendingPermitApprovalDetailResponse entity, INavigationContext context, bool isStartMarkingDirty, WorkPlanningCurrentUserDetail userAuthorityDetail)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The user detail is stored before OnInitialised runs and is kept only to forward to
            // the job views. This constructor does not call OnCreated.
            _userAuthorityDetail = userAuthorityDetail;
            // OnInitialised reads Entity.LinkedEPermitDetails directly, so the entity passed in
            // here is dereferenced during construction.
            OnInitialised();
        }

        #endregion

        #region Methods

        /// <summary>
        /// This derives every display-only value (the KPIs, JSA short code, e-permit list, status,
        /// risk colour and authority name) from the wrapped entity. These values are not
        /// recalculated when entity properties change later.
        /// </summary>
        void OnInitialised()
        {
            // Work order versus ad hoc is decided once, by comparing the source type id with the
            // WorkOrder key. This flag then picks the Status text, the page opened by
            // ViewAdhocJobCommand and the IsWorkOrder flag passed to the links view.
            IsWorkOrder = SourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.WorkOrder);

            // Set Status

            if (IsJsaRequired)
            {
                // JSA indicator rules. An unlinked JSA shows NotDefined. A linked JSA that is
                // approved or pending approval shows Validated. Any other linked status shows
                // InProgress. When no JSA is required, the KPI is never assigned here and keeps
                // its previous value.
                JsaLinkStatusKPI = IsJsaMapped
                    ? ((LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.Approved)
                    || (LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.PendingApproval))) ? KPI.Validated : KPI.InProgress)
                    : KPI.NotDefined;

                // Each known JSA status maps to a short display code. A status id that matches
                // none of these branches leaves LinkedJsaStatusShortCode unchanged.
                if (LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.Planned))
                {
                    // At most one branch of this chain assigns a code, and the literal codes are
                    // used exactly as written.
                    LinkedJsaStatusShortCode = "PL";
                }
                else if (LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.Pending))
                {
                    LinkedJsaStatusShortCode = "ZZ";
                }
                else if (LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.PendingApproval))
                {
                    LinkedJsaStatusShortCode = "C";
                }
                else if (LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.Rejected))
                {
                    LinkedJsaStatusShortCode = "RJ";
                }
                else if (LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.New))
                {
                    LinkedJsaStatusShortCode = "AP";
                }
                else if (LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.Completed))
                {
                    LinkedJsaStatusShortCode = "OP";
                }
                else if (LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.ReOpen))
                {
                    LinkedJsaStatusShortCode = "RO";
                }
                else if (LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.Approved))
                {
                    // Approved is tested last in the chain. The KPI above already treats Approved
                    // and PendingApproval alike as Validated.
                    LinkedJsaStatusShortCode = "A";
                }
            }

            // As with the JSA block, when HSE is not required HseLinkStatusKPI is left untouched.
            if (IsHseRequired)
            {
                // HSE has only two indicator states, linked or not. Unlike the JSA indicator, the
                // linked item's status is not considered.
                HseLinkStatusKPI = IsHseMapped ? KPI.Validated : KPI.NotDefined;
            }

            // When no permit is required, PermitLinkStatusKPI is left untouched, so Remarks
            // appears only for a required but unlinked permit.
            if (IsPermitRequired)
            {
                // Permits use a different scale from JSA and HSE. A linked permit shows
                // InProgress, not Validated, and a missing permit shows Remarks.
                PermitLinkStatusKPI = IsPermitMapped ? KPI.InProgress : KPI.Remarks;
            }

            // LinkedEPermitList is built only when the entity has at least one linked e-permit.
            // For a null or empty source the list is not assigned, so bindings and callers must
            // handle a null list.
            if (Entity.LinkedEPermitDetails != null && Entity.LinkedEPermitDetails.Any())
            {
                // Each e-permit gets its own view model that shares this row's navigation context.
                // The list is a new instance, so replacing it raises one property change for the
                // whole list.
                LinkedEPermitList = new List<LinkedWorkPlanningEPermitResponseViewModel>(
                    Entity.LinkedEPermitDetails.Select(x => new LinkedWorkPlanningEPermitResponseViewModel(x, NavigationContext)));
            }


            // IsWorkOrder was set at the top of this method, so this branch and both commands
            // agree on the source kind.
            if (!IsWorkOrder)
            {
                // Ad hoc jobs have no work-order status, so a fixed label is shown instead of
                // WorkOrderStatus.
                Status = "Adhoc";
            }
            else
            {
                // Status is null here if the entity carries no work-order status text.
                Status = this.WorkOrderStatus;
            }

            // The risk colour is read only when both a risk factor and its JSON details are
            // present. Otherwise RiskColor is left unassigned. JsonConvert throws on text that is
            // not valid JSON.
            if (!string.IsNullOrWhiteSpace(RiskFactor) && !string.IsNullOrWhiteSpace(RiskFactorDetails))
            {
                // RiskFactorDetails is expected to hold a serialised WorkPlanningRiskFactorDetails
                // object. Only its RiskColor is used here.
                var selectedRiskMatrix = JsonConvert.DeserializeObject<WorkPlanningRiskFactorDetails>(RiskFactorDetails);
                // Only RiskColor is copied, and the rest of the deserialised object is discarded.
                RiskColor = selectedRiskMatrix.RiskColor;
            }

            // The display name is "Forename, Surname", or just the forename when the surname is
            // blank. For example, forename "A" with surname "B" gives "A, B", and forename "A"
            // with a blank surname gives "A".
            _performanceAuthority = this.PerformingAuthorityForename;
            // IsNullOrWhiteSpace treats a surname of only spaces as blank, so forename "A" with
            // surname "  " gives "A". A null forename with surname "B" gives ", B", because null
            // concatenates as an empty string.
            if (!string.IsNullOrWhiteSpace(this.PerformingAuthoritySurname))
            {
                _performanceAuthority = _performanceAuthority + ", " + this.PerformingAuthoritySurname;
            }
            // PerformanceAuthority has no setter, so the backing field is written directly and the
            // change must be raised by hand for bindings to refresh.
            RaisePropertyChanged(() => this.PerformanceAuthority);
        }

        /// <summary>
        /// Sends only four values, so the links view receives no user authority detail, status or
        /// job identifiers.
        /// </summary>
        private void NavigateViewLinks()
        {
            // The links view is identified by vessel, work-planning id and source. IsWorkOrder
            // tells it which kind of source the SourceId refers to.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToWorkPlanningLinksNavigationView(NavigationContext, new PMSNavigationParameter()
            {
                VesselId = VesselId,
                WorkPlanningId = PpwId,
                IsWorkOrder = IsWorkOrder,
                SourceId = SourceId
            });
        }

        /// <summary>
        /// Builds one parameter from this row's identifiers and the stored user detail, then routes
        /// it by IsWorkOrder.
        /// </summary>
        private void ViewAdhocJoc()
        {
            // The job is always opened read-only (IsInViewMode). This row's ID is passed as
            // ParentId, so the opened view can relate back to it.
            var param = new PMSNavigationParameter()
            {
                VesselId = VesselId,
                ParentId = this.ID,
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

            // Work orders open in the plan dialog, and everything else opens in the ad hoc job
            // view. Both receive the same parameter set.
            if (IsWorkOrder)
            {
                // Work orders open the plan dialog with the same parameter, including
                // IsInViewMode.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(NavigationContext, param);
            }
            else
            {
                // Every source that is not a work order, including ad hoc jobs, opens the add/edit
                // ad hoc job view in view mode.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(NavigationContext, param);
            }
        }
        #endregion
        /// <summary>
        /// Each entity property has a Changing hook that takes the value by ref and a Changed hook
        /// that runs only after a real change. A partial method with no body anywhere is removed
        /// together with its calls.
        /// </summary>
        partial void OnPpwIdChanging(ref string value);
        partial void OnPpwIdChanged();
        partial void OnSourceIdChanging(ref string value);
        partial void OnSourceIdChanged();
        partial void OnTaskNameChanging(ref string value);
        partial void OnTaskNameChanged();
        /// <summary>
        /// For the date hooks the ref value is nullable, so an implementation may also clear the
        /// date by setting null.
        /// </summary>
        partial void OnPlanDateChanging(ref Nullable<System.DateTime> value);
        partial void OnPlanDateChanged();
        partial void OnEstimatedCompletionDateChanging(ref Nullable<System.DateTime> value);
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
        /// <summary>
        /// A forename hook that rewrites the value changes what the entity stores, but not
        /// PerformanceAuthority, which was fixed during initialisation.
        /// </summary>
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
        partial void OnDueDateChanging(ref Nullable<System.DateTime> value);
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
        /// <summary>
        /// A rewrite here changes the stored JSON only. RiskColor is not re-derived from it.
        /// </summary>
        partial void OnRiskFactorDetailsChanging(ref string value);
        partial void OnRiskFactorDetailsChanged();
        partial void OnLinkedJsaRefNoChanging(ref Nullable<int> value);
        partial void OnLinkedJsaRefNoChanged();
        partial void OnLinkedJsaUpdatedSiteChanging(ref string value);
        partial void OnLinkedJsaUpdatedSiteChanged();
        /// <summary>
        /// Changing IsJsaRequired after construction does not recompute JsaLinkStatusKPI or the
        /// short code unless an implementation of these hooks does so.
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
        /// <summary>
        /// The WorkOrderStatus hooks follow the same pattern, and Status keeps the text copied at
        /// initialisation.
        /// </summary>
        partial void OnWorkOrderStatusChanging(ref string value);
        partial void OnWorkOrderStatusChanged();
    }
}
