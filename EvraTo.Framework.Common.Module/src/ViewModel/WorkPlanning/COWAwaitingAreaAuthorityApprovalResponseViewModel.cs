/*
 * Wraps one row awaiting area-authority approval for a view. The entity-backed properties read and
 * write straight through to the wrapped entity. A few view-only fields are derived from that
 * entity once, when OnInitialised runs at the end of every constructor chain. That step decides
 * whether the row came from a work order, joins the crew display name, picks the HSE and risk
 * colours, and registers the rule that a rejection needs comments. Ticking IsItemChecked writes
 * the approve key, or clears the status, in MlaIdApprovalStatus and then tells the owner through
 * OnItemChecked. Both commands navigate in view mode, and IsWorkOrder chooses the target view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    public partial class COWAwaitingAreaAuthorityApprovalResponseViewModel : BaseEntityWrapper<COWAwaitingAreaAuthorityApprovalResponse>
    {
        #region Declaration
        /// <summary>
        /// Callback for checkbox changes. IsItemChecked invokes it only after a real change and
        /// after MlaIdApprovalStatus has been updated, and skips it when it is null.
        /// </summary>
        public Action OnItemChecked;
        /// <summary>
        /// Backing field for a property with no setter. OnInitialised is the only place that writes
        /// it, so later changes to the crew names do not alter PerformanceAuthority.
        /// </summary>
        private string _performanceAuthority;
        private KPI _hseMaxRiskColor;
        private string _riskColor;
        private bool _isWorkOrder;
        private string _vesselId;
        private bool _isItemChecked;
        /// <summary>
        /// Stays null unless the constructor that takes a lookup list receives a non-empty one.
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _approvalStatusList;
        /// <summary>
        /// Each command field is filled by its property on the first read and reused after that.
        /// </summary>
        private RelayCommand _viewSafetyPrecautionsCommand;
        private RelayCommand _viewAdhocJobCommand;
        #endregion

        #region Properties
        /// <summary>
        /// Every entity-backed property follows one pattern. Reads give null when no entity is
        /// wrapped, and a write with no entity is dropped without notification. Otherwise the
        /// Changing hook may replace the value by ref, and the entity and dirty state change only
        /// when object.Equals reports a difference. PropertyChanged is raised either way. PpwId is
        /// sent as WorkPlanningId when ViewAdhocJoc navigates.
        /// </summary>
        public string PpwId
        {
            get { return Entity?.PpwId; }
            set
            {
                if (Entity != null)
                {
                    // The hook runs before the comparison, so a value it rewrites to equal the
                    // current one counts as no change.
                    OnPpwIdChanging(ref value);
                    if (!object.Equals(Entity.PpwId, value))
                    {
                        Entity.PpwId = value;
                        // Reached only on a real change; assigning the same value again never gets
                        // here.
                        AddConditionalIsDirty();
                        OnPpwIdChanged();
                    }
                    // Raised even when the value was unchanged, so bindings refresh on every write
                    // while an entity is wrapped.
                    RaisePropertyChanged(() => PpwId);
                }
            }
        }
        public string JobNumber
        {
            get { return Entity?.JobNumber; }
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
        /// <summary>
        /// Sent as JobName in the adhoc job navigation parameters.
        /// </summary>
        public string JobName
        {
            get { return Entity?.JobName; }
            set
            {
                if (Entity != null)
                {
                    OnJobNameChanging(ref value);
                    if (!object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                        OnJobNameChanged();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }
        /// <summary>
        /// Sent as StatusId only in the adhoc job navigation parameters, not in the
        /// safety-precautions ones.
        /// </summary>
        public string StatusId
        {
            get { return Entity?.StatusId; }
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
        /// <summary>
        /// object.Equals on the boxed nullable treats two nulls, or two equal dates, as the same.
        /// Only a different date, or a switch between null and a date, counts as a change.
        /// </summary>
        public DateTime? PlanDate
        {
            get { return Entity?.PlanDate; }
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
        public string PerformingCrewId
        {
            get { return Entity?.PerformingCrewId; }
            set
            {
                if (Entity != null)
                {
                    OnPerformingCrewIdChanging(ref value);
                    if (!object.Equals(Entity.PerformingCrewId, value))
                    {
                        Entity.PerformingCrewId = value;
                        AddConditionalIsDirty();
                        OnPerformingCrewIdChanged();
                    }
                    RaisePropertyChanged(() => PerformingCrewId);
                }
            }
        }
        public string PerformingCrewIdTp
        {
            get { return Entity?.PerformingCrewIdTp; }
            set
            {
                if (Entity != null)
                {
                    OnPerformingCrewIdTpChanging(ref value);
                    if (!object.Equals(Entity.PerformingCrewIdTp, value))
                    {
                        Entity.PerformingCrewIdTp = value;
                        AddConditionalIsDirty();
                        OnPerformingCrewIdTpChanged();
                    }
                    RaisePropertyChanged(() => PerformingCrewIdTp);
                }
            }
        }
        /// <summary>
        /// Read once by OnInitialised as the first part of PerformanceAuthority.
        /// </summary>
        public string PerformingCrewForeName
        {
            get { return Entity?.PerformingCrewForeName; }
            set
            {
                if (Entity != null)
                {
                    OnPerformingCrewForeNameChanging(ref value);
                    if (!object.Equals(Entity.PerformingCrewForeName, value))
                    {
                        Entity.PerformingCrewForeName = value;
                        AddConditionalIsDirty();
                        OnPerformingCrewForeNameChanged();
                    }
                    RaisePropertyChanged(() => PerformingCrewForeName);
                }
            }
        }
        /// <summary>
        /// Not part of PerformanceAuthority, which joins only the fore name and the surname.
        /// </summary>
        public string PerformingCrewMiddleName
        {
            get { return Entity?.PerformingCrewMiddleName; }
            set
            {
                if (Entity != null)
                {
                    OnPerformingCrewMiddleNameChanging(ref value);
                    if (!object.Equals(Entity.PerformingCrewMiddleName, value))
                    {
                        Entity.PerformingCrewMiddleName = value;
                        AddConditionalIsDirty();
                        OnPerformingCrewMiddleNameChanged();
                    }
                    RaisePropertyChanged(() => PerformingCrewMiddleName);
                }
            }
        }
        /// <summary>
        /// When blank, PerformanceAuthority has no ", " separator and no surname.
        /// </summary>
        public string PerformingCrewSurName
        {
            get { return Entity?.PerformingCrewSurName; }
            set
            {
                if (Entity != null)
                {
                    OnPerformingCrewSurNameChanging(ref value);
                    if (!object.Equals(Entity.PerformingCrewSurName, value))
                    {
                        Entity.PerformingCrewSurName = value;
                        AddConditionalIsDirty();
                        OnPerformingCrewSurNameChanged();
                    }
                    RaisePropertyChanged(() => PerformingCrewSurName);
                }
            }
        }
        public string MlaIdRiskFactor
        {
            get { return Entity?.MlaIdRiskFactor; }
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
        /// <summary>
        /// Must be non-blank, together with RiskFactorDetails, before OnInitialised derives
        /// RiskColor.
        /// </summary>
        public string RiskFactorName
        {
            get { return Entity?.RiskFactorName; }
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
                    RaisePropertyChanged(() => RiskFactorName);
                }
            }
        }
        /// <summary>
        /// Holds JSON that OnInitialised deserializes as WorkPlanningRiskFactorDetails to read
        /// RiskColor.
        /// </summary>
        public string RiskFactorDetails
        {
            get { return Entity?.RiskFactorDetails; }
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
        public int? RiskFactor
        {
            get { return Entity?.RiskFactor; }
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
        /// <summary>
        /// OnInitialised compares it with the work-order key to set IsWorkOrder, and ViewAdhocJoc
        /// passes it on unchanged.
        /// </summary>
        public string SourceTypeId
        {
            get { return Entity?.SourceTypeId; }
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
        public string JobTypeId
        {
            get { return Entity?.JobTypeId; }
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
        public string JobType
        {
            get { return Entity?.JobType; }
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
        public string JobTypeDescription
        {
            get { return Entity?.JobTypeDescription; }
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
        /// <summary>
        /// Sent as both WorkOrderId and SourceId when viewing safety precautions, and as SourceId
        /// for the adhoc job views.
        /// </summary>
        public string SourceId
        {
            get { return Entity?.SourceId; }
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
        public string ComponentName
        {
            get { return Entity?.ComponentName; }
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
        /// <summary>
        /// Used here only as a presence check: HseMaxRiskColor is derived only when this is
        /// non-blank and HseMaxRiskFactor has a value.
        /// </summary>
        public string HseMaxRiskFactorRatId
        {
            get { return Entity?.HseMaxRiskFactorRatId; }
            set
            {
                if (Entity != null)
                {
                    OnHseMaxRiskFactorRatIdChanging(ref value);
                    if (!object.Equals(Entity.HseMaxRiskFactorRatId, value))
                    {
                        Entity.HseMaxRiskFactorRatId = value;
                        AddConditionalIsDirty();
                        OnHseMaxRiskFactorRatIdChanged();
                    }
                    RaisePropertyChanged(() => HseMaxRiskFactorRatId);
                }
            }
        }
        /// <summary>
        /// The level that GetHseMaxRiskColor maps to a KPI colour.
        /// </summary>
        public int? HseMaxRiskFactor
        {
            get { return Entity?.HseMaxRiskFactor; }
            set
            {
                if (Entity != null)
                {
                    OnHseMaxRiskFactorChanging(ref value);
                    if (!object.Equals(Entity.HseMaxRiskFactor, value))
                    {
                        Entity.HseMaxRiskFactor = value;
                        AddConditionalIsDirty();
                        OnHseMaxRiskFactorChanged();
                    }
                    RaisePropertyChanged(() => HseMaxRiskFactor);
                }
            }
        }
        public string HseMaxRiskFactorDesc
        {
            get { return Entity?.HseMaxRiskFactorDesc; }
            set
            {
                if (Entity != null)
                {
                    OnHseMaxRiskFactorDescChanging(ref value);
                    if (!object.Equals(Entity.HseMaxRiskFactorDesc, value))
                    {
                        Entity.HseMaxRiskFactorDesc = value;
                        AddConditionalIsDirty();
                        OnHseMaxRiskFactorDescChanged();
                    }
                    RaisePropertyChanged(() => HseMaxRiskFactorDesc);
                }
            }
        }
        public int? SafetyPrecautionsCount
        {
            get { return Entity?.SafetyPrecautionsCount; }
            set
            {
                if (Entity != null)
                {
                    OnSafetyPrecautionsCountChanging(ref value);
                    if (!object.Equals(Entity.SafetyPrecautionsCount, value))
                    {
                        Entity.SafetyPrecautionsCount = value;
                        AddConditionalIsDirty();
                        OnSafetyPrecautionsCountChanged();
                    }
                    RaisePropertyChanged(() => SafetyPrecautionsCount);
                }
            }
        }
        /// <summary>
        /// Carries the validation added in CreateValidations, so blank comments are an error while
        /// the status holds the reject key.
        /// </summary>
        public string Comments
        {
            get { return Entity?.Comments; }
            set
            {
                if (Entity != null)
                {
                    OnCommentsChanging(ref value);
                    if (!object.Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                        OnCommentsChanged();
                    }
                    RaisePropertyChanged(() => Comments);
                }
            }
        }
        public bool? IsJobCritical
        {
            get { return Entity?.IsJobCritical; }
            set
            {
                if (Entity != null)
                {
                    OnIsJobCriticalChanging(ref value);
                    if (!object.Equals(Entity.IsJobCritical, value))
                    {
                        Entity.IsJobCritical = value;
                        AddConditionalIsDirty();
                        OnIsJobCriticalChanged();
                    }
                    RaisePropertyChanged(() => IsJobCritical);
                }
            }
        }
        /// <summary>
        /// Sent as ScheduleTaskId by both navigation methods.
        /// </summary>
        public string PstId
        {
            get { return Entity?.PstId; }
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
        /// <summary>
        /// Sent as SystemAreaId, and only when viewing safety precautions.
        /// </summary>
        public string PgrId
        {
            get { return Entity?.PgrId; }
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
        /// <summary>
        /// Sent as ComponentId by both navigation methods.
        /// </summary>
        public string PtrId
        {
            get { return Entity?.PtrId; }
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
        /// <summary>
        /// Sent as JobId, and only in the adhoc job navigation parameters.
        /// </summary>
        public string PjbId
        {
            get { return Entity?.PjbId; }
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
        /// <summary>
        /// IsItemChecked writes this with the approve key or null. The Comments validation compares
        /// it with the reject key.
        /// </summary>
        public string MlaIdApprovalStatus
        {
            get { return Entity?.MlaIdApprovalStatus; }
            set
            {
                if (Entity != null)
                {
                    OnMlaIdApprovalStatusChanging(ref value);
                    if (!object.Equals(Entity.MlaIdApprovalStatus, value))
                    {
                        Entity.MlaIdApprovalStatus = value;
                        AddConditionalIsDirty();
                        OnMlaIdApprovalStatusChanged();
                    }
                    RaisePropertyChanged(() => MlaIdApprovalStatus);
                }
            }
        }

        /// <summary>
        /// To display the performing crew name
        /// </summary>
        public string PerformanceAuthority
        {
            // Read-only. OnInitialised joins the value and raises PropertyChanged for it by hand.
            get { return _performanceAuthority; }
        }
        /// <summary>
        /// To display the color of maximum risk for Hse status
        /// </summary>
        public KPI HseMaxRiskColor
        {
            get { return _hseMaxRiskColor; }
            // OnInitialised leaves this unassigned when the rating id is blank or the level is
            // null.
            set { Set(() => HseMaxRiskColor, ref _hseMaxRiskColor, value); }
        }
        /// <summary>
        /// To display the color of maximum risk for risk factor status
        /// </summary>
        public string RiskColor
        {
            get { return _riskColor; }
            // Taken as is from the deserialized risk-factor details. It stays null when the name
            // or the details are blank.
            set { Set(() => RiskColor, ref _riskColor, value); }
        }

        /// <summary>
        /// Chooses the navigation target in both ViewSafetyPrecautions and ViewAdhocJoc.
        /// </summary>
        public bool IsWorkOrder
        {
            get { return _isWorkOrder; }
            set { Set(() => IsWorkOrder, ref _isWorkOrder, value); }
        }
        /// <summary>
        /// Kept apart from the entity, so writing it neither touches the entity nor runs the dirty
        /// logic. Both navigation methods pass its current value.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }
        public bool IsItemChecked
        {
            get { return _isItemChecked; }
            set
            {
                // Set returns true only when the value differs, so checking an already checked row
                // writes no status and fires no callback.
                if (Set(() => IsItemChecked, ref _isItemChecked, value))
                {
                    if (IsItemChecked)
                    {
                        // Written through the MlaIdApprovalStatus setter, so the entity, the dirty
                        // state and that property's hooks are all updated.
                        MlaIdApprovalStatus = EnumsHelper.GetKeyValue(COWAreaAuthorityApprovalStatus.Approve);
                    }
                    else
                    {
                        // Unchecking clears the status rather than writing the reject key, so the
                        // rule that a rejection needs comments does not apply to it.
                        MlaIdApprovalStatus = null;
                    }

                    // Invoked after the status write, so the listener already sees the updated
                    // MlaIdApprovalStatus.
                    OnItemChecked?.Invoke();
                }
            }
        }
        public SpecialisedObservableCollection<Lookup> ApprovalStatusList
        {
            get { return _approvalStatusList; }
            set { Set(() => ApprovalStatusList, ref _approvalStatusList, value); }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Wraps a newly created entity instead of an existing one.
        /// </summary>
        public COWAwaitingAreaAuthorityApprovalResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new COWAwaitingAreaAuthorityApprovalResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so any values it sets are already in place when
            // the derived fields are worked out.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity with isStartMarkingDirty fixed at true.
        /// </summary>
        public COWAwaitingAreaAuthorityApprovalResponseViewModel(COWAwaitingAreaAuthorityApprovalResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        public COWAwaitingAreaAuthorityApprovalResponseViewModel(COWAwaitingAreaAuthorityApprovalResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Chains to the three-argument constructor with true, so OnInitialised and the validation
        /// setup have already run before the lookup list is handled. A null or empty list leaves
        /// ApprovalStatusList null rather than an empty collection.
        /// </summary>
        public COWAwaitingAreaAuthorityApprovalResponseViewModel(COWAwaitingAreaAuthorityApprovalResponse entity, INavigationContext context, List<Lookup> approvalStatusList)
            : this(entity, context, true)
        {
            if (approvalStatusList != null && approvalStatusList.Any())
            {
                // The collection is created only here, once the incoming list has proved
                // non-empty, and it is bound to this row's navigation context.
                ApprovalStatusList = new SpecialisedObservableCollection<Lookup>(NavigationContext);
                ApprovalStatusList.AddRange(approvalStatusList);
            }
        }

        /// <summary>
        /// Derives every view-only field from the entity in a fixed order and registers validation
        /// last. It runs once per constructor chain, so the derived values reflect the entity as it
        /// was at construction.
        /// </summary>
        private void OnInitialised()
        {
            // SourceTypeId must equal the string key of WorkPlanningSource.WorkOrder exactly. Any
            // other value, null included, gives false.
            IsWorkOrder = SourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.WorkOrder);
            // Example: fore name X with surname Y gives "X, Y", and a blank surname gives just
            // "X". A null fore name with surname Y gives ", Y", because string concatenation
            // treats null as empty.
            _performanceAuthority = PerformingCrewForeName;
            if (!string.IsNullOrWhiteSpace(PerformingCrewSurName))
            {
                _performanceAuthority = _performanceAuthority + ", " + PerformingCrewSurName;
            }
            // The property has no setter to raise this, so it is raised here after the field has
            // been written.
            RaisePropertyChanged(() => PerformanceAuthority);

            // Both checks are needed: the rating id must be present, and the level must have a
            // value before .Value is read.
            if (!string.IsNullOrWhiteSpace(HseMaxRiskFactorRatId) && HseMaxRiskFactor.HasValue)
            {
                HseMaxRiskColor = GetHseMaxRiskColor(HseMaxRiskFactor.Value);
            }

            // Malformed JSON in RiskFactorDetails makes JsonConvert throw, and that exception
            // leaves the constructor.
            if (!string.IsNullOrWhiteSpace(RiskFactorName) && !string.IsNullOrWhiteSpace(RiskFactorDetails))
            {
                var riskFactorDetails = JsonConvert.DeserializeObject<WorkPlanningRiskFactorDetails>(RiskFactorDetails);
                RiskColor = riskFactorDetails.RiskColor;
            }

            // Registered last, after the entity values and derived fields are in place.
            CreateValidations();
        }

        /// <summary>
        /// Example values: 1 or 2 give Med, 3 or 4 give High, and 5 or 6 give ExtremeHigh. Zero,
        /// negative numbers and anything above 6 fall to the default case and also give Med.
        /// </summary>
        private KPI GetHseMaxRiskColor(int riskCount)
        {
            switch (riskCount)
            {
                case 1:
                case 2:
                    return KPI.Med;
                case 3:
                case 4:
                    return KPI.High;
                case 5:
                case 6:
                    return KPI.ExtremeHigh;
                default:
                    return KPI.Med;
            }
        }

        /// <summary>
        /// Always available: work orders open their precautions, other jobs open the job view.
        /// </summary>
        private bool CanViewSafetyPrecautions()
        {
            return true;
        }

        /// <summary>
        /// For a work order, opens the HSE assessment link in view mode with the safety precautions
        /// tab selected. Any other row goes to ViewAdhocJoc, which builds its own parameters.
        /// </summary>
        private void ViewSafetyPrecautions()
        {
            // SourceTypeId here is the key for daily work-planning risk assessment, not the row's
            // own SourceTypeId. SafetyPrecautionSourceTypeId is the work-order PTW key, and
            // ParentId ties the opened view back to this row's ID.
            var navParam = new PMSNavigationParameter
            {
                ScheduleTaskId = PstId,
                VesselId = VesselId,
                ComponentId = PtrId,
                SystemAreaId = PgrId,
                WorkOrderId = SourceId,
                SourceId = SourceId,
                SourceTypeId = EnumsHelper.GetKeyValue(RiskAssessmentSource.WorkPlanningDaily),
                SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue(SafetyPrecautionSource.WorkOrderPTW),
                IsSafetyPrecautionsTabSelected = true,
                IsInViewMode = true,
                ParentId = ID
            };
            // IsWorkOrder was set in OnInitialised from SourceTypeId, so later writes to
            // SourceTypeId do not change this branch.
            if (IsWorkOrder)
            {                
                VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(NavigationContext, navParam);
            }
            else
            {
                // IsWorkOrder is false on this branch, so ViewAdhocJoc takes its else branch and
                // opens the add/edit adhoc job view.
                ViewAdhocJoc();
            }
        }
        #endregion
        #region ViewAdhocJoc
        /// <summary>
        /// Opens the row's job in view mode. Work orders go to the plan COW dialog and other rows
        /// to the add/edit adhoc job view, both with the same parameter set.
        /// </summary>
        private void ViewAdhocJoc()
        {
            // Unlike ViewSafetyPrecautions, this passes the row's own SourceTypeId and StatusId,
            // plus PpwId as WorkPlanningId, PjbId as JobId and the job name.
            var navParam = new PMSNavigationParameter
            {
                VesselId = VesselId,
                ParentId = ID,
                WorkPlanningId = PpwId,
                StatusId = StatusId,
                IsInViewMode = true,
                SourceId = SourceId,
                SourceTypeId = SourceTypeId,
                ScheduleTaskId = PstId,
                JobId = PjbId,
                JobName = JobName,
                ComponentId = PtrId
            };
            if (IsWorkOrder)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(NavigationContext, navParam);
            }
            else
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(NavigationContext, navParam);
            }
        }
        #endregion

        #region Commands
        public RelayCommand ViewSafetyPrecautionsCommand
        {
            // Created on the first read and cached, so every binding gets the same command
            // instance.
            get { return _viewSafetyPrecautionsCommand ?? (_viewSafetyPrecautionsCommand = new RelayCommand(ViewSafetyPrecautions, CanViewSafetyPrecautions)); }
        }
        public RelayCommand ViewAdhocJobCommand
        {
            // Built without a can-execute delegate, so MvvmLight treats it as always executable.
            // It goes straight to ViewAdhocJoc and never reaches the HSE assessment branch, even
            // for a work order.
            get { return _viewAdhocJobCommand ?? (_viewAdhocJobCommand = new RelayCommand(ViewAdhocJoc)); }
        }
        #endregion
        /// <summary>
        /// Hooks called from the property setters. A partial hook with no body does nothing. Each
        /// Changing hook gets the value by ref, so it can rewrite it before the equality check.
        /// </summary>
        partial void OnPpwIdChanging(ref string value);
        partial void OnPpwIdChanged();
        partial void OnJobNumberChanging(ref string value);
        partial void OnJobNumberChanged();
        partial void OnJobNameChanging(ref string value);
        partial void OnJobNameChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnPlanDateChanging(ref DateTime? value);
        partial void OnPlanDateChanged();
        partial void OnPerformingCrewIdChanging(ref string value);
        partial void OnPerformingCrewIdChanged();
        partial void OnPerformingCrewIdTpChanging(ref string value);
        partial void OnPerformingCrewIdTpChanged();
        partial void OnPerformingCrewForeNameChanging(ref string value);
        partial void OnPerformingCrewForeNameChanged();
        partial void OnPerformingCrewMiddleNameChanging(ref string value);
        partial void OnPerformingCrewMiddleNameChanged();
        partial void OnPerformingCrewSurNameChanging(ref string value);
        partial void OnPerformingCrewSurNameChanged();
        partial void OnMlaIdRiskFactorChanging(ref string value);
        partial void OnMlaIdRiskFactorChanged();
        partial void OnRiskFactorNameChanging(ref string value);
        partial void OnRiskFactorNameChanged();
        partial void OnRiskFactorDetailsChanging(ref string value);
        partial void OnRiskFactorDetailsChanged();
        partial void OnRiskFactorChanging(ref int? value);
        partial void OnRiskFactorChanged();
        partial void OnSourceTypeIdChanging(ref string value);
        partial void OnSourceTypeIdChanged();
        partial void OnJobTypeIdChanging(ref string value);
        partial void OnJobTypeIdChanged();
        partial void OnJobTypeChanging(ref string value);
        partial void OnJobTypeChanged();
        /// <summary>
        /// A rejected job must carry comments.
        /// </summary>
        private void CreateValidations()
        {
            // Returns an error only when the status equals the reject key and Comments is null,
            // empty or whitespace. For example, reject with "  " gives the message. Approve, or a
            // null status, with blank comments gives an empty string, meaning no error.
            AddPropertyValidation(() => Comments, () => MlaIdApprovalStatus == EnumsHelper.GetKeyValue(COWAreaAuthorityApprovalStatus.Reject) && string.IsNullOrWhiteSpace(Comments) ? "Comments are required for a rejected job." : string.Empty);
        }

        partial void OnJobTypeDescriptionChanging(ref string value);
        partial void OnJobTypeDescriptionChanged();
        partial void OnSourceIdChanging(ref string value);
        partial void OnSourceIdChanged();
        partial void OnComponentNameChanging(ref string value);
        partial void OnComponentNameChanged();
        partial void OnHseMaxRiskFactorRatIdChanging(ref string value);
        partial void OnHseMaxRiskFactorRatIdChanged();
        partial void OnHseMaxRiskFactorChanging(ref int? value);
        partial void OnHseMaxRiskFactorChanged();
        partial void OnHseMaxRiskFactorDescChanging(ref string value);
        partial void OnHseMaxRiskFactorDescChanged();
        partial void OnSafetyPrecautionsCountChanging(ref int? value);
        partial void OnSafetyPrecautionsCountChanged();
        partial void OnCommentsChanging(ref string value);
        partial void OnCommentsChanged();
        partial void OnIsJobCriticalChanging(ref bool? value);
        partial void OnIsJobCriticalChanged();
        partial void OnPstIdChanging(ref string value);
        partial void OnPstIdChanged();
        partial void OnPgrIdChanging(ref string value);
        partial void OnPgrIdChanged();
        partial void OnPtrIdChanging(ref string value);
        partial void OnPtrIdChanged();
        partial void OnPjbIdChanging(ref string value);
        partial void OnPjbIdChanged();
        /// <summary>
        /// Also runs for the writes that IsItemChecked makes, because those go through the
        /// MlaIdApprovalStatus setter.
        /// </summary>
        partial void OnMlaIdApprovalStatusChanging(ref string value);
        partial void OnMlaIdApprovalStatusChanged();
    }
}
