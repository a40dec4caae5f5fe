/*
 * Wraps a COWPendingToInformDutyOfficerResponse entity for data binding and adds a few display
 * values and two navigation commands on top of it. Most properties read and write straight through
 * to the entity, with a changing hook, dirty marking, a changed hook and a change notification on
 * every set. OnInitialised runs once from each constructor and works out IsWorkOrder,
 * PerformanceAuthority, HseMaxRiskColor and RiskColor from the entity values present at that
 * moment. Both commands build a PMSNavigationParameter from those values and choose the target
 * view by IsWorkOrder. Ticking IsInformDutyOfficerCheck calls back into whoever assigned
 * OnItemChecked.
 */
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    public partial class COWPendingToInformDutyOfficerResponseViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.PlannedMaintenance.COWPendingToInformDutyOfficerResponse>
    {
        #region Properties

        /// <summary>
        /// Every pass-through property follows this shape. With no Entity, the setter does nothing
        /// at all, not even a notification. OnXChanging receives the value by ref, so it can
        /// replace it before the equality check. The store, the dirty mark and OnXChanged happen
        /// only when the value really differs. RaisePropertyChanged fires whenever Entity exists,
        /// even for an equal value.
        /// </summary>
        public string PpwId { get => Entity?.PpwId; set { if (Entity != null) { OnPpwIdChanging(ref value); if (!object.Equals(Entity.PpwId, value)) { Entity.PpwId = value; AddConditionalIsDirty(); OnPpwIdChanged(); } RaisePropertyChanged(() => PpwId); } } }
        public string JobNumber { get => Entity?.JobNumber; set { if (Entity != null) { OnJobNumberChanging(ref value); if (!object.Equals(Entity.JobNumber, value)) { Entity.JobNumber = value; AddConditionalIsDirty(); OnJobNumberChanged(); } RaisePropertyChanged(() => JobNumber); } } }
        public string JobName { get => Entity?.JobName; set { if (Entity != null) { OnJobNameChanging(ref value); if (!object.Equals(Entity.JobName, value)) { Entity.JobName = value; AddConditionalIsDirty(); OnJobNameChanged(); } RaisePropertyChanged(() => JobName); } } }
        /// <summary>
        /// StatusId is copied into the job-view navigation parameter by ViewAdhocJoc.
        /// </summary>
        public string StatusId { get => Entity?.StatusId; set { if (Entity != null) { OnStatusIdChanging(ref value); if (!object.Equals(Entity.StatusId, value)) { Entity.StatusId = value; AddConditionalIsDirty(); OnStatusIdChanged(); } RaisePropertyChanged(() => StatusId); } } }
        public string StatusName { get => Entity?.StatusName; set { if (Entity != null) { OnStatusNameChanging(ref value); if (!object.Equals(Entity.StatusName, value)) { Entity.StatusName = value; AddConditionalIsDirty(); OnStatusNameChanged(); } RaisePropertyChanged(() => StatusName); } } }
        public string StatusColor { get => Entity?.StatusColor; set { if (Entity != null) { OnStatusColorChanging(ref value); if (!object.Equals(Entity.StatusColor, value)) { Entity.StatusColor = value; AddConditionalIsDirty(); OnStatusColorChanged(); } RaisePropertyChanged(() => StatusColor); } } }
        public DateTime? PlanDate { get => Entity?.PlanDate; set { if (Entity != null) { OnPlanDateChanging(ref value); if (!object.Equals(Entity.PlanDate, value)) { Entity.PlanDate = value; AddConditionalIsDirty(); OnPlanDateChanged(); } RaisePropertyChanged(() => PlanDate); } } }

        public string PerformingCrewId { get => Entity?.PerformingCrewId; set { if (Entity != null) { OnPerformingCrewIdChanging(ref value); if (!object.Equals(Entity.PerformingCrewId, value)) { Entity.PerformingCrewId = value; AddConditionalIsDirty(); OnPerformingCrewIdChanged(); } RaisePropertyChanged(() => PerformingCrewId); } } }
        public string PerformingCrewIdTp { get => Entity?.PerformingCrewIdTp; set { if (Entity != null) { OnPerformingCrewIdTpChanging(ref value); if (!object.Equals(Entity.PerformingCrewIdTp, value)) { Entity.PerformingCrewIdTp = value; AddConditionalIsDirty(); OnPerformingCrewIdTpChanged(); } RaisePropertyChanged(() => PerformingCrewIdTp); } } }
        /// <summary>
        /// Fore name and surname are joined into PerformanceAuthority only during construction.
        /// Setting either one later leaves PerformanceAuthority unchanged. The middle name is never
        /// used there.
        /// </summary>
        public string PerformingCrewForeName { get => Entity?.PerformingCrewForeName; set { if (Entity != null) { OnPerformingCrewForeNameChanging(ref value); if (!object.Equals(Entity.PerformingCrewForeName, value)) { Entity.PerformingCrewForeName = value; AddConditionalIsDirty(); OnPerformingCrewForeNameChanged(); } RaisePropertyChanged(() => PerformingCrewForeName); } } }
        public string PerformingCrewMiddleName { get => Entity?.PerformingCrewMiddleName; set { if (Entity != null) { OnPerformingCrewMiddleNameChanging(ref value); if (!object.Equals(Entity.PerformingCrewMiddleName, value)) { Entity.PerformingCrewMiddleName = value; AddConditionalIsDirty(); OnPerformingCrewMiddleNameChanged(); } RaisePropertyChanged(() => PerformingCrewMiddleName); } } }
        public string PerformingCrewSurName { get => Entity?.PerformingCrewSurName; set { if (Entity != null) { OnPerformingCrewSurNameChanging(ref value); if (!object.Equals(Entity.PerformingCrewSurName, value)) { Entity.PerformingCrewSurName = value; AddConditionalIsDirty(); OnPerformingCrewSurNameChanged(); } RaisePropertyChanged(() => PerformingCrewSurName); } } }
        public string MlaIdRiskFactor { get => Entity?.MlaIdRiskFactor; set { if (Entity != null) { OnMlaIdRiskFactorChanging(ref value); if (!object.Equals(Entity.MlaIdRiskFactor, value)) { Entity.MlaIdRiskFactor = value; AddConditionalIsDirty(); OnMlaIdRiskFactorChanged(); } RaisePropertyChanged(() => MlaIdRiskFactor); } } }
        public string RiskFactorName { get => Entity?.RiskFactorName; set { if (Entity != null) { OnRiskFactorNameChanging(ref value); if (!object.Equals(Entity.RiskFactorName, value)) { Entity.RiskFactorName = value; AddConditionalIsDirty(); OnRiskFactorNameChanged(); } RaisePropertyChanged(() => RiskFactorName); } } }
        /// <summary>
        /// OnInitialised parses this as JSON into WorkPlanningRiskFactorDetails, but only when
        /// RiskFactorName is also non-blank.
        /// </summary>
        public string RiskFactorDetails { get => Entity?.RiskFactorDetails; set { if (Entity != null) { OnRiskFactorDetailsChanging(ref value); if (!object.Equals(Entity.RiskFactorDetails, value)) { Entity.RiskFactorDetails = value; AddConditionalIsDirty(); OnRiskFactorDetailsChanged(); } RaisePropertyChanged(() => RiskFactorDetails); } } }
        public int? RiskFactor { get => Entity?.RiskFactor; set { if (Entity != null) { OnRiskFactorChanging(ref value); if (!object.Equals(Entity.RiskFactor, value)) { Entity.RiskFactor = value; AddConditionalIsDirty(); OnRiskFactorChanged(); } RaisePropertyChanged(() => RiskFactor); } } }

        /// <summary>
        /// OnInitialised compares this against the WorkOrder key once to set IsWorkOrder. Changing
        /// it afterwards does not flip IsWorkOrder, and so does not change which view the commands
        /// open.
        /// </summary>
        public string SourceTypeId { get => Entity?.SourceTypeId; set { if (Entity != null) { OnSourceTypeIdChanging(ref value); if (!object.Equals(Entity.SourceTypeId, value)) { Entity.SourceTypeId = value; AddConditionalIsDirty(); OnSourceTypeIdChanged(); } RaisePropertyChanged(() => SourceTypeId); } } }
        public string JobTypeId { get => Entity?.JobTypeId; set { if (Entity != null) { OnJobTypeIdChanging(ref value); if (!object.Equals(Entity.JobTypeId, value)) { Entity.JobTypeId = value; AddConditionalIsDirty(); OnJobTypeIdChanged(); } RaisePropertyChanged(() => JobTypeId); } } }
        public string JobType { get => Entity?.JobType; set { if (Entity != null) { OnJobTypeChanging(ref value); if (!object.Equals(Entity.JobType, value)) { Entity.JobType = value; AddConditionalIsDirty(); OnJobTypeChanged(); } RaisePropertyChanged(() => JobType); } } }
        public string JobTypeDescription { get => Entity?.JobTypeDescription; set { if (Entity != null) { OnJobTypeDescriptionChanging(ref value); if (!object.Equals(Entity.JobTypeDescription, value)) { Entity.JobTypeDescription = value; AddConditionalIsDirty(); OnJobTypeDescriptionChanged(); } RaisePropertyChanged(() => JobTypeDescription); } } }
        /// <summary>
        /// SourceId fills both WorkOrderId and SourceId in the safety precautions parameter, and
        /// SourceId in the job-view parameter.
        /// </summary>
        public string SourceId { get => Entity?.SourceId; set { if (Entity != null) { OnSourceIdChanging(ref value); if (!object.Equals(Entity.SourceId, value)) { Entity.SourceId = value; AddConditionalIsDirty(); OnSourceIdChanged(); } RaisePropertyChanged(() => SourceId); } } }
        public string ComponentName { get => Entity?.ComponentName; set { if (Entity != null) { OnComponentNameChanging(ref value); if (!object.Equals(Entity.ComponentName, value)) { Entity.ComponentName = value; AddConditionalIsDirty(); OnComponentNameChanged(); } RaisePropertyChanged(() => ComponentName); } } }

        /// <summary>
        /// Both this id and HseMaxRiskFactor must be present for OnInitialised to assign
        /// HseMaxRiskColor.
        /// </summary>
        public string HseMaxRiskFactorRatId { get => Entity?.HseMaxRiskFactorRatId; set { if (Entity != null) { OnHseMaxRiskFactorRatIdChanging(ref value); if (!object.Equals(Entity.HseMaxRiskFactorRatId, value)) { Entity.HseMaxRiskFactorRatId = value; AddConditionalIsDirty(); OnHseMaxRiskFactorRatIdChanged(); } RaisePropertyChanged(() => HseMaxRiskFactorRatId); } } }
        public int? HseMaxRiskFactor { get => Entity?.HseMaxRiskFactor; set { if (Entity != null) { OnHseMaxRiskFactorChanging(ref value); if (!object.Equals(Entity.HseMaxRiskFactor, value)) { Entity.HseMaxRiskFactor = value; AddConditionalIsDirty(); OnHseMaxRiskFactorChanged(); } RaisePropertyChanged(() => HseMaxRiskFactor); } } }
        public string HseMaxRiskFactorDesc { get => Entity?.HseMaxRiskFactorDesc; set { if (Entity != null) { OnHseMaxRiskFactorDescChanging(ref value); if (!object.Equals(Entity.HseMaxRiskFactorDesc, value)) { Entity.HseMaxRiskFactorDesc = value; AddConditionalIsDirty(); OnHseMaxRiskFactorDescChanged(); } RaisePropertyChanged(() => HseMaxRiskFactorDesc); } } }
        public int? SafetyPrecautionsCount { get => Entity?.SafetyPrecautionsCount; set { if (Entity != null) { OnSafetyPrecautionsCountChanging(ref value); if (!object.Equals(Entity.SafetyPrecautionsCount, value)) { Entity.SafetyPrecautionsCount = value; AddConditionalIsDirty(); OnSafetyPrecautionsCountChanged(); } RaisePropertyChanged(() => SafetyPrecautionsCount); } } }

        public string Comments { get => Entity?.Comments; set { if (Entity != null) { OnCommentsChanging(ref value); if (!object.Equals(Entity.Comments, value)) { Entity.Comments = value; AddConditionalIsDirty(); OnCommentsChanged(); } RaisePropertyChanged(() => Comments); } } }

        public bool? IsJobCritical { get => Entity?.IsJobCritical; set { if (Entity != null) { OnIsJobCriticalChanging(ref value); if (!object.Equals(Entity.IsJobCritical, value)) { Entity.IsJobCritical = value; AddConditionalIsDirty(); OnIsJobCriticalChanged(); } RaisePropertyChanged(() => IsJobCritical); } } }

        /// <summary>
        /// These four ids feed navigation. PstId goes to ScheduleTaskId, PgrId to SystemAreaId,
        /// PtrId to ComponentId and PjbId to JobId.
        /// </summary>
        public string PstId { get => Entity?.PstId; set { if (Entity != null) { OnPstIdChanging(ref value); if (!object.Equals(Entity.PstId, value)) { Entity.PstId = value; AddConditionalIsDirty(); OnPstIdChanged(); } RaisePropertyChanged(() => PstId); } } }
        public string PgrId { get => Entity?.PgrId; set { if (Entity != null) { OnPgrIdChanging(ref value); if (!object.Equals(Entity.PgrId, value)) { Entity.PgrId = value; AddConditionalIsDirty(); OnPgrIdChanged(); } RaisePropertyChanged(() => PgrId); } } }
        public string PtrId { get => Entity?.PtrId; set { if (Entity != null) { OnPtrIdChanging(ref value); if (!object.Equals(Entity.PtrId, value)) { Entity.PtrId = value; AddConditionalIsDirty(); OnPtrIdChanged(); } RaisePropertyChanged(() => PtrId); } } }
        public string PjbId { get => Entity?.PjbId; set { if (Entity != null) { OnPjbIdChanging(ref value); if (!object.Equals(Entity.PjbId, value)) { Entity.PjbId = value; AddConditionalIsDirty(); OnPjbIdChanged(); } RaisePropertyChanged(() => PjbId); } } }

        /// <summary>
        /// This has no setter, so OnInitialised writes the field directly and raises the
        /// notification itself.
        /// </summary>
        private string _performanceAuthority;
        public string PerformanceAuthority
        {
            get
            {
                return _performanceAuthority;
            }
        }

        /// <summary>
        /// This is assigned from HseMaxRiskFactor through GetHseMaxRiskColor. When the id or the
        /// factor is missing, it keeps whatever value it held before.
        /// </summary>
        private KPI _hseMaxRiskColor;
        public KPI HseMaxRiskColor
        {
            get => _hseMaxRiskColor;
            set
            {
                Set(() => HseMaxRiskColor, ref _hseMaxRiskColor, value);
            }
        }

        /// <summary>
        /// This is taken from the RiskColor field of the parsed RiskFactorDetails JSON, not from
        /// any property of the entity.
        /// </summary>
        private string _riskColor;
        public string RiskColor
        {
            get => _riskColor;
            set
            {
                Set(() => RiskColor, ref _riskColor, value);
            }
        }

        /// <summary>
        /// This decides both command routes. It is derived once in OnInitialised and never
        /// recomputed here.
        /// </summary>
        private bool _isWorkOrder;
        public bool IsWorkOrder
        {
            get => _isWorkOrder;
            set
            {
                Set(() => IsWorkOrder, ref _isWorkOrder, value);
            }
        }

        /// <summary>
        /// VesselId lives on the view model rather than on the entity and is never set in this
        /// class. The owner must assign it before either command runs, otherwise both navigation
        /// parameters carry null.
        /// </summary>
        private string _vesselId;
        public string VesselId
        {
            get => _vesselId;
            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }

        /// <summary>
        /// This is a single public delegate that a parent assigns, for example to recount checked
        /// rows. Assigning it again replaces the earlier callback instead of adding another one.
        /// </summary>
        public Action OnItemChecked;
        private bool _isInformDutyOfficerCheck;
        public bool IsInformDutyOfficerCheck
        {
            get => _isInformDutyOfficerCheck;
            set
            {
                // MvvmLight's Set returns true only when the stored value actually changed. The
                // callback therefore runs once per real toggle, after the property change has been
                // raised, and never for a repeated identical value.
                if (Set(() => IsInformDutyOfficerCheck, ref _isInformDutyOfficerCheck, value))
                {
                    if (OnItemChecked != null)
                    {
                        OnItemChecked();
                    }
                }
            }
        }

        #endregion Properties

        #region Commands

        /// <summary>
        /// Both commands are created lazily on first read and cached, so bindings always get the
        /// same instance. The view-safety-precautions command supplies a can-execute check. The ad
        /// hoc job command has none, so it is always enabled.
        /// </summary>
        private RelayCommand _viewSafetyPrecautionsCommand; public RelayCommand ViewSafetyPrecautionsCommand { get { return _viewSafetyPrecautionsCommand ?? (_viewSafetyPrecautionsCommand = new RelayCommand(ViewSafetyPrecautions, CanViewSafetyPrecautions)); } }
        private RelayCommand _viewAdhocJobCommand; public RelayCommand ViewAdhocJobCommand { get { return _viewAdhocJobCommand ?? (_viewAdhocJobCommand = new RelayCommand(ViewAdhocJoc)); } }

        #endregion 

        #region Constructor

        /// <summary>
        /// This is for a new row. It builds a fresh empty entity, passes isStartMarkingDirty to the
        /// base, and runs OnCreated before OnInitialised. With an empty entity, the derived values
        /// come out as IsWorkOrder false and a null PerformanceAuthority.
        /// </summary>
        public COWPendingToInformDutyOfficerResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.PlannedMaintenance.COWPendingToInformDutyOfficerResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// This wraps an entity that already exists, with fixed base flags. It skips OnCreated, so
        /// the derived values come from the loaded data.
        /// </summary>
        public COWPendingToInformDutyOfficerResponseViewModel(EvraTo.Contracts.Custom.PlannedMaintenance.COWPendingToInformDutyOfficerResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        #endregion Constructor

        private void OnInitialised()
        {
            IsWorkOrder = (SourceTypeId == WorkPlanningSource.WorkOrder.GetKeyValue());

            // For example, fore name "X" with surname "Y" gives "X, Y". A blank surname leaves
            // just "X". A null fore name with surname "Y" gives ", Y", because concatenating a
            // string onto null treats null as empty.
            _performanceAuthority = PerformingCrewForeName;
            if (!string.IsNullOrWhiteSpace(PerformingCrewSurName))
            {
                _performanceAuthority += $", {PerformingCrewSurName}";
            }
            // This notification is needed because the field is written directly and nothing else
            // tells the bindings.
            RaisePropertyChanged(() => PerformanceAuthority);

            if (!string.IsNullOrWhiteSpace(HseMaxRiskFactorRatId) && HseMaxRiskFactor != null)
                HseMaxRiskColor = GetHseMaxRiskColor(HseMaxRiskFactor.Value);

            if (!string.IsNullOrWhiteSpace(RiskFactorName) && !string.IsNullOrWhiteSpace(RiskFactorDetails))
            {
                // A malformed JSON string makes Newtonsoft throw here. That exception escapes the
                // constructor.
                var risk = JsonConvert.DeserializeObject<WorkPlanningRiskFactorDetails>(RiskFactorDetails);
                RiskColor = risk.RiskColor;
            }
        }

        /// <summary>
        /// This maps the HSE maximum risk value onto a traffic-light KPI: 1–2 are Green, 3–4 Amber
        /// and 5–6 Red. Every other value is Green as well, including 0, negatives and anything
        /// above 6. For example, a factor of 4 gives Amber and 7 gives Green.
        /// </summary>
        private KPI GetHseMaxRiskColor(int riskCount)
        {
            switch (riskCount)
            {
                case 1:
                case 2:
                    return KPI.Green;

                case 3:
                case 4:
                    return KPI.Amber;

                case 5:
                case 6:
                    return KPI.Red;

                default:
                    return KPI.Green;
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
        /// For a work order, this opens the linked HSE assessment in view mode with the safety
        /// precautions tab preselected. The source type is always the risk-assessment WorkOrder key
        /// and the precaution source is always by task, whatever SourceTypeId holds. For anything
        /// else, the parameter built here is discarded and ViewAdhocJoc opens the job instead.
        /// </summary>
        private void ViewSafetyPrecautions()
        {
            var param = new PMSNavigationParameter
            {
                ScheduleTaskId = PstId,
                VesselId = this.VesselId,
                ComponentId = this.PtrId,
                SystemAreaId = this.PgrId,
                WorkOrderId = this.SourceId,
                SourceId = this.SourceId,
                SourceTypeId = RiskAssessmentSource.WorkOrder.GetKeyValue(),
                SafetyPrecautionSourceTypeId = SafetyPrecautionSource.SafetyPacurationByTask.GetKeyValue(),
                IsSafetyPrecautionsTabSelected = true,
                IsInViewMode = true,
                ParentId = base.ID
            };

            if (IsWorkOrder)
            {
                // ParentId is the wrapper's base ID, which lets the opened view refer back to this
                // row.
                VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(base.NavigationContext, param);
            }
            else
            {
                // IsWorkOrder is false on this path, so ViewAdhocJoc always takes its ad hoc job
                // branch from here.
                ViewAdhocJoc();
            }
        }

        /// <summary>
        /// This opens the job in view mode. A work order goes to the plan COW dialog and anything
        /// else to the add/edit ad hoc job view. Unlike the safety precautions route, it passes the
        /// entity's own SourceTypeId along with the work-planning, status and job identifiers.
        /// </summary>
        private void ViewAdhocJoc()
        {
            var param = new PMSNavigationParameter
            {
                VesselId = this.VesselId,
                ParentId = base.ID,
                WorkPlanningId = this.PpwId,
                StatusId = this.StatusId,
                IsInViewMode = true,
                SourceId = this.SourceId,
                SourceTypeId = this.SourceTypeId,
                ScheduleTaskId = this.PstId,
                JobId = this.PjbId,
                JobName = this.JobName,
                ComponentId = this.PtrId
            };

            if (IsWorkOrder)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(NavigationContext, param);
            }
            else
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(NavigationContext, param);
            }
        }
        /// <summary>
        /// These are the hook pairs called by the pass-through setters. A Changing hook may rewrite
        /// the incoming value. A Changed hook runs only after a differing value has been stored. A
        /// partial method with no body elsewhere does nothing when it is called.
        /// </summary>
        partial void OnPpwIdChanging(ref string value);
        partial void OnPpwIdChanged();
        partial void OnJobNumberChanging(ref string value);
        partial void OnJobNumberChanged();
        partial void OnJobNameChanging(ref string value);
        partial void OnJobNameChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnStatusNameChanging(ref string value);
        partial void OnStatusNameChanged();
        partial void OnStatusColorChanging(ref string value);
        partial void OnStatusColorChanged();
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
    }
}
