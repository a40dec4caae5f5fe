/*
 * Wraps one planned work entry, either a work order or an ad hoc job, as a list row. Each entity
 * field is exposed through a property that writes back to the entity, marks the row dirty and
 * raises a change notification. Every constructor runs OnInitialised once, which derives labels,
 * KPI colours, overdue and range flags and the approval note from the entity as loaded, then
 * clears the dirty state; later edits to entity fields do not recompute any of them. Relay
 * commands are created on first use and open dialogs and views through the planned-maintenance
 * navigation service, using ids copied from the entity and a separately held vessel id. Off-hire,
 * stop-work and reopen details are fetched on demand between busy and cancellation-token calls,
 * and Cleanup unregisters the messenger handler and releases commands, child view models and
 * callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CefSharp;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using Newtonsoft.Json;

using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

using EvraTo.Framework.Common.DataServiceContracts.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Voyage;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    public partial class WorkPlannedDetailResponseViewModel : BaseEntityWrapper<WorkPlannedDetailResponse>
    {
        #region Constructors

        /// <summary>
        /// Wraps an existing response entity. OnInitialised runs here, so every derived flag,
        /// colour and label is computed once from the entity's values at construction; later
        /// property changes do not recompute them.
        /// </summary>
        public WorkPlannedDetailResponseViewModel(WorkPlannedDetailResponse entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Wraps a new, empty entity. This is the only constructor that calls OnCreated, so only
        /// instances built this way listen for the safety-precaution saved message.
        /// </summary>
        public WorkPlannedDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new WorkPlannedDetailResponse(), context, true, isStartMarkingDirty)
        {
            this.OnCreated();
            // With an entity whose fields are unset, every Required flag is false, so no link KPI,
            // short code or risk colour is computed in this pass. IsSelectionVisible starts true
            // because StatusId is blank, and the approval note stays null because there are no
            // approval details to inspect.
            this.OnInitialised();
        }

        /// <summary>
        /// Chains to the entity constructor first, so OnInitialised has already run before the
        /// vessel id is set. Anything in that pass that reads VesselId sees null.
        /// </summary>
        public WorkPlannedDetailResponseViewModel(WorkPlannedDetailResponse entity, INavigationContext context, string vesselId) : this(entity, context)
        {
            // The vessel id is written to the field and the change is raised by hand.
            // InitialiseMappedJsa, just below, copies VesselId into the callout, so it must come
            // after this assignment.
            this._vesselId = vesselId;
            RaisePropertyChanged(() => VesselId);

            // The other two constructors do not call InitialiseMappedJsa, so a row built through
            // them starts with MappedJsa null, while a row built here has a callout that already
            // carries the vessel id assigned just above.
            this.InitialiseMappedJsa();
        }
        #endregion

        #region Initialisation

        private void OnCreated()
        {
            // The token is this instance's ID plus a fixed suffix, so only messages sent for this
            // row reach it. Cleanup unregisters with the same token and handler; keep the two in
            // step.
            Messenger.Default.Register<bool>(this, this.ID + "SafetyPrecautionsSaved", UpdateSafetyPrecautionCount);
        }

        /// <summary>
        /// Derives every display-only value from the entity. Many steps read values set by earlier
        /// steps, IsWorkOrder above all, so keep the order. RemoveIsDirty partway through keeps
        /// this pass from counting as a user edit.
        /// </summary>
        private void OnInitialised()
        {
            // Most of the steps below branch on this flag, so it has to be set first.
            this.IsWorkOrder = this.SourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.WorkOrder);

            // Overdue flags apply only to work orders that are not Completed, StopWork or
            // Rejected. Ad hoc jobs never get either flag.
            if (this.IsWorkOrder && this.StatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed)
                && this.StatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.StopWork) && this.StatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Rejected))
            {
                // Overdue is split at the first day of the current month, taken from local time.
                var firstDayOfMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);

                // Due earlier this month but before today means overdue. For example, with today
                // the 15th, a due date of the 3rd sets IsWorkOrderOverdue. A due date of today or
                // later sets neither flag, and no due date at all sets neither.
                if (this.DueDate.HasValue && this.DueDate.Value.Date >= firstDayOfMonth && this.DueDate.Value.Date < DateTime.Now.Date)
                {
                    this.IsWorkOrderOverdue = true;
                }
                else if (this.DueDate.HasValue && this.DueDate.Value.Date < firstDayOfMonth)
                {
                    // Due before the 1st of this month gets the prior-month flag instead. The two
                    // flags are exclusive.
                    this.IsWorkOrderPriorMonthOverdue = true;
                }
            }

            // Ad hoc jobs show a fixed label. Work orders show the server's status text, which may
            // be null.
            this.Status = this.IsWorkOrder ? this.WorkOrderStatus : "Adhoc";

            // SetJobStatus reads WorkOrderStatus, so it must run after the entity is loaded.
            SetJobStatus();

            // Both names present gives "Surname, Forename". If one is blank the other is used
            // alone. If both are blank the surname is used as it stands, which may be null or
            // whitespace.
            this.ResponsibleCrewName = string.IsNullOrWhiteSpace(this.ResponsibleCrewForename) || string.IsNullOrWhiteSpace(this.ResponsibleCrewSurname)
                ? (string.IsNullOrWhiteSpace(this.ResponsibleCrewForename) ? this.ResponsibleCrewSurname : this.ResponsibleCrewForename)
                : this.ResponsibleCrewSurname + ", " + this.ResponsibleCrewForename;

            // A null or zero count means there are no related jobs. The field is set directly, so
            // the change is raised by hand.
            this._hasRelatedJobs = this.RelatedJobsCount.HasValue && this.RelatedJobsCount > 0;
            // CanViewRelatedJobs and CanExpandCollapseRelatedJobs both return this flag. A
            // RelatedJobsCount of 3 therefore lets both related-jobs commands run, while a count
            // of 0 or null blocks both. The flag is not recomputed if RelatedJobsCount changes
            // later.
            RaisePropertyChanged(() => HasRelatedJobs);

            // JSA indicators are computed only when a JSA is required. Otherwise the KPI and short
            // code keep their defaults.
            if (this.IsJsaRequired)
            {
                // Blue means the linked JSA is Approved or Completed. Green means it is mapped in
                // any other state. Grey means nothing is mapped yet.
                this.JsaLinkStatusKPI = this.IsJsaMapped
                    ? (this.LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.Approved) || this.LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.Completed) ? KPI.Blue : KPI.Green)
                    : KPI.Grey;

                // Maps the linked JSA status to a short display code. A status not listed leaves
                // the code null.
                if (this.LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.Planned))
                {
                    this.LinkedJsaStatusShortCode = "PL";
                }
                else if (this.LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.Cancelled))
                {
                    this.LinkedJsaStatusShortCode = "ZZ";
                }
                else if (this.LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.Completed))
                {
                    this.LinkedJsaStatusShortCode = "C";
                }
                else if (this.LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.Rejected))
                {
                    this.LinkedJsaStatusShortCode = "RJ";
                }
                else if (this.LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.AwaitingApproval))
                {
                    this.LinkedJsaStatusShortCode = "AP";
                }
                else if (this.LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.Open))
                {
                    this.LinkedJsaStatusShortCode = "OP";
                }
                else if (this.LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.Reopened))
                {
                    this.LinkedJsaStatusShortCode = "RO";
                }
                else if (this.LinkedJsaStatusId == EnumsHelper.GetKeyValue(JSAStatus.Approved))
                {
                    // Approved and Completed both produce the Blue KPI set above, so on a row this
                    // short code ("A" versus "C") is what tells those two states apart.
                    this.LinkedJsaStatusShortCode = "A";
                }
            }

            // When IsMocRequired is false, MocLinkStatusKPI is not touched and keeps its enum
            // default. The HSE and permit blocks below follow the same rule, so a row that needs
            // none of them shows the default KPI for all three.
            if (this.IsMocRequired)
            {
                // Approval outranks mapping. An approved MOC is Blue even if the mapped flag is
                // false, mapped but unapproved is Green, and neither is Red.
                this.MocLinkStatusKPI = this.IsMocApproved ? KPI.Blue : this.IsMocMapped ? KPI.Green : KPI.Red;
            }

            // Unlike the JSA block, the HSE colour ignores any linked status and looks only at the
            // mapped flag, so an HSE link in any state shows Blue.
            if (this.IsHseRequired)
            {
                // HSE has only two states: Blue when mapped, Grey when not. Unlike MOC and permit,
                // a missing link is not shown in red.
                this.HseLinkStatusKPI = this.IsHseMapped ? KPI.Blue : KPI.Grey;
            }

            // Permit uses Green rather than Blue for the mapped state, so a mapped permit and a
            // mapped but unapproved MOC end up with the same colour.
            if (this.IsPermitRequired)
            {
                // Permit has only two states: Green when mapped, Red when not.
                this.PermitLinkStatusKPI = this.IsPermitMapped ? KPI.Green : KPI.Red;
            }

            // Built as "Forename, Surname". When the surname is blank the forename is used alone,
            // and it may be null.
            this._performanceAuthority = this.PerformingAuthorityForename;
            if (!string.IsNullOrWhiteSpace(this.PerformingAuthoritySurname))
            {
                // For example, forename F with surname S gives "F, S". A null forename with
                // surname S gives ", S", because C# string concatenation treats null as an empty
                // string.
                this._performanceAuthority = this._performanceAuthority + ", " + this.PerformingAuthoritySurname;
            }
            // The order here is forename first, the reverse of ResponsibleCrewName's "Surname,
            // Forename", so the two name labels on one row are not built the same way; keep that
            // in mind when changing either format.
            RaisePropertyChanged(() => PerformanceAuthority);

            // The list stays null, rather than empty, when the entity has no linked e-permits.
            if (base.Entity.LinkedEPermitDetails != null && base.Entity.LinkedEPermitDetails.Any())
            {
                // Each linked e-permit entity gets its own view model sharing this row's
                // navigation context. The new list replaces any earlier one instead of adding to
                // it, and Cleanup later empties it and drops the reference.
                this.LinkedEPermitList = new List<LinkedWorkPlanningEPermitResponseViewModel>(base.Entity.LinkedEPermitDetails.Select(x => new LinkedWorkPlanningEPermitResponseViewModel(x, NavigationContext)));
            }

            // The blank check keeps a missing indication type from matching any enum key.
            this.IsCBMTriggeredJob = !string.IsNullOrWhiteSpace(this.WorkOrderIndicationTypeId) && this.WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.ConditionBased);

            // SetSignOffIndication reads CrewSignOffDate, PlanDate and StatusId straight from the
            // entity and never checks IsWorkOrder, so an ad hoc job with both dates can show the
            // sign-off indicator too.
            SetSignOffIndication();
            // Rounds and condition-based both come from WorkOrderIndicationTypeId. Any non-blank
            // indication type also keeps a work order without a PstId from getting the "SWO" label
            // further down, leaving its Type null.
            CheckHasRoundsJobIcon();
            // The HSE status here uses WorkOrderHseMaxRisk, a different field from the
            // HseMaxRiskFactor behind HseMaxRiskColor below. The two HSE indicators are therefore
            // set independently and can show different levels on the same row.
            SetHseRiskStatusAndDescription();
            // Resets the off-hire callout to closed. It is marshalled to the UI thread because it
            // is also used as a callback from the loaded break-in rows.
            CloseOffHireVCalout();

            // Both the rating id and a numeric factor are needed. Without them MaxRiskColor keeps
            // its default.
            if (!string.IsNullOrWhiteSpace(this.WorkOrderMaxRiskFactorRatId) && this.WorkOrderMaxRiskFactor.HasValue)
            {
                // For example, a factor of 4 gives Orange and a factor of 6 gives Red. The rating
                // id is only tested for being non-blank; its value plays no part in choosing the
                // colour.
                this.MaxRiskColor = GetRiskColor(this.WorkOrderMaxRiskFactor.Value);
            }

            if (!string.IsNullOrWhiteSpace(this.HseMaxRiskFactorRatId) && this.HseMaxRiskFactor.HasValue)
            {
                // The HSE factor uses the same two-wide buckets, so 2 gives Green and 3 gives
                // Orange, and again the rating id only has to be present.
                this.HseMaxRiskColor = GetHseMaxRiskColor(this.HseMaxRiskFactor.Value);
            }

            // The details JSON is parsed only when both the factor and the details text are
            // present. Malformed JSON will throw from here, and so from the constructor.
            if (!string.IsNullOrWhiteSpace(this.RiskFactor) && !string.IsNullOrWhiteSpace(this.RiskFactorDetails))
            {
                var riskFactorDetails = JsonConvert.DeserializeObject<WorkPlanningRiskFactorDetails>(this.RiskFactorDetails);
                // RiskColor takes the colour string from the JSON as it is, with no mapping to the
                // KPI enum, unlike MaxRiskColor and HseMaxRiskColor above. Any other member of the
                // parsed details is discarded.
                this.RiskColor = riskFactorDetails.RiskColor;
            }

            // Selection is offered only for rows that have no status yet.
            this.IsSelectionVisible = string.IsNullOrWhiteSpace(this.StatusId);

            // Clears the dirty state picked up while the values above were assigned, so a freshly
            // loaded row is not shown as edited. The steps after this use plain Set, which does
            // not mark the row dirty.
            RemoveIsDirty();

            // With no approval details at all, AwaitingApprovalNote stays null and no header is
            // shown. The header appears as soon as a single detail exists, whatever its authority
            // or status.
            if (base.Entity != null && base.Entity.AwaitingAuthorityApprovalDetails != null && base.Entity.AwaitingAuthorityApprovalDetails.Any())
            {
                // The header line is added whenever any approval detail exists. Bullets follow
                // only for the Gas and Isolation authorities that are still Pending, so the note
                // can be the header alone. With both pending it reads "Pending Approval", "● Gas
                // Authority", "● Isolation Authority", one per line.
                this.AwaitingApprovalNote = "Pending Approval";

                // Both conditions must hold on one detail entry. A pending Gas entry counts, but a
                // Gas entry in another status, next to a pending entry for some other authority,
                // does not.
                if (base.Entity.AwaitingAuthorityApprovalDetails.Any(x => x.MlaIdPermitAuthority == EnumsHelper.GetKeyValue(CrewPerformanceAuthority.GasAuthority)
                    && x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(COWPermitApprovalStatus.Pending)))
                {
                    this.AwaitingApprovalNote += "\n● Gas Authority";
                }

                // This test is independent of the Gas one, so the bullets always come out Gas
                // first, then Isolation, whatever order the details arrive in, and a note never
                // holds more than two bullets.
                if (base.Entity.AwaitingAuthorityApprovalDetails.Any(x => x.MlaIdPermitAuthority == EnumsHelper.GetKeyValue(CrewPerformanceAuthority.IsolationAuthority)
                    && x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(COWPermitApprovalStatus.Pending)))
                {
                    this.AwaitingApprovalNote += "\n● Isolation Authority";
                }
            }

            // Ad hoc jobs show "Adhoc". A work order with a PstId shows "WO". A work order with
            // neither a PstId nor an indication type shows "SWO". A work order with no PstId but
            // an indication type set leaves Type null.
            if (!this.IsWorkOrder)
            {
                this.Type = "Adhoc";
            }
            else if (!string.IsNullOrWhiteSpace(this.PstId))
            {
                this.Type = "WO";
            }
            else if (string.IsNullOrWhiteSpace(this.PstId) && string.IsNullOrWhiteSpace(this.WorkOrderIndicationTypeId))
            {
                this.Type = "SWO";
            }

            // The range flags are fields with getter-only properties, so each change is raised by
            // hand.
            this._isRunningHrsRangeWorkOrder = !string.IsNullOrWhiteSpace(this.JobIntervalTypeId) && this.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange);
            // A blank JobIntervalTypeId yields false for both range flags before any comparison
            // with the enum keys is made.
            RaisePropertyChanged(() => IsRunningHrsRangeWorkOrder);

            this._isCalendarRangeWorkOrder = !string.IsNullOrWhiteSpace(this.JobIntervalTypeId) && this.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarRange);
            RaisePropertyChanged(() => IsCalendarRangeWorkOrder);

            // True for either range kind, calendar or running-hours.
            this._isInRangeWorkOrder = this._isCalendarRangeWorkOrder || this._isRunningHrsRangeWorkOrder;
            // For example, a calendar-range interval gives IsCalendarRangeWorkOrder true,
            // IsRunningHrsRangeWorkOrder false and IsInRangeWorkOrder true; any other interval
            // type leaves all three false.
            RaisePropertyChanged(() => IsInRangeWorkOrder);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Every entity-backed property below follows this shape: with no entity the getter returns
        /// null, false or 0, and the setter does nothing at all, not even raising a notification.
        /// </summary>
        public string PpwId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.PpwId;
            }
            set
            {
                if (base.Entity != null)
                {
                    // The Changing hook receives the value by ref, so it can replace what is about
                    // to be compared and stored; whatever it leaves in value is what the entity
                    // receives.
                    this.OnPpwIdChanging(ref value);
                    // object.Equals compares strings by content and boxed values by value, so
                    // assigning an equal value skips the store, the dirty mark and the Changed
                    // hook.
                    if (!object.Equals(base.Entity.PpwId, value))
                    {
                        base.Entity.PpwId = value;
                        this.AddConditionalIsDirty();
                        // The Changed hook runs after the store and after AddConditionalIsDirty,
                        // so it already sees the new value on the entity.
                        this.OnPpwIdChanged();
                    }
                    // The notification is raised even when the value was equal, so bindings
                    // re-read the property on every assignment, not only on real changes.
                    this.RaisePropertyChanged(() => PpwId);
                }
            }
        }

        /// <summary>
        /// Invoked from RaiseOnIsSelected when IsSelected changes. It is cleared in Cleanup.
        /// </summary>
        public Action OnSelected;

        /// <summary>
        /// Invoked when this row receives a true safety-precautions-saved message.
        /// </summary>
        public Action OnItemUpdate;

        /// <summary>
        /// Invoked after OnSelected on each selection change. Cleanup does not clear it.
        /// </summary>
        public Action OnSelectedItemSortlist;

        /// <summary>
        /// OnInitialised does not read SourceId, but CanAddSafetyPrecautions, the off-hire lookup,
        /// the stop-work load and several navigations read it when they run, so a new value here
        /// affects their next call. The JSA callout, by contrast, keeps the SourceId present when
        /// it was built.
        /// </summary>
        public string SourceId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.SourceId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnSourceIdChanging(ref value);
                    if (!object.Equals(base.Entity.SourceId, value))
                    {
                        base.Entity.SourceId = value;
                        this.AddConditionalIsDirty();
                        this.OnSourceIdChanged();
                    }
                    this.RaisePropertyChanged(() => SourceId);
                }
            }
        }

        /// <summary>
        /// Sent as JobName by ViewAdhocJoc and by the tools-and-jigs and certificates dialogs. It
        /// is read when the command runs, so an edit here reaches the next navigation.
        /// </summary>
        public string TaskName
        {
            get
            {
                return base.Entity == null ? null : base.Entity.TaskName;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnTaskNameChanging(ref value);
                    if (!object.Equals(base.Entity.TaskName, value))
                    {
                        base.Entity.TaskName = value;
                        this.AddConditionalIsDirty();
                        this.OnTaskNameChanged();
                    }
                    this.RaisePropertyChanged(() => TaskName);
                }
            }
        }

        /// <summary>
        /// One of the two dates SetSignOffIndication compares during initialisation; changing it
        /// afterwards leaves ShowCrewSignOffDetails and CrewSignOffDetailsKPI as they were computed
        /// at load.
        /// </summary>
        public DateTime? PlanDate
        {
            get
            {
                return base.Entity == null ? null : base.Entity.PlanDate;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnPlanDateChanging(ref value);
                    if (!object.Equals(base.Entity.PlanDate, value))
                    {
                        base.Entity.PlanDate = value;
                        this.AddConditionalIsDirty();
                        this.OnPlanDateChanged();
                    }
                    this.RaisePropertyChanged(() => PlanDate);
                }
            }
        }

        public DateTime? ToDate
        {
            get
            {
                return base.Entity == null ? null : base.Entity.ToDate;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnToDateChanging(ref value);
                    if (!object.Equals(base.Entity.ToDate, value))
                    {
                        base.Entity.ToDate = value;
                        this.AddConditionalIsDirty();
                        this.OnToDateChanged();
                    }
                    this.RaisePropertyChanged(() => ToDate);
                }
            }
        }

        public DateTime? EstimatedCompletionDate
        {
            get
            {
                return base.Entity == null ? null : base.Entity.EstimatedCompletionDate;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnEstimatedCompletionDateChanging(ref value);
                    if (!object.Equals(base.Entity.EstimatedCompletionDate, value))
                    {
                        base.Entity.EstimatedCompletionDate = value;
                        this.AddConditionalIsDirty();
                        this.OnEstimatedCompletionDateChanged();
                    }
                    this.RaisePropertyChanged(() => EstimatedCompletionDate);
                }
            }
        }

        public string ResponsibleCrewId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.ResponsibleCrewId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnResponsibleCrewIdChanging(ref value);
                    if (!object.Equals(base.Entity.ResponsibleCrewId, value))
                    {
                        base.Entity.ResponsibleCrewId = value;
                        this.AddConditionalIsDirty();
                        this.OnResponsibleCrewIdChanged();
                    }
                    this.RaisePropertyChanged(() => ResponsibleCrewId);
                }
            }
        }
        public string ResponsibleCrewIdTp
        {
            get
            {
                return base.Entity == null ? null : base.Entity.ResponsibleCrewIdTp;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnResponsibleCrewIdTpChanging(ref value);
                    if (!object.Equals(base.Entity.ResponsibleCrewIdTp, value))
                    {
                        base.Entity.ResponsibleCrewIdTp = value;
                        this.AddConditionalIsDirty();
                        this.OnResponsibleCrewIdTpChanged();
                    }
                    this.RaisePropertyChanged(() => ResponsibleCrewIdTp);
                }
            }
        }
        /// <summary>
        /// ResponsibleCrewName was built from this and the surname during initialisation. Setting
        /// either name later does not rebuild it, and the middle name is never part of it.
        /// </summary>
        public string ResponsibleCrewForename
        {
            get
            {
                return base.Entity == null ? null : base.Entity.ResponsibleCrewForename;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnResponsibleCrewForenameChanging(ref value);
                    if (!object.Equals(base.Entity.ResponsibleCrewForename, value))
                    {
                        base.Entity.ResponsibleCrewForename = value;
                        this.AddConditionalIsDirty();
                        this.OnResponsibleCrewForenameChanged();
                    }
                    this.RaisePropertyChanged(() => ResponsibleCrewForename);
                }
            }
        }
        public string ResponsibleCrewMiddlename
        {
            get
            {
                return base.Entity == null ? null : base.Entity.ResponsibleCrewMiddlename;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnResponsibleCrewMiddlenameChanging(ref value);
                    if (!object.Equals(base.Entity.ResponsibleCrewMiddlename, value))
                    {
                        base.Entity.ResponsibleCrewMiddlename = value;
                        this.AddConditionalIsDirty();
                        this.OnResponsibleCrewMiddlenameChanged();
                    }
                    this.RaisePropertyChanged(() => ResponsibleCrewMiddlename);
                }
            }
        }
        public string ResponsibleCrewSurname
        {
            get
            {
                return base.Entity == null ? null : base.Entity.ResponsibleCrewSurname;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnResponsibleCrewSurnameChanging(ref value);
                    if (!object.Equals(base.Entity.ResponsibleCrewSurname, value))
                    {
                        base.Entity.ResponsibleCrewSurname = value;
                        this.AddConditionalIsDirty();
                        this.OnResponsibleCrewSurnameChanged();
                    }
                    this.RaisePropertyChanged(() => ResponsibleCrewSurname);
                }
            }
        }
        public string ResponsibleRankId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.ResponsibleRankId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnResponsibleRankIdChanging(ref value);
                    if (!object.Equals(base.Entity.ResponsibleRankId, value))
                    {
                        base.Entity.ResponsibleRankId = value;
                        this.AddConditionalIsDirty();
                        this.OnResponsibleRankIdChanged();
                    }
                    this.RaisePropertyChanged(() => ResponsibleRankId);
                }
            }
        }
        public string ResponsibleRankShortCode
        {
            get
            {
                return base.Entity == null ? null : base.Entity.ResponsibleRankShortCode;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnResponsibleRankShortCodeChanging(ref value);
                    if (!object.Equals(base.Entity.ResponsibleRankShortCode, value))
                    {
                        base.Entity.ResponsibleRankShortCode = value;
                        this.AddConditionalIsDirty();
                        this.OnResponsibleRankShortCodeChanged();
                    }
                    this.RaisePropertyChanged(() => ResponsibleRankShortCode);
                }
            }
        }
        public string ResponsibleRank
        {
            get
            {
                return base.Entity == null ? null : base.Entity.ResponsibleRank;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnResponsibleRankChanging(ref value);
                    if (!object.Equals(base.Entity.ResponsibleRank, value))
                    {
                        base.Entity.ResponsibleRank = value;
                        this.AddConditionalIsDirty();
                        this.OnResponsibleRankChanged();
                    }
                    this.RaisePropertyChanged(() => ResponsibleRank);
                }
            }
        }
        public string DepartmentId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.DepartmentId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnDepartmentIdChanging(ref value);
                    if (!object.Equals(base.Entity.DepartmentId, value))
                    {
                        base.Entity.DepartmentId = value;
                        this.AddConditionalIsDirty();
                        this.OnDepartmentIdChanged();
                    }
                    this.RaisePropertyChanged(() => DepartmentId);
                }
            }
        }
        public string DepartmentShortCode
        {
            get
            {
                return base.Entity == null ? null : base.Entity.DepartmentShortCode;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnDepartmentShortCodeChanging(ref value);
                    if (!object.Equals(base.Entity.DepartmentShortCode, value))
                    {
                        base.Entity.DepartmentShortCode = value;
                        this.AddConditionalIsDirty();
                        this.OnDepartmentShortCodeChanged();
                    }
                    this.RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }
        public string DepartmentName
        {
            get
            {
                return base.Entity == null ? null : base.Entity.DepartmentName;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnDepartmentNameChanging(ref value);
                    if (!object.Equals(base.Entity.DepartmentName, value))
                    {
                        base.Entity.DepartmentName = value;
                        this.AddConditionalIsDirty();
                        this.OnDepartmentNameChanged();
                    }
                    this.RaisePropertyChanged(() => DepartmentName);
                }
            }
        }
        public string TaskDescription
        {
            get
            {
                return base.Entity == null ? null : base.Entity.TaskDescription;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnTaskDescriptionChanging(ref value);
                    if (!object.Equals(base.Entity.TaskDescription, value))
                    {
                        base.Entity.TaskDescription = value;
                        this.AddConditionalIsDirty();
                        this.OnTaskDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => TaskDescription);
                }
            }
        }
        /// <summary>
        /// IsWorkOrder was derived from this value at construction. Changing it here updates
        /// neither IsWorkOrder nor the status label, Type, overdue flags or navigation choices that
        /// branch on that flag.
        /// </summary>
        public string SourceTypeId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.SourceTypeId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnSourceTypeIdChanging(ref value);
                    if (!object.Equals(base.Entity.SourceTypeId, value))
                    {
                        base.Entity.SourceTypeId = value;
                        this.AddConditionalIsDirty();
                        this.OnSourceTypeIdChanged();
                    }
                    this.RaisePropertyChanged(() => SourceTypeId);
                }
            }
        }
        public string SourceType
        {
            get
            {
                return base.Entity == null ? null : base.Entity.SourceType;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnSourceTypeChanging(ref value);
                    if (!object.Equals(base.Entity.SourceType, value))
                    {
                        base.Entity.SourceType = value;
                        this.AddConditionalIsDirty();
                        this.OnSourceTypeChanged();
                    }
                    this.RaisePropertyChanged(() => SourceType);
                }
            }
        }
        /// <summary>
        /// StatusId decided the overdue flags, the sign-off indicator and IsSelectionVisible once
        /// at load. A status set here later does not hide the selection box or clear those flags.
        /// </summary>
        public string StatusId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.StatusId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnStatusIdChanging(ref value);
                    if (!object.Equals(base.Entity.StatusId, value))
                    {
                        base.Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                        this.OnStatusIdChanged();
                    }
                    this.RaisePropertyChanged(() => StatusId);
                }
            }
        }
        public string KanbanStatusId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.KanbanStatusId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnKanbanStatusIdChanging(ref value);
                    if (!object.Equals(base.Entity.KanbanStatusId, value))
                    {
                        base.Entity.KanbanStatusId = value;
                        this.AddConditionalIsDirty();
                        this.OnKanbanStatusIdChanged();
                    }
                    this.RaisePropertyChanged(() => KanbanStatusId);
                }
            }
        }
        public string StatusDescription
        {
            get
            {
                return base.Entity == null ? null : base.Entity.StatusDescription;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnStatusDescriptionChanging(ref value);
                    if (!object.Equals(base.Entity.StatusDescription, value))
                    {
                        base.Entity.StatusDescription = value;
                        this.AddConditionalIsDirty();
                        this.OnStatusDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => StatusDescription);
                }
            }
        }
        /// <summary>
        /// When this was false at load, the JSA KPI and short code were never computed, so
        /// switching it on later leaves both at their defaults on this instance.
        /// </summary>
        public bool IsJsaRequired
        {
            get
            {
                return base.Entity == null ? false : base.Entity.IsJsaRequired;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnIsJsaRequiredChanging(ref value);
                    if (!object.Equals(base.Entity.IsJsaRequired, value))
                    {
                        base.Entity.IsJsaRequired = value;
                        this.AddConditionalIsDirty();
                        this.OnIsJsaRequiredChanged();
                    }
                    this.RaisePropertyChanged(() => IsJsaRequired);
                }
            }
        }
        /// <summary>
        /// At load, mapped with a linked status other than Approved or Completed gives Green, and
        /// not mapped gives Grey whatever LinkedJsaStatusId holds.
        /// </summary>
        public bool IsJsaMapped
        {
            get
            {
                return base.Entity == null ? false : base.Entity.IsJsaMapped;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnIsJsaMappedChanging(ref value);
                    if (!object.Equals(base.Entity.IsJsaMapped, value))
                    {
                        base.Entity.IsJsaMapped = value;
                        this.AddConditionalIsDirty();
                        this.OnIsJsaMappedChanged();
                    }
                    this.RaisePropertyChanged(() => IsJsaMapped);
                }
            }
        }
        /// <summary>
        /// OnInitialised does not read this flag; the Blue JSA colour comes from LinkedJsaStatusId
        /// being Approved or Completed, not from this value.
        /// </summary>
        public bool IsJsaApproved
        {
            get
            {
                return base.Entity == null ? false : base.Entity.IsJsaApproved;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnIsJsaApprovedChanging(ref value);
                    if (!object.Equals(base.Entity.IsJsaApproved, value))
                    {
                        base.Entity.IsJsaApproved = value;
                        this.AddConditionalIsDirty();
                        this.OnIsJsaApprovedChanged();
                    }
                    this.RaisePropertyChanged(() => IsJsaApproved);
                }
            }
        }
        public bool IsPermitRequired
        {
            get
            {
                return base.Entity == null ? false : base.Entity.IsPermitRequired;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnIsPermitRequiredChanging(ref value);
                    if (!object.Equals(base.Entity.IsPermitRequired, value))
                    {
                        base.Entity.IsPermitRequired = value;
                        this.AddConditionalIsDirty();
                        this.OnIsPermitRequiredChanged();
                    }
                    this.RaisePropertyChanged(() => IsPermitRequired);
                }
            }
        }
        /// <summary>
        /// Read once at load for PermitLinkStatusKPI when a permit is required: true gives Green
        /// and false gives Red.
        /// </summary>
        public bool IsPermitMapped
        {
            get
            {
                return base.Entity == null ? false : base.Entity.IsPermitMapped;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnIsPermitMappedChanging(ref value);
                    if (!object.Equals(base.Entity.IsPermitMapped, value))
                    {
                        base.Entity.IsPermitMapped = value;
                        this.AddConditionalIsDirty();
                        this.OnIsPermitMappedChanged();
                    }
                    this.RaisePropertyChanged(() => IsPermitMapped);
                }
            }
        }
        public bool IsHseRequired
        {
            get
            {
                return base.Entity == null ? false : base.Entity.IsHseRequired;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnIsHseRequiredChanging(ref value);
                    if (!object.Equals(base.Entity.IsHseRequired, value))
                    {
                        base.Entity.IsHseRequired = value;
                        this.AddConditionalIsDirty();
                        this.OnIsHseRequiredChanged();
                    }
                    this.RaisePropertyChanged(() => IsHseRequired);
                }
            }
        }
        /// <summary>
        /// Read once at load for HseLinkStatusKPI when HSE is required, giving Blue when true and
        /// Grey when false.
        /// </summary>
        public bool IsHseMapped
        {
            get
            {
                return base.Entity == null ? false : base.Entity.IsHseMapped;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnIsHseMappedChanging(ref value);
                    if (!object.Equals(base.Entity.IsHseMapped, value))
                    {
                        base.Entity.IsHseMapped = value;
                        this.AddConditionalIsDirty();
                        this.OnIsHseMappedChanged();
                    }
                    this.RaisePropertyChanged(() => IsHseMapped);
                }
            }
        }
        public bool IsMocRequired
        {
            get
            {
                return base.Entity == null ? false : base.Entity.IsMocRequired;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnIsMocRequiredChanging(ref value);
                    if (!object.Equals(base.Entity.IsMocRequired, value))
                    {
                        base.Entity.IsMocRequired = value;
                        this.AddConditionalIsDirty();
                        this.OnIsMocRequiredChanged();
                    }
                    this.RaisePropertyChanged(() => IsMocRequired);
                }
            }
        }
        public bool IsMocMapped
        {
            get
            {
                return base.Entity == null ? false : base.Entity.IsMocMapped;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnIsMocMappedChanging(ref value);
                    if (!object.Equals(base.Entity.IsMocMapped, value))
                    {
                        base.Entity.IsMocMapped = value;
                        this.AddConditionalIsDirty();
                        this.OnIsMocMappedChanged();
                    }
                    this.RaisePropertyChanged(() => IsMocMapped);
                }
            }
        }
        /// <summary>
        /// Reaches MocLinkStatusKPI only when IsMocRequired was true at load; a change to this flag
        /// afterwards does not repaint the MOC colour.
        /// </summary>
        public bool IsMocApproved
        {
            get
            {
                return base.Entity == null ? false : base.Entity.IsMocApproved;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnIsMocApprovedChanging(ref value);
                    if (!object.Equals(base.Entity.IsMocApproved, value))
                    {
                        base.Entity.IsMocApproved = value;
                        this.AddConditionalIsDirty();
                        this.OnIsMocApprovedChanged();
                    }
                    this.RaisePropertyChanged(() => IsMocApproved);
                }
            }
        }
        /// <summary>
        /// The three precaution counts are passed through unchanged. Nothing in this class totals
        /// them, and the safety-precautions-saved message does not refresh them here either.
        /// </summary>
        public int? MeetingNotAttendedCount
        {
            get
            {
                return base.Entity == null ? null : base.Entity.MeetingNotAttendedCount;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnMeetingNotAttendedCountChanging(ref value);
                    if (!object.Equals(base.Entity.MeetingNotAttendedCount, value))
                    {
                        base.Entity.MeetingNotAttendedCount = value;
                        this.AddConditionalIsDirty();
                        this.OnMeetingNotAttendedCountChanged();
                    }
                    this.RaisePropertyChanged(() => MeetingNotAttendedCount);
                }
            }
        }
        public int? InstructionNotUnderstoodCount
        {
            get
            {
                return base.Entity == null ? null : base.Entity.InstructionNotUnderstoodCount;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnInstructionNotUnderstoodCountChanging(ref value);
                    if (!object.Equals(base.Entity.InstructionNotUnderstoodCount, value))
                    {
                        base.Entity.InstructionNotUnderstoodCount = value;
                        this.AddConditionalIsDirty();
                        this.OnInstructionNotUnderstoodCountChanged();
                    }
                    this.RaisePropertyChanged(() => InstructionNotUnderstoodCount);
                }
            }
        }
        public int? NotSatisfiedWithPrecautionCount
        {
            get
            {
                return base.Entity == null ? null : base.Entity.NotSatisfiedWithPrecautionCount;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnNotSatisfiedWithPrecautionCountChanging(ref value);
                    if (!object.Equals(base.Entity.NotSatisfiedWithPrecautionCount, value))
                    {
                        base.Entity.NotSatisfiedWithPrecautionCount = value;
                        this.AddConditionalIsDirty();
                        this.OnNotSatisfiedWithPrecautionCountChanged();
                    }
                    this.RaisePropertyChanged(() => NotSatisfiedWithPrecautionCount);
                }
            }
        }
        public string PerformingAuthorityCrwId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.PerformingAuthorityCrwId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnPerformingAuthorityCrwIdChanging(ref value);
                    if (!object.Equals(base.Entity.PerformingAuthorityCrwId, value))
                    {
                        base.Entity.PerformingAuthorityCrwId = value;
                        this.AddConditionalIsDirty();
                        this.OnPerformingAuthorityCrwIdChanged();
                    }
                    this.RaisePropertyChanged(() => PerformingAuthorityCrwId);
                }
            }
        }
        public string PerformingAuthorityCrwIdTp
        {
            get
            {
                return base.Entity == null ? null : base.Entity.PerformingAuthorityCrwIdTp;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnPerformingAuthorityCrwIdTpChanging(ref value);
                    if (!object.Equals(base.Entity.PerformingAuthorityCrwIdTp, value))
                    {
                        base.Entity.PerformingAuthorityCrwIdTp = value;
                        this.AddConditionalIsDirty();
                        this.OnPerformingAuthorityCrwIdTpChanged();
                    }
                    this.RaisePropertyChanged(() => PerformingAuthorityCrwIdTp);
                }
            }
        }
        /// <summary>
        /// PerformanceAuthority was built from this and the surname at load. The middle name, rank
        /// and id fields are not part of it, and later edits to either name do not rebuild it.
        /// </summary>
        public string PerformingAuthorityForename
        {
            get
            {
                return base.Entity == null ? null : base.Entity.PerformingAuthorityForename;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnPerformingAuthorityForenameChanging(ref value);
                    if (!object.Equals(base.Entity.PerformingAuthorityForename, value))
                    {
                        base.Entity.PerformingAuthorityForename = value;
                        this.AddConditionalIsDirty();
                        this.OnPerformingAuthorityForenameChanged();
                    }
                    this.RaisePropertyChanged(() => PerformingAuthorityForename);
                }
            }
        }
        public string PerformingAuthorityMiddlename
        {
            get
            {
                return base.Entity == null ? null : base.Entity.PerformingAuthorityMiddlename;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnPerformingAuthorityMiddlenameChanging(ref value);
                    if (!object.Equals(base.Entity.PerformingAuthorityMiddlename, value))
                    {
                        base.Entity.PerformingAuthorityMiddlename = value;
                        this.AddConditionalIsDirty();
                        this.OnPerformingAuthorityMiddlenameChanged();
                    }
                    this.RaisePropertyChanged(() => PerformingAuthorityMiddlename);
                }
            }
        }
        public string PerformingAuthoritySurname
        {
            get
            {
                return base.Entity == null ? null : base.Entity.PerformingAuthoritySurname;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnPerformingAuthoritySurnameChanging(ref value);
                    if (!object.Equals(base.Entity.PerformingAuthoritySurname, value))
                    {
                        base.Entity.PerformingAuthoritySurname = value;
                        this.AddConditionalIsDirty();
                        this.OnPerformingAuthoritySurnameChanged();
                    }
                    this.RaisePropertyChanged(() => PerformingAuthoritySurname);
                }
            }
        }
        public string PerformingAuthorityRnkId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.PerformingAuthorityRnkId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnPerformingAuthorityRnkIdChanging(ref value);
                    if (!object.Equals(base.Entity.PerformingAuthorityRnkId, value))
                    {
                        base.Entity.PerformingAuthorityRnkId = value;
                        this.AddConditionalIsDirty();
                        this.OnPerformingAuthorityRnkIdChanged();
                    }
                    this.RaisePropertyChanged(() => PerformingAuthorityRnkId);
                }
            }
        }
        public string PerformingAuthorityRnkShortCode
        {
            get
            {
                return base.Entity == null ? null : base.Entity.PerformingAuthorityRnkShortCode;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnPerformingAuthorityRnkShortCodeChanging(ref value);
                    if (!object.Equals(base.Entity.PerformingAuthorityRnkShortCode, value))
                    {
                        base.Entity.PerformingAuthorityRnkShortCode = value;
                        this.AddConditionalIsDirty();
                        this.OnPerformingAuthorityRnkShortCodeChanged();
                    }
                    this.RaisePropertyChanged(() => PerformingAuthorityRnkShortCode);
                }
            }
        }
        public string PerformingAuthorityRank
        {
            get
            {
                return base.Entity == null ? null : base.Entity.PerformingAuthorityRank;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnPerformingAuthorityRankChanging(ref value);
                    if (!object.Equals(base.Entity.PerformingAuthorityRank, value))
                    {
                        base.Entity.PerformingAuthorityRank = value;
                        this.AddConditionalIsDirty();
                        this.OnPerformingAuthorityRankChanged();
                    }
                    this.RaisePropertyChanged(() => PerformingAuthorityRank);
                }
            }
        }
        public string CreatedBy
        {
            get
            {
                return base.Entity == null ? null : base.Entity.CreatedBy;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnCreatedByChanging(ref value);
                    if (!object.Equals(base.Entity.CreatedBy, value))
                    {
                        base.Entity.CreatedBy = value;
                        this.AddConditionalIsDirty();
                        this.OnCreatedByChanged();
                    }
                    this.RaisePropertyChanged(() => CreatedBy);
                }
            }
        }
        public string Location
        {
            get
            {
                return base.Entity == null ? null : base.Entity.Location;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnLocationChanging(ref value);
                    if (!object.Equals(base.Entity.Location, value))
                    {
                        base.Entity.Location = value;
                        this.AddConditionalIsDirty();
                        this.OnLocationChanged();
                    }
                    this.RaisePropertyChanged(() => Location);
                }
            }
        }
        public string StatusColor
        {
            get
            {
                return base.Entity == null ? null : base.Entity.StatusColor;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnStatusColorChanging(ref value);
                    if (!object.Equals(base.Entity.StatusColor, value))
                    {
                        base.Entity.StatusColor = value;
                        this.AddConditionalIsDirty();
                        this.OnStatusColorChanged();
                    }
                    this.RaisePropertyChanged(() => StatusColor);
                }
            }
        }
        /// <summary>
        /// A non-nullable count whose getter falls back to 0. NavigateViewLinks opens the links
        /// view without consulting it, so a count of 0 does not stop that command.
        /// </summary>
        public int LinksCount
        {
            get
            {
                return base.Entity == null ? 0 : base.Entity.LinksCount;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnLinksCountChanging(ref value);
                    if (!object.Equals(base.Entity.LinksCount, value))
                    {
                        base.Entity.LinksCount = value;
                        this.AddConditionalIsDirty();
                        this.OnLinksCountChanged();
                    }
                    this.RaisePropertyChanged(() => LinksCount);
                }
            }
        }
        /// <summary>
        /// NavigateToWorkPlanning sends this job number as the search key whenever PpwId is
        /// present; without a PpwId it is ignored in favour of SourceId and a date.
        /// </summary>
        public string JobNumber
        {
            get
            {
                return base.Entity == null ? null : base.Entity.JobNumber;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnJobNumberChanging(ref value);
                    if (!object.Equals(base.Entity.JobNumber, value))
                    {
                        base.Entity.JobNumber = value;
                        this.AddConditionalIsDirty();
                        this.OnJobNumberChanged();
                    }
                    this.RaisePropertyChanged(() => JobNumber);
                }
            }
        }
        /// <summary>
        /// Compared at load against the JSA status keys for both the KPI and the short code; the
        /// display name in LinkedJsaStatusName plays no part in either.
        /// </summary>
        public string LinkedJsaStatusId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.LinkedJsaStatusId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnLinkedJsaStatusIdChanging(ref value);
                    if (!object.Equals(base.Entity.LinkedJsaStatusId, value))
                    {
                        base.Entity.LinkedJsaStatusId = value;
                        this.AddConditionalIsDirty();
                        this.OnLinkedJsaStatusIdChanged();
                    }
                    this.RaisePropertyChanged(() => LinkedJsaStatusId);
                }
            }
        }
        public string LinkedJsaStatusName
        {
            get
            {
                return base.Entity == null ? null : base.Entity.LinkedJsaStatusName;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnLinkedJsaStatusNameChanging(ref value);
                    if (!object.Equals(base.Entity.LinkedJsaStatusName, value))
                    {
                        base.Entity.LinkedJsaStatusName = value;
                        this.AddConditionalIsDirty();
                        this.OnLinkedJsaStatusNameChanged();
                    }
                    this.RaisePropertyChanged(() => LinkedJsaStatusName);
                }
            }
        }
        public string ActionDescription
        {
            get
            {
                return base.Entity == null ? null : base.Entity.ActionDescription;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnActionDescriptionChanging(ref value);
                    if (!object.Equals(base.Entity.ActionDescription, value))
                    {
                        base.Entity.ActionDescription = value;
                        this.AddConditionalIsDirty();
                        this.OnActionDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => ActionDescription);
                }
            }
        }
        public string LocationId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.LocationId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnLocationIdChanging(ref value);
                    if (!object.Equals(base.Entity.LocationId, value))
                    {
                        base.Entity.LocationId = value;
                        this.AddConditionalIsDirty();
                        this.OnLocationIdChanged();
                    }
                    this.RaisePropertyChanged(() => LocationId);
                }
            }
        }
        public DateTime? ActualStartDate
        {
            get
            {
                return base.Entity == null ? null : base.Entity.ActualStartDate;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnActualStartDateChanging(ref value);
                    if (!object.Equals(base.Entity.ActualStartDate, value))
                    {
                        base.Entity.ActualStartDate = value;
                        this.AddConditionalIsDirty();
                        this.OnActualStartDateChanged();
                    }
                    this.RaisePropertyChanged(() => ActualStartDate);
                }
            }
        }
        public DateTime? ActualCompletionDate
        {
            get
            {
                return base.Entity == null ? null : base.Entity.ActualCompletionDate;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnActualCompletionDateChanging(ref value);
                    if (!object.Equals(base.Entity.ActualCompletionDate, value))
                    {
                        base.Entity.ActualCompletionDate = value;
                        this.AddConditionalIsDirty();
                        this.OnActualCompletionDateChanged();
                    }
                    this.RaisePropertyChanged(() => ActualCompletionDate);
                }
            }
        }
        /// <summary>
        /// Sent as WorkOrderHistoryId when the related-jobs dialog opens; no other method here
        /// reads it.
        /// </summary>
        public string SourceHistoryID
        {
            get
            {
                return base.Entity == null ? null : base.Entity.SourceHistoryID;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnSourceHistoryIDChanging(ref value);
                    if (!object.Equals(base.Entity.SourceHistoryID, value))
                    {
                        base.Entity.SourceHistoryID = value;
                        this.AddConditionalIsDirty();
                        this.OnSourceHistoryIDChanged();
                    }
                    this.RaisePropertyChanged(() => SourceHistoryID);
                }
            }
        }
        /// <summary>
        /// DueDate sets the overdue flags once at load and is read again each time
        /// NavigateToWorkPlanning runs, so a new value here changes the navigation window but not
        /// the flags.
        /// </summary>
        public DateTime? DueDate
        {
            get
            {
                return base.Entity == null ? null : base.Entity.DueDate;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnDueDateChanging(ref value);
                    if (!object.Equals(base.Entity.DueDate, value))
                    {
                        base.Entity.DueDate = value;
                        this.AddConditionalIsDirty();
                        this.OnDueDateChanged();
                    }
                    this.RaisePropertyChanged(() => DueDate);
                }
            }
        }
        /// <summary>
        /// PstId picks the "WO" label at load. Read later, it enables AddSafetyPrecautions, chooses
        /// the planned header service in GetWorkOrderDetails and fills ScheduleTaskId in most
        /// navigation parameters.
        /// </summary>
        public string PstId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.PstId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnPstIdChanging(ref value);
                    if (!object.Equals(base.Entity.PstId, value))
                    {
                        base.Entity.PstId = value;
                        this.AddConditionalIsDirty();
                        this.OnPstIdChanged();
                    }
                    this.RaisePropertyChanged(() => PstId);
                }
            }
        }
        /// <summary>
        /// Sent as SystemAreaId by the tools, certificates and safety-precaution navigations.
        /// </summary>
        public string PgrId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.PgrId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnPgrIdChanging(ref value);
                    if (!object.Equals(base.Entity.PgrId, value))
                    {
                        base.Entity.PgrId = value;
                        this.AddConditionalIsDirty();
                        this.OnPgrIdChanged();
                    }
                    this.RaisePropertyChanged(() => PgrId);
                }
            }
        }
        /// <summary>
        /// Sent as ComponentId by ViewAdhocJoc, ViewWorkOrderDetails and AddSafetyPrecautions.
        /// </summary>
        public string PtrId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.PtrId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnPtrIdChanging(ref value);
                    if (!object.Equals(base.Entity.PtrId, value))
                    {
                        base.Entity.PtrId = value;
                        this.AddConditionalIsDirty();
                        this.OnPtrIdChanged();
                    }
                    this.RaisePropertyChanged(() => PtrId);
                }
            }
        }
        /// <summary>
        /// Sent as JobId by ViewAdhocJoc and by the tools and certificates dialogs.
        /// </summary>
        public string PjbId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.PjbId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnPjbIdChanging(ref value);
                    if (!object.Equals(base.Entity.PjbId, value))
                    {
                        base.Entity.PjbId = value;
                        this.AddConditionalIsDirty();
                        this.OnPjbIdChanged();
                    }
                    this.RaisePropertyChanged(() => PjbId);
                }
            }
        }
        public string WorkOrderStatusId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.WorkOrderStatusId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnWorkOrderStatusIdChanging(ref value);
                    if (!object.Equals(base.Entity.WorkOrderStatusId, value))
                    {
                        base.Entity.WorkOrderStatusId = value;
                        this.AddConditionalIsDirty();
                        this.OnWorkOrderStatusIdChanged();
                    }
                    this.RaisePropertyChanged(() => WorkOrderStatusId);
                }
            }
        }
        /// <summary>
        /// Copied into Status for work orders and matched against the JobStatus descriptions at
        /// load; later changes update neither Status nor JobStatus.
        /// </summary>
        public string WorkOrderStatus
        {
            get
            {
                return base.Entity == null ? null : base.Entity.WorkOrderStatus;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnWorkOrderStatusChanging(ref value);
                    if (!object.Equals(base.Entity.WorkOrderStatus, value))
                    {
                        base.Entity.WorkOrderStatus = value;
                        this.AddConditionalIsDirty();
                        this.OnWorkOrderStatusChanged();
                    }
                    this.RaisePropertyChanged(() => WorkOrderStatus);
                }
            }
        }
        /// <summary>
        /// InitialiseMappedJsa passes this through GetValueOrDefault, so null and false give the
        /// callout the same value.
        /// </summary>
        public bool? WorkOrderJsaRequired
        {
            get
            {
                return base.Entity == null ? null : base.Entity.WorkOrderJsaRequired;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnWorkOrderJsaRequiredChanging(ref value);
                    if (!object.Equals(base.Entity.WorkOrderJsaRequired, value))
                    {
                        base.Entity.WorkOrderJsaRequired = value;
                        this.AddConditionalIsDirty();
                        this.OnWorkOrderJsaRequiredChanged();
                    }
                    this.RaisePropertyChanged(() => WorkOrderJsaRequired);
                }
            }
        }
        /// <summary>
        /// Handed to the JSA callout once, when it is built; a later change here does not reach a
        /// callout that already exists.
        /// </summary>
        public string WorkOrderMappedJsaId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.WorkOrderMappedJsaId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnWorkOrderMappedJsaIdChanging(ref value);
                    if (!object.Equals(base.Entity.WorkOrderMappedJsaId, value))
                    {
                        base.Entity.WorkOrderMappedJsaId = value;
                        this.AddConditionalIsDirty();
                        this.OnWorkOrderMappedJsaIdChanged();
                    }
                    this.RaisePropertyChanged(() => WorkOrderMappedJsaId);
                }
            }
        }
        /// <summary>
        /// Compared once at load with the two range interval keys. The three range flags have no
        /// setters, so a later change here leaves them as computed.
        /// </summary>
        public string JobIntervalTypeId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.JobIntervalTypeId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnJobIntervalTypeIdChanging(ref value);
                    if (!object.Equals(base.Entity.JobIntervalTypeId, value))
                    {
                        base.Entity.JobIntervalTypeId = value;
                        this.AddConditionalIsDirty();
                        this.OnJobIntervalTypeIdChanged();
                    }
                    this.RaisePropertyChanged(() => JobIntervalTypeId);
                }
            }
        }
        /// <summary>
        /// Besides the CBM and rounds flags, a non-blank value here keeps a work order without a
        /// PstId from being labelled "SWO".
        /// </summary>
        public string WorkOrderIndicationTypeId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.WorkOrderIndicationTypeId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnWorkOrderIndicationTypeIdChanging(ref value);
                    if (!object.Equals(base.Entity.WorkOrderIndicationTypeId, value))
                    {
                        base.Entity.WorkOrderIndicationTypeId = value;
                        this.AddConditionalIsDirty();
                        this.OnWorkOrderIndicationTypeIdChanged();
                    }
                    this.RaisePropertyChanged(() => WorkOrderIndicationTypeId);
                }
            }
        }
        public string JobTypeId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.JobTypeId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnJobTypeIdChanging(ref value);
                    if (!object.Equals(base.Entity.JobTypeId, value))
                    {
                        base.Entity.JobTypeId = value;
                        this.AddConditionalIsDirty();
                        this.OnJobTypeIdChanged();
                    }
                    this.RaisePropertyChanged(() => JobTypeId);
                }
            }
        }
        public bool? IsOffHireLinked
        {
            get
            {
                return base.Entity == null ? null : base.Entity.IsOffHireLinked;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnIsOffHireLinkedChanging(ref value);
                    if (!object.Equals(base.Entity.IsOffHireLinked, value))
                    {
                        base.Entity.IsOffHireLinked = value;
                        this.AddConditionalIsDirty();
                        this.OnIsOffHireLinkedChanged();
                    }
                    this.RaisePropertyChanged(() => IsOffHireLinked);
                }
            }
        }
        public string WorkOrderRescheduleStatus
        {
            get
            {
                return base.Entity == null ? null : base.Entity.WorkOrderRescheduleStatus;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnWorkOrderRescheduleStatusChanging(ref value);
                    if (!object.Equals(base.Entity.WorkOrderRescheduleStatus, value))
                    {
                        base.Entity.WorkOrderRescheduleStatus = value;
                        this.AddConditionalIsDirty();
                        this.OnWorkOrderRescheduleStatusChanged();
                    }
                    this.RaisePropertyChanged(() => WorkOrderRescheduleStatus);
                }
            }
        }
        public string PorId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.PorId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnPorIdChanging(ref value);
                    if (!object.Equals(base.Entity.PorId, value))
                    {
                        base.Entity.PorId = value;
                        this.AddConditionalIsDirty();
                        this.OnPorIdChanged();
                    }
                    this.RaisePropertyChanged(() => PorId);
                }
            }
        }
        public string PorRequestId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.PorRequestId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnPorRequestIdChanging(ref value);
                    if (!object.Equals(base.Entity.PorRequestId, value))
                    {
                        base.Entity.PorRequestId = value;
                        this.AddConditionalIsDirty();
                        this.OnPorRequestIdChanged();
                    }
                    this.RaisePropertyChanged(() => PorRequestId);
                }
            }
        }
        public string DwoId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.DwoId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnDwoIdChanging(ref value);
                    if (!object.Equals(base.Entity.DwoId, value))
                    {
                        base.Entity.DwoId = value;
                        this.AddConditionalIsDirty();
                        this.OnDwoIdChanged();
                    }
                    this.RaisePropertyChanged(() => DwoId);
                }
            }
        }
        /// <summary>
        /// Passed to the job view as HasSimOps by ViewAdhocJoc; ViewSimOpsCommand opens the
        /// simultaneous-operations dialog without checking it.
        /// </summary>
        public bool HasSimOps
        {
            get
            {
                return base.Entity == null ? false : base.Entity.HasSimOps;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnHasSimOpsChanging(ref value);
                    if (!object.Equals(base.Entity.HasSimOps, value))
                    {
                        base.Entity.HasSimOps = value;
                        this.AddConditionalIsDirty();
                        this.OnHasSimOpsChanged();
                    }
                    this.RaisePropertyChanged(() => HasSimOps);
                }
            }
        }
        /// <summary>
        /// Compared with PlanDate at load; with no sign-off date the indicator stays hidden
        /// whatever the plan date is.
        /// </summary>
        public DateTime? CrewSignOffDate
        {
            get
            {
                return base.Entity == null ? null : base.Entity.CrewSignOffDate;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnCrewSignOffDateChanging(ref value);
                    if (!object.Equals(base.Entity.CrewSignOffDate, value))
                    {
                        base.Entity.CrewSignOffDate = value;
                        this.AddConditionalIsDirty();
                        this.OnCrewSignOffDateChanged();
                    }
                    this.RaisePropertyChanged(() => CrewSignOffDate);
                }
            }
        }
        /// <summary>
        /// Non-nullable like LinksCount, falling back to 0 when there is no entity.
        /// </summary>
        public int TotalRecords
        {
            get
            {
                return base.Entity == null ? 0 : base.Entity.TotalRecords;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnTotalRecordsChanging(ref value);
                    if (!object.Equals(base.Entity.TotalRecords, value))
                    {
                        base.Entity.TotalRecords = value;
                        this.AddConditionalIsDirty();
                        this.OnTotalRecordsChanged();
                    }
                    this.RaisePropertyChanged(() => TotalRecords);
                }
            }
        }
        public string ComponentName
        {
            get
            {
                return base.Entity == null ? null : base.Entity.ComponentName;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnComponentNameChanging(ref value);
                    if (!object.Equals(base.Entity.ComponentName, value))
                    {
                        base.Entity.ComponentName = value;
                        this.AddConditionalIsDirty();
                        this.OnComponentNameChanged();
                    }
                    this.RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        public string JobType
        {
            get
            {
                return base.Entity == null ? null : base.Entity.JobType;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnJobTypeChanging(ref value);
                    if (!object.Equals(base.Entity.JobType, value))
                    {
                        base.Entity.JobType = value;
                        this.AddConditionalIsDirty();
                        this.OnJobTypeChanged();
                    }
                    this.RaisePropertyChanged(() => JobType);
                }
            }
        }
        /// <summary>
        /// The tools and certificates dialogs receive this description as their JobType, not the
        /// JobType property just above.
        /// </summary>
        public string JobTypeDescription
        {
            get
            {
                return base.Entity == null ? null : base.Entity.JobTypeDescription;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnJobTypeDescriptionChanging(ref value);
                    if (!object.Equals(base.Entity.JobTypeDescription, value))
                    {
                        base.Entity.JobTypeDescription = value;
                        this.AddConditionalIsDirty();
                        this.OnJobTypeDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => JobTypeDescription);
                }
            }
        }
        public string MlaIdRiskFactor
        {
            get
            {
                return base.Entity == null ? null : base.Entity.MlaIdRiskFactor;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnMlaIdRiskFactorChanging(ref value);
                    if (!object.Equals(base.Entity.MlaIdRiskFactor, value))
                    {
                        base.Entity.MlaIdRiskFactor = value;
                        this.AddConditionalIsDirty();
                        this.OnMlaIdRiskFactorChanged();
                    }
                    this.RaisePropertyChanged(() => MlaIdRiskFactor);
                }
            }
        }
        /// <summary>
        /// Only tested for being non-blank at load; the colour itself comes from the
        /// RiskFactorDetails JSON.
        /// </summary>
        public string RiskFactor
        {
            get
            {
                return base.Entity == null ? null : base.Entity.RiskFactor;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnRiskFactorChanging(ref value);
                    if (!object.Equals(base.Entity.RiskFactor, value))
                    {
                        base.Entity.RiskFactor = value;
                        this.AddConditionalIsDirty();
                        this.OnRiskFactorChanged();
                    }
                    this.RaisePropertyChanged(() => RiskFactor);
                }
            }
        }
        public string RiskFactorDescription
        {
            get
            {
                return base.Entity == null ? null : base.Entity.RiskFactorDescription;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnRiskFactorDescriptionChanging(ref value);
                    if (!object.Equals(base.Entity.RiskFactorDescription, value))
                    {
                        base.Entity.RiskFactorDescription = value;
                        this.AddConditionalIsDirty();
                        this.OnRiskFactorDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => RiskFactorDescription);
                }
            }
        }
        /// <summary>
        /// Parsed at load as JSON into WorkPlanningRiskFactorDetails when RiskFactor is also set.
        /// Only its RiskColor is kept, and a later change here is not parsed again.
        /// </summary>
        public string RiskFactorDetails
        {
            get
            {
                return base.Entity == null ? null : base.Entity.RiskFactorDetails;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnRiskFactorDetailsChanging(ref value);
                    if (!object.Equals(base.Entity.RiskFactorDetails, value))
                    {
                        base.Entity.RiskFactorDetails = value;
                        this.AddConditionalIsDirty();
                        this.OnRiskFactorDetailsChanged();
                    }
                    this.RaisePropertyChanged(() => RiskFactorDetails);
                }
            }
        }
        public string WorkOrderResponsibleRankId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.WorkOrderResponsibleRankId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnWorkOrderResponsibleRankIdChanging(ref value);
                    if (!object.Equals(base.Entity.WorkOrderResponsibleRankId, value))
                    {
                        base.Entity.WorkOrderResponsibleRankId = value;
                        this.AddConditionalIsDirty();
                        this.OnWorkOrderResponsibleRankIdChanged();
                    }
                    this.RaisePropertyChanged(() => WorkOrderResponsibleRankId);
                }
            }
        }
        public string WorkOrderResponsibleRankShortCode
        {
            get
            {
                return base.Entity == null ? null : base.Entity.WorkOrderResponsibleRankShortCode;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnWorkOrderResponsibleRankShortCodeChanging(ref value);
                    if (!object.Equals(base.Entity.WorkOrderResponsibleRankShortCode, value))
                    {
                        base.Entity.WorkOrderResponsibleRankShortCode = value;
                        this.AddConditionalIsDirty();
                        this.OnWorkOrderResponsibleRankShortCodeChanged();
                    }
                    this.RaisePropertyChanged(() => WorkOrderResponsibleRankShortCode);
                }
            }
        }
        public string WorkOrderResponsibleRankDescription
        {
            get
            {
                return base.Entity == null ? null : base.Entity.WorkOrderResponsibleRankDescription;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnWorkOrderResponsibleRankDescriptionChanging(ref value);
                    if (!object.Equals(base.Entity.WorkOrderResponsibleRankDescription, value))
                    {
                        base.Entity.WorkOrderResponsibleRankDescription = value;
                        this.AddConditionalIsDirty();
                        this.OnWorkOrderResponsibleRankDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => WorkOrderResponsibleRankDescription);
                }
            }
        }
        /// <summary>
        /// Passed to the JSA callout as its last argument when it is built; later changes do not
        /// reach it.
        /// </summary>
        public bool WorkOrderJsaPermitRequired
        {
            get
            {
                return base.Entity == null ? false : base.Entity.WorkOrderJsaPermitRequired;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnWorkOrderJsaPermitRequiredChanging(ref value);
                    if (!object.Equals(base.Entity.WorkOrderJsaPermitRequired, value))
                    {
                        base.Entity.WorkOrderJsaPermitRequired = value;
                        this.AddConditionalIsDirty();
                        this.OnWorkOrderJsaPermitRequiredChanged();
                    }
                    this.RaisePropertyChanged(() => WorkOrderJsaPermitRequired);
                }
            }
        }
        public bool HasAllocatedSpares
        {
            get
            {
                return base.Entity == null ? false : base.Entity.HasAllocatedSpares;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnHasAllocatedSparesChanging(ref value);
                    if (!object.Equals(base.Entity.HasAllocatedSpares, value))
                    {
                        base.Entity.HasAllocatedSpares = value;
                        this.AddConditionalIsDirty();
                        this.OnHasAllocatedSparesChanged();
                    }
                    this.RaisePropertyChanged(() => HasAllocatedSpares);
                }
            }
        }
        public bool IsROBLessThanAllocatedQty
        {
            get
            {
                return base.Entity == null ? false : base.Entity.IsROBLessThanAllocatedQty;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnIsROBLessThanAllocatedQtyChanging(ref value);
                    if (!object.Equals(base.Entity.IsROBLessThanAllocatedQty, value))
                    {
                        base.Entity.IsROBLessThanAllocatedQty = value;
                        this.AddConditionalIsDirty();
                        this.OnIsROBLessThanAllocatedQtyChanged();
                    }
                    this.RaisePropertyChanged(() => IsROBLessThanAllocatedQty);
                }
            }
        }
        public bool IsRobLessThanReq
        {
            get
            {
                return base.Entity == null ? false : base.Entity.IsRobLessThanReq;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnIsRobLessThanReqChanging(ref value);
                    if (!object.Equals(base.Entity.IsRobLessThanReq, value))
                    {
                        base.Entity.IsRobLessThanReq = value;
                        this.AddConditionalIsDirty();
                        this.OnIsRobLessThanReqChanged();
                    }
                    this.RaisePropertyChanged(() => IsRobLessThanReq);
                }
            }
        }
        /// <summary>
        /// Read once at load by SetHseRiskStatusAndDescription; it is not the source of
        /// HseMaxRiskColor, which comes from HseMaxRiskFactor.
        /// </summary>
        public int? WorkOrderHseMaxRisk
        {
            get
            {
                return base.Entity == null ? null : base.Entity.WorkOrderHseMaxRisk;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnWorkOrderHseMaxRiskChanging(ref value);
                    if (!object.Equals(base.Entity.WorkOrderHseMaxRisk, value))
                    {
                        base.Entity.WorkOrderHseMaxRisk = value;
                        this.AddConditionalIsDirty();
                        this.OnWorkOrderHseMaxRiskChanged();
                    }
                    this.RaisePropertyChanged(() => WorkOrderHseMaxRisk);
                }
            }
        }
        /// <summary>
        /// Only its presence matters: with a blank rating id MaxRiskColor is not set even when
        /// WorkOrderMaxRiskFactor has a value.
        /// </summary>
        public string WorkOrderMaxRiskFactorRatId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.WorkOrderMaxRiskFactorRatId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnWorkOrderMaxRiskFactorRatIdChanging(ref value);
                    if (!object.Equals(base.Entity.WorkOrderMaxRiskFactorRatId, value))
                    {
                        base.Entity.WorkOrderMaxRiskFactorRatId = value;
                        this.AddConditionalIsDirty();
                        this.OnWorkOrderMaxRiskFactorRatIdChanged();
                    }
                    this.RaisePropertyChanged(() => WorkOrderMaxRiskFactorRatId);
                }
            }
        }
        /// <summary>
        /// A null value leaves MaxRiskColor at its default even when the rating id is set.
        /// </summary>
        public int? WorkOrderMaxRiskFactor
        {
            get
            {
                return base.Entity == null ? null : base.Entity.WorkOrderMaxRiskFactor;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnWorkOrderMaxRiskFactorChanging(ref value);
                    if (!object.Equals(base.Entity.WorkOrderMaxRiskFactor, value))
                    {
                        base.Entity.WorkOrderMaxRiskFactor = value;
                        this.AddConditionalIsDirty();
                        this.OnWorkOrderMaxRiskFactorChanged();
                    }
                    this.RaisePropertyChanged(() => WorkOrderMaxRiskFactor);
                }
            }
        }
        public string WorkOrderMaxRiskFactorDesc
        {
            get
            {
                return base.Entity == null ? null : base.Entity.WorkOrderMaxRiskFactorDesc;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnWorkOrderMaxRiskFactorDescChanging(ref value);
                    if (!object.Equals(base.Entity.WorkOrderMaxRiskFactorDesc, value))
                    {
                        base.Entity.WorkOrderMaxRiskFactorDesc = value;
                        this.AddConditionalIsDirty();
                        this.OnWorkOrderMaxRiskFactorDescChanged();
                    }
                    this.RaisePropertyChanged(() => WorkOrderMaxRiskFactorDesc);
                }
            }
        }
        public bool WorkOrderHSEAssessmentRequired
        {
            get
            {
                return base.Entity == null ? false : base.Entity.WorkOrderHSEAssessmentRequired;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnWorkOrderHSEAssessmentRequiredChanging(ref value);
                    if (!object.Equals(base.Entity.WorkOrderHSEAssessmentRequired, value))
                    {
                        base.Entity.WorkOrderHSEAssessmentRequired = value;
                        this.AddConditionalIsDirty();
                        this.OnWorkOrderHSEAssessmentRequiredChanged();
                    }
                    this.RaisePropertyChanged(() => WorkOrderHSEAssessmentRequired);
                }
            }
        }
        public bool ToolsRequired
        {
            get
            {
                return base.Entity == null ? false : base.Entity.ToolsRequired;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnToolsRequiredChanging(ref value);
                    if (!object.Equals(base.Entity.ToolsRequired, value))
                    {
                        base.Entity.ToolsRequired = value;
                        this.AddConditionalIsDirty();
                        this.OnToolsRequiredChanged();
                    }
                    this.RaisePropertyChanged(() => ToolsRequired);
                }
            }
        }
        public bool CertificationAndTrainingRequired
        {
            get
            {
                return base.Entity == null ? false : base.Entity.CertificationAndTrainingRequired;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnCertificationAndTrainingRequiredChanging(ref value);
                    if (!object.Equals(base.Entity.CertificationAndTrainingRequired, value))
                    {
                        base.Entity.CertificationAndTrainingRequired = value;
                        this.AddConditionalIsDirty();
                        this.OnCertificationAndTrainingRequiredChanged();
                    }
                    this.RaisePropertyChanged(() => CertificationAndTrainingRequired);
                }
            }
        }
        public string RescheduleType
        {
            get
            {
                return base.Entity == null ? null : base.Entity.RescheduleType;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnRescheduleTypeChanging(ref value);
                    if (!object.Equals(base.Entity.RescheduleType, value))
                    {
                        base.Entity.RescheduleType = value;
                        this.AddConditionalIsDirty();
                        this.OnRescheduleTypeChanged();
                    }
                    this.RaisePropertyChanged(() => RescheduleType);
                }
            }
        }
        public string RiskFactorReason
        {
            get
            {
                return base.Entity == null ? null : base.Entity.RiskFactorReason;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnRiskFactorReasonChanging(ref value);
                    if (!object.Equals(base.Entity.RiskFactorReason, value))
                    {
                        base.Entity.RiskFactorReason = value;
                        this.AddConditionalIsDirty();
                        this.OnRiskFactorReasonChanged();
                    }
                    this.RaisePropertyChanged(() => RiskFactorReason);
                }
            }
        }
        public int? SafetyPrecautionsCount
        {
            get
            {
                return base.Entity == null ? null : base.Entity.SafetyPrecautionsCount;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnSafetyPrecautionsCountChanging(ref value);
                    if (!object.Equals(base.Entity.SafetyPrecautionsCount, value))
                    {
                        base.Entity.SafetyPrecautionsCount = value;
                        this.AddConditionalIsDirty();
                        this.OnSafetyPrecautionsCountChanged();
                    }
                    this.RaisePropertyChanged(() => SafetyPrecautionsCount);
                }
            }
        }
        public bool? IsJobCritical
        {
            get
            {
                return base.Entity == null ? null : base.Entity.IsJobCritical;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnIsJobCriticalChanging(ref value);
                    if (!object.Equals(base.Entity.IsJobCritical, value))
                    {
                        base.Entity.IsJobCritical = value;
                        this.AddConditionalIsDirty();
                        this.OnIsJobCriticalChanged();
                    }
                    this.RaisePropertyChanged(() => IsJobCritical);
                }
            }
        }
        /// <summary>
        /// As with the work-order rating id, this must be non-blank at load for HseMaxRiskColor to
        /// be set.
        /// </summary>
        public string HseMaxRiskFactorRatId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.HseMaxRiskFactorRatId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnHseMaxRiskFactorRatIdChanging(ref value);
                    if (!object.Equals(base.Entity.HseMaxRiskFactorRatId, value))
                    {
                        base.Entity.HseMaxRiskFactorRatId = value;
                        this.AddConditionalIsDirty();
                        this.OnHseMaxRiskFactorRatIdChanged();
                    }
                    this.RaisePropertyChanged(() => HseMaxRiskFactorRatId);
                }
            }
        }
        /// <summary>
        /// Bucketed at load into HseMaxRiskColor; a null value leaves that colour at its default.
        /// </summary>
        public int? HseMaxRiskFactor
        {
            get
            {
                return base.Entity == null ? null : base.Entity.HseMaxRiskFactor;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnHseMaxRiskFactorChanging(ref value);
                    if (!object.Equals(base.Entity.HseMaxRiskFactor, value))
                    {
                        base.Entity.HseMaxRiskFactor = value;
                        this.AddConditionalIsDirty();
                        this.OnHseMaxRiskFactorChanged();
                    }
                    this.RaisePropertyChanged(() => HseMaxRiskFactor);
                }
            }
        }
        public string HseMaxRiskFactorDesc
        {
            get
            {
                return base.Entity == null ? null : base.Entity.HseMaxRiskFactorDesc;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnHseMaxRiskFactorDescChanging(ref value);
                    if (!object.Equals(base.Entity.HseMaxRiskFactorDesc, value))
                    {
                        base.Entity.HseMaxRiskFactorDesc = value;
                        this.AddConditionalIsDirty();
                        this.OnHseMaxRiskFactorDescChanged();
                    }
                    this.RaisePropertyChanged(() => HseMaxRiskFactorDesc);
                }
            }
        }
        public bool IsPendingToInformDutyOfficer
        {
            get
            {
                return base.Entity == null ? false : base.Entity.IsPendingToInformDutyOfficer;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnIsPendingToInformDutyOfficerChanging(ref value);
                    if (!object.Equals(base.Entity.IsPendingToInformDutyOfficer, value))
                    {
                        base.Entity.IsPendingToInformDutyOfficer = value;
                        this.AddConditionalIsDirty();
                        this.OnIsPendingToInformDutyOfficerChanged();
                    }
                    this.RaisePropertyChanged(() => IsPendingToInformDutyOfficer);
                }
            }
        }
        public string LinkedJsaNumber
        {
            get
            {
                return base.Entity == null ? null : base.Entity.LinkedJsaNumber;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnLinkedJsaNumberChanging(ref value);
                    if (!object.Equals(base.Entity.LinkedJsaNumber, value))
                    {
                        base.Entity.LinkedJsaNumber = value;
                        this.AddConditionalIsDirty();
                        this.OnLinkedJsaNumberChanged();
                    }
                    this.RaisePropertyChanged(() => LinkedJsaNumber);
                }
            }
        }
        #endregion

        #region Local Properties

        private bool _isSelected;
        /// <summary>
        /// Selection lives only in _isSelected and is never written to the entity, so toggling it
        /// leaves the entity's fields unchanged.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Set returns false when the value is unchanged, so the filter text and the
                // callbacks fire only on a real change.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    // For example, ticking a row sets "Checked" before the callbacks run, so a
                    // callback that reads the filter text already sees the new value.
                    IsSelectedFilterText = (IsSelected) ? "Checked" : "Not checked";
                    this.RaiseOnIsSelected();
                }
            }
        }

        /// <summary>
        /// Starts as "Not checked" to match the initial false selection, so the filter text is
        /// correct before any toggle.
        /// </summary>
        private string _isSelectedFilterText = "Not checked";
        public string IsSelectedFilterText
        {
            get { return _isSelectedFilterText; }
            set { Set(() => IsSelectedFilterText, ref _isSelectedFilterText, value); }
        }

        /// <summary>
        /// Stored and passed through like the other entity fields; OnInitialised does not read the
        /// closing user or date.
        /// </summary>
        public string ClosedByUser
        {
            get
            {
                return base.Entity == null ? null : base.Entity.ClosedByUser;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnClosedByUserChanging(ref value);
                    if (!object.Equals(base.Entity.ClosedByUser, value))
                    {
                        base.Entity.ClosedByUser = value;
                        this.AddConditionalIsDirty();
                        this.OnClosedByUserChanged();
                    }
                    this.RaisePropertyChanged(() => ClosedByUser);
                }
            }
        }
        public DateTime? ClosedDate
        {
            get
            {
                return base.Entity == null ? null : base.Entity.ClosedDate;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnClosedDateChanging(ref value);
                    if (!object.Equals(base.Entity.ClosedDate, value))
                    {
                        base.Entity.ClosedDate = value;
                        this.AddConditionalIsDirty();
                        this.OnClosedDateChanged();
                    }
                    this.RaisePropertyChanged(() => ClosedDate);
                }
            }
        }
        public int? LinkedAttachmentCount
        {
            get
            {
                // Returns 0 rather than null when there is no entity, unlike the other nullable
                // counts here.
                return base.Entity == null ? 0 : base.Entity.LinkedAttachmentCount;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnLinkedAttachmentCountChanging(ref value);
                    if (!object.Equals(base.Entity.LinkedAttachmentCount, value))
                    {
                        base.Entity.LinkedAttachmentCount = value;
                        this.AddConditionalIsDirty();
                        this.OnLinkedAttachmentCountChanged();
                    }
                    this.RaisePropertyChanged(() => LinkedAttachmentCount);
                }
            }
        }
        /// <summary>
        /// Stored only; the related-jobs navigation sends this row's PpwId, not the parent id.
        /// </summary>
        public string ParentPpwId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.ParentPpwId;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnParentPpwIdChanging(ref value);
                    if (!object.Equals(base.Entity.ParentPpwId, value))
                    {
                        base.Entity.ParentPpwId = value;
                        this.AddConditionalIsDirty();
                        this.OnParentPpwIdChanged();
                    }
                    this.RaisePropertyChanged(() => ParentPpwId);
                }
            }
        }
        /// <summary>
        /// ShowReopenedJobDetailsCommand loads reopen details without consulting this flag.
        /// </summary>
        public bool IsReopened
        {
            get
            {
                return base.Entity == null ? false : base.Entity.IsReopened;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnIsReopenedChanging(ref value);
                    if (!object.Equals(base.Entity.IsReopened, value))
                    {
                        base.Entity.IsReopened = value;
                        this.AddConditionalIsDirty();
                        this.OnIsReopenedChanged();
                    }
                    this.RaisePropertyChanged(() => IsReopened);
                }
            }
        }
        /// <summary>
        /// The entity's own vessel id. The navigation commands and the off-hire request use
        /// VesselId, a separate local value, and do not read this.
        /// </summary>
        public string VesId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.VesId;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnVesIdChanging(ref value);
                    if (!object.Equals(base.Entity.VesId, value))
                    {
                        base.Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        /// <summary>
        /// ViewWorkOrderDetails uses this as the display text of the vessel item it sends, pairing
        /// it with VesselId as the identifier.
        /// </summary>
        public string VesselName
        {
            get
            {
                return base.Entity == null ? null : base.Entity.VesselName;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnVesselNameChanging(ref value);
                    if (!object.Equals(base.Entity.VesselName, value))
                    {
                        base.Entity.VesselName = value;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        /// <summary>
        /// A nullable flag, so null passes straight through to the entity and bindings.
        /// </summary>
        public bool? IsParentNotInList
        {
            get { return base.Entity == null ? null : base.Entity.IsParentNotInList; }
            set
            {
                if (base.Entity != null)
                {
                    OnIsParentNotInListChanging(ref value);
                    if (!object.Equals(base.Entity.IsParentNotInList, value))
                    {
                        base.Entity.IsParentNotInList = value;
                        AddConditionalIsDirty();
                        OnIsParentNotInListChanged();
                    }
                    RaisePropertyChanged(() => IsParentNotInList);
                }
            }
        }
        /// <summary>
        /// Read once at load into HasRelatedJobs; a later change here does not enable or disable
        /// the related-jobs commands.
        /// </summary>
        public int? RelatedJobsCount
        {
            get
            {
                return base.Entity == null ? null : base.Entity.RelatedJobsCount;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnRelatedJobsCountChanging(ref value);
                    if (!object.Equals(base.Entity.RelatedJobsCount, value))
                    {
                        base.Entity.RelatedJobsCount = value;
                        this.AddConditionalIsDirty();
                        this.OnRelatedJobsCountChanged();
                    }
                    this.RaisePropertyChanged(() => RelatedJobsCount);
                }
            }
        }

        /// <summary>
        /// Stored as given; ShowCOWPreviouslyWorkStoppedDetailsCommand loads details without
        /// checking this flag.
        /// </summary>
        public bool? IsPreviouslyWorkStopped
        {
            get
            {
                return base.Entity == null ? null : base.Entity.IsPreviouslyWorkStopped;
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnIsPreviouslyWorkStoppedChanging(ref value);
                    if (!object.Equals(base.Entity.IsPreviouslyWorkStopped, value))
                    {
                        base.Entity.IsPreviouslyWorkStopped = value;
                        this.AddConditionalIsDirty();
                        this.OnIsPreviouslyWorkStoppedChanged();
                    }
                    this.RaisePropertyChanged(() => IsPreviouslyWorkStopped);
                }
            }
        }
        #endregion

        #region Relay Commands

        /// <summary>
        /// Each command is created on the first get and cached in its field. Cleanup sets several
        /// of these fields back to null, after which a later get builds a fresh command.
        /// </summary>
        private RelayCommand _viewAdhocJobCommand;
        public RelayCommand ViewAdhocJobCommand
        {
            get
            {
                // ViewAdhocJoc opens work orders in the plan dialog and other rows in the ad hoc
                // editor, so this command serves both kinds of row.
                return _viewAdhocJobCommand ?? (_viewAdhocJobCommand = new RelayCommand(ViewAdhocJoc));
            }
        }
        private RelayCommand _navigateViewLinksCommand;
        public RelayCommand NavigateViewLinksCommand
        {
            get
            {
                return _navigateViewLinksCommand ?? (_navigateViewLinksCommand = new RelayCommand(NavigateViewLinks));
            }
        }

        private RelayCommand _viewWorkOrderDetailsCommand;
        public RelayCommand ViewWorkOrderDetailsCommand
        {
            get
            {
                return _viewWorkOrderDetailsCommand ?? (_viewWorkOrderDetailsCommand = new RelayCommand(ViewWorkOrderDetails));
            }
        }
        private RelayCommand _viewSimOpsCommand;
        public RelayCommand ViewSimOpsCommand
        {
            get
            {
                return _viewSimOpsCommand ?? (_viewSimOpsCommand = new RelayCommand(ViewSimOps));
            }
        }

        private RelayCommand _addSafetyPrecautionsCommand;

        public RelayCommand AddSafetyPrecautionsCommand
        {
            get
            {
                // RelayCommand asks CanAddSafetyPrecautions whether the command may run, so a row
                // missing SourceId or PstId has it disabled.
                return _addSafetyPrecautionsCommand ?? (_addSafetyPrecautionsCommand = new RelayCommand(AddSafetyPrecautions, CanAddSafetyPrecautions));
            }
        }

        #endregion

        #region Local Properties

        /// <summary>
        /// Filled from the forename and surname during initialisation. It has a public setter, so a
        /// caller can overwrite the label without touching the entity.
        /// </summary>
        private string _responsibleCrewName;

        public string ResponsibleCrewName
        {
            get { return _responsibleCrewName; }
            set { Set(() => ResponsibleCrewName, ref _responsibleCrewName, value); }
        }

        /// <summary>
        /// The four link KPIs keep the KPI enum default unless the matching Required flag was true
        /// at load, and they are not recomputed when the mapped or approved flags change.
        /// </summary>
        private KPI _jsaLinkStatusKPI;

        public KPI JsaLinkStatusKPI
        {
            get { return _jsaLinkStatusKPI; }
            set { Set(() => JsaLinkStatusKPI, ref _jsaLinkStatusKPI, value); }
        }

        private KPI _mocLinkStatusKPI;

        public KPI MocLinkStatusKPI
        {
            get { return _mocLinkStatusKPI; }
            set { Set(() => MocLinkStatusKPI, ref _mocLinkStatusKPI, value); }
        }

        private KPI _hseLinkStatusKPI;

        public KPI HseLinkStatusKPI
        {
            get { return _hseLinkStatusKPI; }
            set { Set(() => HseLinkStatusKPI, ref _hseLinkStatusKPI, value); }
        }

        private KPI _permitLinkStatusKPI;

        public KPI PermitLinkStatusKPI
        {
            get { return _permitLinkStatusKPI; }
            set { Set(() => PermitLinkStatusKPI, ref _permitLinkStatusKPI, value); }
        }

        private string _performanceAuthority;

        /// <summary>
        /// Getter-only over a field filled during initialisation; bindings learn its value from the
        /// manual raise made there.
        /// </summary>
        public string PerformanceAuthority
        {
            get { return _performanceAuthority; }
        }

        /// <summary>
        /// Set by the three-argument constructor or the VesselId setter, not taken from the
        /// entity's VesId. ViewSimOps, the off-hire, stop-work and reopen requests and the header
        /// view model read the field directly.
        /// </summary>
        private string _vesselId;

        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        /// <summary>
        /// Passed to the job view by ViewAdhocJoc as UserAuthorityDetail, as it stands when the
        /// command runs.
        /// </summary>
        private WorkPlanningCurrentUserDetail _userAuthorityDetail;

        public WorkPlanningCurrentUserDetail UserAuthorityDetail
        {
            get { return _userAuthorityDetail; }
            set { Set(() => UserAuthorityDetail, ref _userAuthorityDetail, value); }
        }

        private string _linkedJsaStatusShortCode;

        /// <summary>
        /// Null unless IsJsaRequired was true at load and LinkedJsaStatusId matched one of the
        /// listed JSA keys.
        /// </summary>
        public string LinkedJsaStatusShortCode
        {
            get { return _linkedJsaStatusShortCode; }
            set { Set(() => LinkedJsaStatusShortCode, ref _linkedJsaStatusShortCode, value); }
        }

        private List<LinkedWorkPlanningEPermitResponseViewModel> _linkedEPermitList;

        /// <summary>
        /// Null rather than empty when the entity has no e-permits, so a binding sees null, not an
        /// empty list.
        /// </summary>
        public List<LinkedWorkPlanningEPermitResponseViewModel> LinkedEPermitList
        {
            get { return _linkedEPermitList; }
            set { Set(() => LinkedEPermitList, ref _linkedEPermitList, value); }
        }

        private string _actions;

        public string Actions
        {
            get { return _actions; }
        }

        /// <summary>
        /// It has a public setter, but setting it later does not re-run the overdue, label or Type
        /// logic that branched on it at load; the navigation methods do read the current value.
        /// </summary>
        private bool _isWorkOrder;
        public bool IsWorkOrder
        {
            get { return _isWorkOrder; }
            set { Set(() => IsWorkOrder, ref _isWorkOrder, value); }
        }

        private bool _isWorkOrderOverdue;
        public bool IsWorkOrderOverdue
        {
            get { return _isWorkOrderOverdue; }
            set { Set(() => IsWorkOrderOverdue, ref _isWorkOrderOverdue, value); }
        }

        private bool _isWorkOrderPriorMonthOverdue;
        public bool IsWorkOrderPriorMonthOverdue
        {
            get { return _isWorkOrderPriorMonthOverdue; }
            set { Set(() => IsWorkOrderPriorMonthOverdue, ref _isWorkOrderPriorMonthOverdue, value); }
        }

        /// <summary>
        /// Filled by GetWorkOrderDetails with the vessel id set through the initialiser. Cleanup
        /// calls the header's own Cleanup and drops the field without raising a notification.
        /// </summary>
        private WorkOrderHeaderDetailViewModel _workOrderHeaderDetails;
        public WorkOrderHeaderDetailViewModel WorkOrderHeaderDetails
        {
            get { return _workOrderHeaderDetails; }
            set { Set(() => WorkOrderHeaderDetails, ref _workOrderHeaderDetails, value); }
        }

        private JobStatus _jobStatus;
        public JobStatus JobStatus
        {
            get { return _jobStatus; }
        }

        /// <summary>
        /// True when SetSignOffIndication finds a sign-off on or before the plan date, or no more
        /// than ten days after it; otherwise it stays false and CrewSignOffDetailsKPI keeps its
        /// default.
        /// </summary>
        private bool _showCrewSignOffDetails;
        public bool ShowCrewSignOffDetails
        {
            get { return _showCrewSignOffDetails; }
            set { Set(() => ShowCrewSignOffDetails, ref _showCrewSignOffDetails, value); }
        }

        private KPI _crewSignOffDetailsKPI;
        public KPI CrewSignOffDetailsKPI
        {
            get { return _crewSignOffDetailsKPI; }
            set { Set(() => CrewSignOffDetailsKPI, ref _crewSignOffDetailsKPI, value); }
        }

        /// <summary>
        /// Set at load from the indication type; with a blank type it is false.
        /// </summary>
        private bool _isCBMTriggeredJob;
        public bool IsCBMTriggeredJob
        {
            get { return _isCBMTriggeredJob; }
            set { Set(() => IsCBMTriggeredJob, ref _isCBMTriggeredJob, value); }
        }

        /// <summary>
        /// Built once by InitialiseMappedJsa from the three-argument constructor; null for rows
        /// built any other way.
        /// </summary>
        private MappedJsaCalloutViewModel _mappedJsa;
        public MappedJsaCalloutViewModel MappedJsa
        {
            get { return _mappedJsa; }
            set { Set(() => MappedJsa, ref _mappedJsa, value); }
        }

        /// <summary>
        /// Set at load when the indication type matches the Rounds key; later indication-type
        /// changes do not update it.
        /// </summary>
        private bool _hasRoundsJobIcon;
        public bool HasRoundsJobIcon
        {
            get { return _hasRoundsJobIcon; }
            set { Set(() => HasRoundsJobIcon, ref _hasRoundsJobIcon, value); }
        }

        private bool _isCocRequired;
        public bool IsCocRequired
        {
            get { return _isCocRequired; }
        }

        private KPI _cocStatusKPI;
        public KPI CocStatusKPI
        {
            get { return _cocStatusKPI; }
            set { Set(() => CocStatusKPI, ref _cocStatusKPI, value); }
        }

        private string _cocStatusTooltip;
        public string CocStatusTooltip
        {
            get { return _cocStatusTooltip; }
        }

        /// <summary>
        /// Paired with HseStatusDescription; both keep their previous values when
        /// WorkOrderHseMaxRisk is outside 1 to 5.
        /// </summary>
        private KPI _hseRiskFactorStatus;
        public KPI HseRiskFactorStatus
        {
            get { return _hseRiskFactorStatus; }
            set { Set(() => HseRiskFactorStatus, ref _hseRiskFactorStatus, value); }
        }

        private string _hseStatusDescription;
        public string HseStatusDescription
        {
            get { return _hseStatusDescription; }
            set { Set(() => HseStatusDescription, ref _hseStatusDescription, value); }
        }

        /// <summary>
        /// Keeps the KPI default unless both WorkOrderMaxRiskFactorRatId and WorkOrderMaxRiskFactor
        /// were present at load.
        /// </summary>
        private KPI _maxRiskColor;
        public KPI MaxRiskColor
        {
            get { return _maxRiskColor; }
            set { Set(() => MaxRiskColor, ref _maxRiskColor, value); }
        }

        private KPI _hseMaxRiskColor;
        public KPI HseMaxRiskColor
        {
            get { return _hseMaxRiskColor; }
            set { Set(() => HseMaxRiskColor, ref _hseMaxRiskColor, value); }
        }

        private bool _isFlagRequired;
        public bool IsFlagRequired
        {
            get { return _isFlagRequired; }
        }

        private KPI _flagStatusKPI;
        public KPI FlagStatusKPI
        {
            get { return _flagStatusKPI; }
            set { Set(() => FlagStatusKPI, ref _flagStatusKPI, value); }
        }

        private string _flagStatusTooltip;
        public string FlagStatusTooltip
        {
            get { return _flagStatusTooltip; }
        }

        /// <summary>
        /// GetLinkedOffHireDetailsAsync replaces it only with a non-empty response, and each row in
        /// it carries CloseOffHireVCalout as its close action.
        /// </summary>
        private List<BreakInHeaderResponseViewModel> _linkedBreakInList;
        public List<BreakInHeaderResponseViewModel> LinkedBreakInList
        {
            get { return _linkedBreakInList; }
            set { Set(() => LinkedBreakInList, ref _linkedBreakInList, value); }
        }

        /// <summary>
        /// Forced to false during initialisation and whenever a loaded break-in row calls its close
        /// action.
        /// </summary>
        private bool _offhireVCalloutIsOpen;
        public bool OffhireVCalloutIsOpen
        {
            get { return _offhireVCalloutIsOpen; }
            set { Set(() => OffhireVCalloutIsOpen, ref _offhireVCalloutIsOpen, value); }
        }

        /// <summary>
        /// True when StatusId was blank at load; it is not recomputed when the status changes
        /// later.
        /// </summary>
        private bool _isSelectionVisible;
        public bool IsSelectionVisible
        {
            get { return _isSelectionVisible; }
            set { Set(() => IsSelectionVisible, ref _isSelectionVisible, value); }
        }

        private string _riskColor;
        public string RiskColor
        {
            get { return _riskColor; }
            set { Set(() => RiskColor, ref _riskColor, value); }
        }

        private string _status;
        public string Status
        {
            get { return _status; }
            set { Set(() => Status, ref _status, value); }
        }

        /// <summary>
        /// Null when the entity has no approval details; otherwise a header line followed by zero,
        /// one or two bullets, separated by "\n".
        /// </summary>
        private string _awaitingApprovalNote;
        public string AwaitingApprovalNote
        {
            get { return _awaitingApprovalNote; }
            set { Set(() => AwaitingApprovalNote, ref _awaitingApprovalNote, value); }
        }

        private string _type;
        public string Type
        {
            get { return _type; }
            set { Set(() => Type, ref _type, value); }
        }

        /// <summary>
        /// Children are of this same view model type, so each related job carries its own commands,
        /// selection state and Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<WorkPlannedDetailResponseViewModel> _relatedJobs;
        public SpecialisedObservableCollection<WorkPlannedDetailResponseViewModel> RelatedJobs
        {
            get { return _relatedJobs; }
            set { Set(() => RelatedJobs, ref _relatedJobs, value); }
        }

        private bool _hasRelatedJobs;
        public bool HasRelatedJobs
        {
            get { return _hasRelatedJobs; }
        }

        /// <summary>
        /// Toggled by ExpandCollapseRelatedJobs through plain Set; changing it does not itself load
        /// RelatedJobs.
        /// </summary>
        private bool _isExpanded;
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { Set(() => IsExpanded, ref _isExpanded, value); }
        }

        private bool _isItemAddedInList;
        public bool IsItemAddedInList
        {
            get { return _isItemAddedInList; }
            set { Set(() => IsItemAddedInList, ref _isItemAddedInList, value); }
        }

        private bool _isParentNode;
        public bool IsParentNode
        {
            get { return _isParentNode; }
            set { Set(() => IsParentNode, ref _isParentNode, value); }
        }

        /// <summary>
        /// Set to null at the start of each stop-work load and filled from the response when
        /// SourceId is present.
        /// </summary>
        private COWJobStopWorkDetailRes _previousStopWorkDetails;
        public COWJobStopWorkDetailRes PreviousStopWorkDetails
        {
            get { return _previousStopWorkDetails; }
            set { Set(() => PreviousStopWorkDetails, ref _previousStopWorkDetails, value); }
        }

        /// <summary>
        /// Kept across loads and replaced when a reopen response arrives; Cleanup drops it.
        /// </summary>
        private COWJobReopenDetailResponse _reopenedJobDetails;

        public COWJobReopenDetailResponse ReopenedJobDetails
        {
            get { return _reopenedJobDetails; }
            set { Set(() => ReopenedJobDetails, ref _reopenedJobDetails, value); }
        }

        /// <summary>
        /// The three range flags are getter-only and written through their fields in OnInitialised,
        /// which raises each change by hand.
        /// </summary>
        private bool _isRunningHrsRangeWorkOrder;
        public bool IsRunningHrsRangeWorkOrder
        {
            get
            {
                return _isRunningHrsRangeWorkOrder;
            }
        }

        private bool _isCalendarRangeWorkOrder;
        public bool IsCalendarRangeWorkOrder
        {
            get
            {
                return _isCalendarRangeWorkOrder;
            }
        }

        private bool _isInRangeWorkOrder;
        public bool IsInRangeWorkOrder
        {
            get
            {
                return _isInRangeWorkOrder;
            }
        }

        /// <summary>
        /// RequiredToolsAndJigs and RequiredCertificatesAndTraining build identical parameters and
        /// differ only in the dialog they open.
        /// </summary>
        private RelayCommand _requiredToolsAndJigsCommand;
        public RelayCommand RequiredToolsAndJigsCommand
        {
            get
            {
                return _requiredToolsAndJigsCommand ?? (_requiredToolsAndJigsCommand = new RelayCommand(RequiredToolsAndJigs));
            }
        }

        private RelayCommand _requiredCertificatesAndTrainingCommand;
        public RelayCommand RequiredCertificatesAndTrainingCommand
        {
            get
            {
                return _requiredCertificatesAndTrainingCommand ?? (_requiredCertificatesAndTrainingCommand = new RelayCommand(RequiredCertificatesAndTraining));
            }
        }

        /// <summary>
        /// GetLinkedOffHireDetails returns at once and loads in the background, so the callout can
        /// open before the rows arrive.
        /// </summary>
        private RelayCommand _getLinkedOffHireDetailsCommand;
        public RelayCommand GetLinkedOffHireDetailsCommand
        {
            get
            {
                return _getLinkedOffHireDetailsCommand ?? (_getLinkedOffHireDetailsCommand = new RelayCommand(GetLinkedOffHireDetails));
            }
        }

        /// <summary>
        /// Unlike the other navigations, this one passes no navigation context and sends a start
        /// parameter for the work planning view.
        /// </summary>
        private RelayCommand _navigateToWorkPlanningCommand;
        public RelayCommand NavigateToWorkPlanningCommand
        {
            get
            {
                return _navigateToWorkPlanningCommand ?? (_navigateToWorkPlanningCommand = new RelayCommand(NavigateToWorkPlanning));
            }
        }

        /// <summary>
        /// Both related-jobs commands use the same HasRelatedJobs value, which was fixed at load.
        /// </summary>
        private RelayCommand _expandCollapseRelatedJobsCommand;
        public RelayCommand ExpandCollapseRelatedJobsCommand
        {
            get
            {
                return _expandCollapseRelatedJobsCommand ?? (_expandCollapseRelatedJobsCommand = new RelayCommand(ExpandCollapseRelatedJobs, CanExpandCollapseRelatedJobs));
            }
        }

        private RelayCommand _viewRelatedJobsCommand;
        public RelayCommand ViewRelatedJobsCommand
        {
            get
            {
                return _viewRelatedJobsCommand ?? (_viewRelatedJobsCommand = new RelayCommand(ViewRelatedJobs, CanViewRelatedJobs));
            }
        }

        private bool CanViewRelatedJobs()
        {
            return HasRelatedJobs;
        }

        private bool CanExpandCollapseRelatedJobs()
        {
            return HasRelatedJobs;
        }

        /// <summary>
        /// A plain toggle, so two calls return IsExpanded to where it started.
        /// </summary>
        private void ExpandCollapseRelatedJobs()
        {
            IsExpanded = !IsExpanded;
        }

        /// <summary>
        /// Precautions are added against a work order that has a scheduled task.
        /// </summary>
        private bool CanAddSafetyPrecautions()
        {
            // For example, a work order with SourceId set but a blank PstId cannot add
            // precautions, while an ad hoc row with both values set can, and then opens the job
            // view.
            return !string.IsNullOrWhiteSpace(SourceId) && !string.IsNullOrWhiteSpace(PstId);
        }

        /// <summary>
        /// Opens the related-jobs dialog read-only for this job.
        /// </summary>
        private void ViewRelatedJobs()
        {
            // The ids are read at click time from the entity, while the vessel comes from the
            // local VesselId rather than the entity's VesId.
            var navigationParameter = new PMSNavigationParameter()
            {
                SourceId = this.SourceId,
                WorkPlanningId = this.PpwId,
                VesselId = this.VesselId,
                ScheduleTaskId = this.PstId,
                WorkOrderHistoryId = this.SourceHistoryID,
                IsInViewMode = true
            };

            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateToSelectRelatedJobsDialog(this.NavigationContext, navigationParameter);
        }

        private RelayCommand _showCOWPreviouslyWorkStoppedDetailsCommand;
        public RelayCommand ShowCOWPreviouslyWorkStoppedDetailsCommand
        {
            get
            {
                return _showCOWPreviouslyWorkStoppedDetailsCommand ?? (_showCOWPreviouslyWorkStoppedDetailsCommand = new RelayCommand(ShowCOWPreviouslyWorkStoppedDetails));
            }
        }

        private RelayCommand _showReopenedJobDetailsCommand;

        public RelayCommand ShowReopenedJobDetailsCommand
        {
            get
            {
                return _showReopenedJobDetailsCommand ?? (_showReopenedJobDetailsCommand = new RelayCommand(ShowReopenedJobDetails));
            }
        }

        #endregion

        #region Action Methods

        /// <summary>
        /// Opens the job read-only. Work orders go to the plan dialog and ad hoc jobs to the ad hoc
        /// editor. AddSafetyPrecautions reuses this for ad hoc jobs.
        /// </summary>
        private void ViewAdhocJoc()
        {
            // ParentId is this row's ID, the same value used to build the messenger token, and
            // UserAuthorityDetail is read from its field at click time.
            var navigationParameter = new PMSNavigationParameter
            {
                VesselId = this.VesselId,
                ParentId = this.ID,
                UserAuthorityDetail = this._userAuthorityDetail,
                WorkPlanningId = this.PpwId,
                StatusId = this.StatusId,
                IsInViewMode = true,
                SourceId = this.SourceId,
                SourceTypeId = this.SourceTypeId,
                ScheduleTaskId = this.PstId,
                JobId = this.PjbId,
                JobName = this.TaskName,
                HasSimOps = this.HasSimOps,
                ComponentId = this.PtrId
            };

            // IsWorkOrder is the flag fixed at load, so the target dialog does not follow a later
            // change to SourceTypeId.
            if (this.IsWorkOrder)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(NavigationContext, navigationParameter);
            }
            else
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(NavigationContext, navigationParameter);
            }
        }

        /// <summary>
        /// Opens the work order the planned job comes from (its source), with the vessel it belongs to.
        /// </summary>
        private void ViewWorkOrderDetails()
        {
            // The vessel item pairs VesselId with VesselName; for a row built without a vessel id
            // its identifier is null. ShowBlueRibbonActions is set here and in no other navigation
            // in this class.
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(new PMSNavigationParameter()
            {
                WorkOrderId = this.SourceId,
                ScheduleTaskId = this.PstId,
                ComponentId = this.PtrId,
                ParentId = this.ID,
                ShowBlueRibbonActions = true,
                SelectedVessel = new UserMenuItem()
                {
                    Identifier = this.VesselId,
                    DisplayText = this.VesselName,
                    UserMenuItemType = UserMenuItemType.Vessel
                }
            });
        }

        private void NavigateViewLinks()
        {
            // IsWorkOrder travels with the parameter, so the links view receives the same
            // classification this row computed at load.
            var navigationParameter = new PMSNavigationParameter
            {
                VesselId = this.VesselId,
                WorkPlanningId = this.PpwId,
                IsWorkOrder = this.IsWorkOrder,
                SourceId = this.SourceId
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToWorkPlanningLinksNavigationView(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Loads the header only for work orders that have a SourceId. A PstId selects the planned
        /// work order service; without one the unplanned work header service is used. A cancelled
        /// call leaves WorkOrderHeaderDetails unchanged.
        /// </summary>
        private async Task GetWorkOrderDetails()
        {
            // Exceptions other than OperationCanceledException are not caught and leave the method
            // before data is checked.
            WorkOrderHeaderDetail data = null;

            try
            {
                if (this.IsWorkOrder && !string.IsNullOrWhiteSpace(this.SourceId))
                {
                    // For example, a row with both SourceId and PstId calls the core API's
                    // work-order header; the same row with a blank PstId calls the unplanned-work
                    // header instead.
                    if (!string.IsNullOrWhiteSpace(this.PstId))
                    {
                        data = await this.VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(this.SourceId, GetCurrentCancellationToken());
                    }
                    else
                    {
                        data = await this.VMService.DataService.VesselPMSService.GetUnplannedWorkHeaderDetail(this.SourceId, GetCurrentCancellationToken());
                    }
                }
            }
            catch (OperationCanceledException) { }

            if (data != null)
            {
                // The vessel id is applied through the object initialiser, so the header view
                // model's constructor runs before it is set.
                this.WorkOrderHeaderDetails = new WorkOrderHeaderDetailViewModel(data, NavigationContext, false)
                {
                    VesselId = _vesselId
                };
            }
        }

        /// <summary>
        /// Matches the status text against each enum description. Blank or unmatched text leaves
        /// _jobStatus at its previous value, which starts as the enum default. No change
        /// notification is raised.
        /// </summary>
        private void SetJobStatus()
        {
            // For example, a status text equal to the description of JobStatus.Deferred sets
            // Deferred. The comparison is exact and case-sensitive, so different spacing or case
            // matches nothing.
            if (!string.IsNullOrWhiteSpace(this.WorkOrderStatus))
            {
                if (this.WorkOrderStatus == EnumsHelper.GetDescription(JobStatus.Open))
                {
                    _jobStatus = JobStatus.Open;
                }
                else if (this.WorkOrderStatus == EnumsHelper.GetDescription(JobStatus.Completed))
                {
                    _jobStatus = JobStatus.Completed;
                }
                else if (this.WorkOrderStatus == EnumsHelper.GetDescription(JobStatus.Overdue))
                {
                    _jobStatus = JobStatus.Overdue;
                }
                else if (this.WorkOrderStatus == EnumsHelper.GetDescription(JobStatus.Pending))
                {
                    _jobStatus = JobStatus.Pending;
                }
                else if (this.WorkOrderStatus == EnumsHelper.GetDescription(JobStatus.Deleted))
                {
                    _jobStatus = JobStatus.Deleted;
                }
                else if (this.WorkOrderStatus == EnumsHelper.GetDescription(JobStatus.Cancelled))
                {
                    _jobStatus = JobStatus.Cancelled;
                }
                else if (this.WorkOrderStatus == EnumsHelper.GetDescription(JobStatus.Deferred))
                {
                    _jobStatus = JobStatus.Deferred;
                }
                else if (this.WorkOrderStatus == EnumsHelper.GetDescription(JobStatus.Rejected))
                {
                    _jobStatus = JobStatus.Rejected;
                }
                else if (this.WorkOrderStatus == EnumsHelper.GetDescription(JobStatus.Postponed))
                {
                    _jobStatus = JobStatus.Postponed;
                }
            }
        }

        private void ViewSimOps()
        {
            // Reads the vessel field directly rather than the property; both give the same value.
            var navigationParameter = new PMSNavigationParameter
            {
                VesselId = this._vesselId,
                WorkPlanningId = this.PpwId
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToSimultaneousOperationsDialog(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Applies only when both dates exist and the job is not Completed, StopWork or Rejected. A
        /// sign-off on or before the plan date is Red. For example, plan on the 10th and sign-off
        /// on the 8th gives Red.
        /// </summary>
        private void SetSignOffIndication()
        {
            if (CrewSignOffDate.HasValue && PlanDate.HasValue && StatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed)
                && StatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.StopWork) && StatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Rejected))
            {
                // The comparison drops the time of day, so a sign-off at any hour of the plan date
                // itself counts as on or before it and shows Red.
                if (CrewSignOffDate.Value.Date <= PlanDate.Value.Date)
                {
                    ShowCrewSignOffDetails = true;
                    CrewSignOffDetailsKPI = KPI.Red;
                }
                else
                {
                    // The difference is taken in whole calendar days. Plan on the 10th with
                    // sign-off on the 18th gives 8, so Orange. Sign-off on the 25th gives 15, so
                    // nothing is shown.
                    int dateDifference = (CrewSignOffDate.Value.Date - PlanDate.Value.Date).Days;

                    // Ten days is the inclusive limit: plan on the 1st and sign-off on the 11th is
                    // 10 days and Orange, while the 12th is 11 days and shows nothing.
                    if (dateDifference <= 10)
                    {
                        ShowCrewSignOffDetails = true;
                        CrewSignOffDetailsKPI = KPI.Orange;
                    }
                }
            }
        }

        /// <summary>
        /// VesselId must already be set, since the callout copies it once; the three-argument
        /// constructor assigns it before calling this.
        /// </summary>
        private void InitialiseMappedJsa()
        {
            // Built once. Later calls keep the existing callout and do not refresh its inputs.
            if (this._mappedJsa == null)
            {
                // A null WorkOrderJsaRequired is passed as false.
                this.MappedJsa = new MappedJsaCalloutViewModel(NavigationContext, SourceId, null, WorkOrderMappedJsaId, WorkOrderJsaRequired.GetValueOrDefault(), WorkOrderJsaPermitRequired);
                // The callout is constructed without the vessel id and receives it afterwards; it
                // keeps this value even if VesselId changes later.
                this.MappedJsa.VesselId = this.VesselId;
            }
        }

        private void CheckHasRoundsJobIcon()
        {
            // True only for the Rounds key; a blank indication type gives false without reaching
            // the comparison.
            this.HasRoundsJobIcon = !string.IsNullOrWhiteSpace(this.WorkOrderIndicationTypeId) && this.WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Rounds) ? true : false;
        }

        /// <summary>
        /// Runs once during OnInitialised, before RemoveIsDirty, so the colour and text it sets are
        /// not counted as edits.
        /// </summary>
        private void SetHseRiskStatusAndDescription()
        {
            // Risk levels 1 to 5 map to colour and text; 3 and 4 share Yellow. A null or
            // out-of-range value leaves the previous status and description.
            if (WorkOrderHseMaxRisk == 1)
            {
                this.HseRiskFactorStatus = KPI.Grey;
                this.HseStatusDescription = "1. Low Risk : Acceptable";
            }
            else if (WorkOrderHseMaxRisk == 2)
            {
                this.HseRiskFactorStatus = KPI.Green;
                this.HseStatusDescription = "2. Low to Medium : Acceptable - Action should be considered";
            }
            else if (WorkOrderHseMaxRisk == 3)
            {
                this.HseRiskFactorStatus = KPI.Yellow;
                this.HseStatusDescription = "3. Medium Risk : Action required";
            }
            else if (WorkOrderHseMaxRisk == 4)
            {
                this.HseRiskFactorStatus = KPI.Yellow;
                this.HseStatusDescription = "4. Medium to High : Action required";
            }
            else if (WorkOrderHseMaxRisk == 5)
            {
                this.HseRiskFactorStatus = KPI.Orange;
                this.HseStatusDescription = "5. High Risk : Unacceptable";
            }
        }

        /// <summary>
        /// Buckets of two: 1-2 Green, 3-4 Orange, 5-6 Red. Zero, negative or values above 6 fall to
        /// Green.
        /// </summary>
        private KPI GetRiskColor(int riskCount)
        {
            switch (riskCount)
            {
                case 1:
                case 2:
                    return KPI.Green;
                case 3:
                case 4:
                    return KPI.Orange;
                case 5:
                case 6:
                    return KPI.Red;
                default:
                    return KPI.Green;
            }
        }

        /// <summary>
        /// Uses the same buckets as GetRiskColor, applied to the HSE factor.
        /// </summary>
        private KPI GetHseMaxRiskColor(int riskCount)
        {
            // The HSE buckets match GetRiskColor case for case; changing one mapping but not the
            // other would make the two max-risk colours disagree for the same number.
            switch (riskCount)
            {
                case 1:
                case 2:
                    return KPI.Green;
                case 3:
                case 4:
                    return KPI.Orange;
                case 5:
                case 6:
                    return KPI.Red;
                default:
                    return KPI.Green;
            }
        }

        private void RequiredToolsAndJigs()
        {
            // JobType here is filled from JobTypeDescription and SystemAreaId from PgrId; every
            // value is read when the command runs.
            var navigationParameter = new PMSNavigationParameter()
            {
                JobId = PjbId,
                JobType = JobTypeDescription,
                SystemAreaId = PgrId,
                VesselId = VesselId,
                ScheduleTaskId = PstId,
                JobName = TaskName
            };

            // Opens the mapped tools-and-jigs dialog in this row's navigation context.
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateToMappedToolsAndJigsDialog(NavigationContext, navigationParameter);
        }

        private void RequiredCertificatesAndTraining()
        {
            var navigationParameter = new PMSNavigationParameter()
            {
                JobId = PjbId,
                JobType = JobTypeDescription,
                SystemAreaId = PgrId,
                VesselId = VesselId,
                ScheduleTaskId = PstId,
                JobName = TaskName
            };

            // Same parameters as the tools dialog; only the target dialog differs.
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateToMappedCertificatesDialog(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Loads only while the list is null or empty, so reopening the callout reuses rows already
        /// loaded. The task is not awaited, so the command returns before the data arrives.
        /// </summary>
        private void GetLinkedOffHireDetails()
        {
            // An empty list counts as not loaded, so a job whose lookup returned nothing is
            // queried again on each open.
            if (this.LinkedBreakInList == null || !this.LinkedBreakInList.Any())
            {
                var task = GetLinkedOffHireDetailsAsync();
            }
        }

        private void CloseOffHireVCalout()
        {
            // Also handed to each break-in row as its close action, so a row can close this
            // callout from wherever that action runs.
            Execute.OnUIThread(() => this.OffhireVCalloutIsOpen = false);
        }

        private async Task GetLinkedOffHireDetailsAsync()
        {
            // With no SourceId there is nothing to look up, so nothing is done and the busy state
            // is never raised.
            if (!string.IsNullOrWhiteSpace(this.SourceId))
            {
                // Raised before the list is cleared and the request built, and matched by
                // RemoveIsBusy in the finally below.
                AddIsBusy();

                // The field is cleared directly, without notification. The UI keeps the old list
                // until a non-empty response replaces it; an empty or cancelled response leaves
                // the property unannounced.
                if (_linkedBreakInList != null)
                {
                    _linkedBreakInList.Clear();
                    _linkedBreakInList = null;
                }

                // The request is built from SourceId and the local vessel id as they stand at this
                // moment.
                var request = this.GetVesModuleAssociationRequest();
                List<BreakInHeaderResponse> response = null;

                // Releases the current token before taking a new one, so each load runs on a fresh
                // token.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                try
                {
                    // Only OperationCanceledException is swallowed; any other failure passes
                    // through the finally, lowers busy, and leaves the method without touching the
                    // list.
                    response = await this.VMService.DataService.SSMarineAPI.GetLinkedBreakInPassageDetails(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // In finally, so every AddIsBusy is matched even when the call is cancelled.
                    RemoveIsBusy();
                }

                // An empty response leaves the field null from the clearing above, so the next
                // GetLinkedOffHireDetails call sends the request again.
                if (response != null && response.Any())
                {
                    // Each row gets the close callback, so picking an off-hire entry can shut the
                    // callout.
                    this.LinkedBreakInList = new List<BreakInHeaderResponseViewModel>(response.Select(x => new BreakInHeaderResponseViewModel(x, NavigationContext)
                    {
                        CloseOffHireVCaloutAction = this.CloseOffHireVCalout
                    }));
                }
            }
        }

        /// <summary>
        /// Asks for voyage-reporting records associated with this job's SourceId under the ad hoc
        /// source association type. IsSource is false, so this job is the associated side, not the
        /// source.
        /// </summary>
        private VesModuleAssociationDetail GetVesModuleAssociationRequest()
        {
            // VesId comes from the local _vesselId, not from the entity's VesId property, so a row
            // built without a vessel id sends a null vessel.
            return new VesModuleAssociationDetail
            {
                VesId = this._vesselId,
                RelatedId = null,
                SourceId = this.SourceId,
                RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VoyageReporting),
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.PlannedMaintenance),
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkPlanningAdhocJobSourceId),
                IsSource = false
            };
        }

        private void NavigateToWorkPlanning()
        {
            // The vessel id travels as the menu item's identifier, not as a separate field of the
            // parameter.
            var parameter = new PlannedMaintenanceStartParameter
            {
                MenuItem = new UserMenuItem
                {
                    UserMenuItemType = UserMenuItemType.WorkPlanning,
                    Identifier = this.VesselId
                }
            };

            // With a PpwId the target is found by job number. Otherwise it is found by work order
            // id over a one-day window.
            if (!string.IsNullOrWhiteSpace(this.PpwId))
            {
                // For example, a row with PpwId set sends only its JobNumber; WorkOrderId and the
                // dates stay unset.
                parameter.WorkPlanningJobNumber = this.JobNumber;
            }
            else
            {
                parameter.WorkOrderId = this.SourceId;
                // Start and end are the same day: the due date when set, else today at midnight.
                parameter.StartDate = this.DueDate.HasValue ? this.DueDate.Value : new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                // The due date keeps any time of day it carries, while the fallback is today at
                // midnight; in either case start and end are the same instant.
                parameter.EndDate = this.DueDate.HasValue ? this.DueDate.Value : new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            }

            // Every value is read at click time, so a job number or due date edited after load is
            // what gets sent.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToWorkPlanningView(parameter);
        }

        /// <summary>
        /// Null checks let either callback be absent. OnSelected always runs before
        /// OnSelectedItemSortlist.
        /// </summary>
        private void RaiseOnIsSelected()
        {
            if (OnSelected != null)
            {
                // OnSelected runs after IsSelectedFilterText has been updated, since IsSelected
                // sets the text first.
                this.OnSelected();
            }

            if (OnSelectedItemSortlist != null)
            {
                this.OnSelectedItemSortlist();
            }
        }

        /// <summary>
        /// Work orders open the HSE link dialog on its safety-precautions tab. Ad hoc jobs open the
        /// job view instead, and the parameter built above is not used for them.
        /// </summary>
        private void AddSafetyPrecautions()
        {
            // The parameter names the work order as both WorkOrderId and SourceId and fixes the
            // source types to work order and HSE link, whatever SourceTypeId the row holds.
            var navigationParameter = new PMSNavigationParameter()
            {
                ScheduleTaskId = this.PstId,
                VesselId = this.VesselId,
                ComponentId = this.PtrId,
                SystemAreaId = this.PgrId,
                WorkOrderId = this.SourceId,
                SourceId = this.SourceId,
                SourceTypeId = EnumsHelper.GetKeyValue(RiskAssessmentSource.WorkOrder),
                SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue(SafetyPrecautionSource.LinkHSE),
                IsSafetyPrecautionsTabSelected = true,
                ParentId = this.ID,
                IsInViewMode = true
            };

            if (this.IsWorkOrder)
            {
                this.VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(this.NavigationContext, navigationParameter);
            }
            else
            {
                // Reuses the view action, so an ad hoc row opens its job read-only with the
                // general parameters built there.
                this.ViewAdhocJoc();
            }
        }

        /// <summary>
        /// Only a true payload triggers the refresh. A false message is ignored.
        /// </summary>
        private void UpdateSafetyPrecautionCount(bool saved)
        {
            // The handler does not change SafetyPrecautionsCount itself; the refresh is left to
            // whoever assigned OnItemUpdate, and with none assigned the message has no effect.
            if (saved && OnItemUpdate != null)
            {
                this.OnItemUpdate();
            }
        }

        /// <summary>
        /// Loads the earlier stop-work details of the job for the callout; the command does not wait.
        /// </summary>
        private void ShowCOWPreviouslyWorkStoppedDetails()
        {
            // The discard starts the load without awaiting it; an exception other than
            // cancellation then ends up only on the discarded task.
            _ = GetCOWJobPreviousStopWorkDetails();
        }

        /// <summary>
        /// Loads the reopen details of the job for the callout; the command does not wait.
        /// </summary>
        private void ShowReopenedJobDetails()
        {
            // Same pattern as the stop-work command: the load is started and not awaited, with the
            // busy state raised inside it.
            _ = GetCOWJobReopenDetailsAsync();
        }

        /// <summary>
        /// Clears the previous details before loading, so stale data is not shown while the request
        /// runs. With no SourceId the call is skipped and the details stay null.
        /// </summary>
        private async Task GetCOWJobPreviousStopWorkDetails()
        {
            // Setting through the property raises a change notification at once, so the callout
            // blanks out before the request starts.
            this.PreviousStopWorkDetails = null;
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            var request = new COWJobStopWorkDetailReq()
            {
                PpwId = this.PpwId,
                VesselId = this._vesselId,
                SourceId = this.SourceId,
                SourceTypeId = this.SourceTypeId
            };

            // Busy is raised before the SourceId check, so a skipped request still shows busy
            // briefly; the finally always lowers it again.
            AddIsBusy();
            try
            {
                if (request != null && !string.IsNullOrWhiteSpace(request.SourceId))
                {
                    // The response replaces the details exactly as returned, including a null
                    // response.
                    this.PreviousStopWorkDetails = await this.VMService.DataService.VesselPMSService.GetCOWJobPreviousStopWorkDetails(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Skipped when PpwId is blank. Unlike the stop-work load, the previous details are kept
        /// until a new response arrives.
        /// </summary>
        private async Task GetCOWJobReopenDetailsAsync()
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            var request = new COWJobReopenDetailRequest()
            {
                PpwId = this.PpwId,
                VesselId = this._vesselId
            };

            // As in the stop-work load, busy is raised even when a blank PpwId skips the request.
            AddIsBusy();
            try
            {
                if (request != null && !string.IsNullOrWhiteSpace(request.PpwId))
                {
                    // A cancelled call leaves the previous reopen details in place, because the
                    // assignment never runs.
                    this.ReopenedJobDetails = await this.VMService.DataService.VesselPMSService.GetCOWJobReopenDetails(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion

        #region Base Methods

        /// <summary>
        /// Unregisters first, so no saved message can reach a row that is being torn down.
        /// </summary>
        public override void Cleanup()
        {
            // Uses the same token and handler as OnCreated. For rows built from an existing entity
            // nothing was registered, and MvvmLight's Unregister then has nothing to remove.
            Messenger.Default.Unregister<bool>(this, this.ID + "SafetyPrecautionsSaved", UpdateSafetyPrecautionCount);

            // Dropping the cached commands means a getter called after Cleanup builds a new
            // command instead of returning the old one.
            _viewAdhocJobCommand = null;
            _navigateViewLinksCommand = null;
            _viewWorkOrderDetailsCommand = null;
            _viewSimOpsCommand = null;
            _addSafetyPrecautionsCommand = null;
            _showReopenedJobDetailsCommand = null;

            // The e-permit list is emptied before the reference is dropped, so any holder of the
            // same list instance sees it empty too.
            if (_linkedEPermitList != null)
            {
                _linkedEPermitList.Clear();
                _linkedEPermitList = null;
            }

            if (this._workOrderHeaderDetails != null)
            {
                // The header view model is cleaned up before the reference is dropped, since this
                // row created it in GetWorkOrderDetails.
                this._workOrderHeaderDetails.Cleanup();
                this._workOrderHeaderDetails = null;
            }

            // The reopen details are released without a notification, like the other fields
            // cleared here.
            if (this._reopenedJobDetails != null)
            {
                _reopenedJobDetails = null;
            }

            // Clearing these callbacks stops selection changes and saved messages from reaching
            // the code that assigned them.
            OnSelected = null;
            OnItemUpdate = null;

            // base.Cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Hook pairs for the entity-backed properties: each Changing hook receives the incoming
        /// value by ref before the equality test, and each Changed hook runs only after a changed
        /// value is stored and marked dirty. C# removes calls to a partial method that has no body,
        /// argument evaluation included, so a hook costs nothing until it is given one.
        /// </summary>
        partial void OnPpwIdChanging(ref string value);
        partial void OnPpwIdChanged();
        partial void OnSourceIdChanging(ref string value);
        partial void OnSourceIdChanged();
        partial void OnTaskNameChanging(ref string value);
        partial void OnTaskNameChanged();
        partial void OnPlanDateChanging(ref DateTime? value);
        partial void OnPlanDateChanged();
        partial void OnToDateChanging(ref DateTime? value);
        partial void OnToDateChanged();
        partial void OnEstimatedCompletionDateChanging(ref DateTime? value);
        partial void OnEstimatedCompletionDateChanged();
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
        partial void OnResponsibleRankShortCodeChanging(ref string value);
        partial void OnResponsibleRankShortCodeChanged();
        partial void OnResponsibleRankChanging(ref string value);
        partial void OnResponsibleRankChanged();
        partial void OnDepartmentIdChanging(ref string value);
        partial void OnDepartmentIdChanged();
        partial void OnDepartmentShortCodeChanging(ref string value);
        partial void OnDepartmentShortCodeChanged();
        partial void OnDepartmentNameChanging(ref string value);
        partial void OnDepartmentNameChanged();
        partial void OnTaskDescriptionChanging(ref string value);
        partial void OnTaskDescriptionChanged();
        partial void OnSourceTypeIdChanging(ref string value);
        partial void OnSourceTypeIdChanged();
        partial void OnSourceTypeChanging(ref string value);
        partial void OnSourceTypeChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnKanbanStatusIdChanging(ref string value);
        partial void OnKanbanStatusIdChanged();
        partial void OnStatusDescriptionChanging(ref string value);
        partial void OnStatusDescriptionChanged();
        /// <summary>
        /// The bool hooks take plain bool, so they cannot introduce null for these flags; the bool?
        /// properties have their own bool? hooks.
        /// </summary>
        partial void OnIsJsaRequiredChanging(ref bool value);
        partial void OnIsJsaRequiredChanged();
        partial void OnIsJsaMappedChanging(ref bool value);
        partial void OnIsJsaMappedChanged();
        partial void OnIsJsaApprovedChanging(ref bool value);
        partial void OnIsJsaApprovedChanged();
        partial void OnIsPermitRequiredChanging(ref bool value);
        partial void OnIsPermitRequiredChanged();
        partial void OnIsPermitMappedChanging(ref bool value);
        partial void OnIsPermitMappedChanged();
        partial void OnIsHseRequiredChanging(ref bool value);
        partial void OnIsHseRequiredChanged();
        partial void OnIsHseMappedChanging(ref bool value);
        partial void OnIsHseMappedChanged();
        partial void OnIsMocRequiredChanging(ref bool value);
        partial void OnIsMocRequiredChanged();
        partial void OnIsMocMappedChanging(ref bool value);
        partial void OnIsMocMappedChanged();
        partial void OnIsMocApprovedChanging(ref bool value);
        partial void OnIsMocApprovedChanged();
        /// <summary>
        /// The count hooks take int? to match their properties, so a hook can turn an incoming
        /// count into null.
        /// </summary>
        partial void OnMeetingNotAttendedCountChanging(ref int? value);
        partial void OnMeetingNotAttendedCountChanged();
        partial void OnInstructionNotUnderstoodCountChanging(ref int? value);
        partial void OnInstructionNotUnderstoodCountChanged();
        partial void OnNotSatisfiedWithPrecautionCountChanging(ref int? value);
        partial void OnNotSatisfiedWithPrecautionCountChanged();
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
        partial void OnCreatedByChanging(ref string value);
        partial void OnCreatedByChanged();
        partial void OnLocationChanging(ref string value);
        partial void OnLocationChanged();
        partial void OnStatusColorChanging(ref string value);
        partial void OnStatusColorChanged();
        /// <summary>
        /// LinksCount and TotalRecords are non-nullable, so their hooks take ref int and can only
        /// substitute another number.
        /// </summary>
        partial void OnLinksCountChanging(ref int value);
        partial void OnLinksCountChanged();
        partial void OnJobNumberChanging(ref string value);
        partial void OnJobNumberChanged();
        partial void OnLinkedJsaStatusIdChanging(ref string value);
        partial void OnLinkedJsaStatusIdChanged();
        partial void OnLinkedJsaStatusNameChanging(ref string value);
        partial void OnLinkedJsaStatusNameChanged();
        partial void OnActionDescriptionChanging(ref string value);
        partial void OnActionDescriptionChanged();
        partial void OnLocationIdChanging(ref string value);
        partial void OnLocationIdChanged();
        partial void OnActualStartDateChanging(ref DateTime? value);
        partial void OnActualStartDateChanged();
        partial void OnActualCompletionDateChanging(ref DateTime? value);
        partial void OnActualCompletionDateChanged();
        partial void OnSourceHistoryIDChanging(ref string value);
        partial void OnSourceHistoryIDChanged();
        partial void OnDueDateChanging(ref DateTime? value);
        partial void OnDueDateChanged();
        partial void OnPstIdChanging(ref string value);
        partial void OnPstIdChanged();
        partial void OnPgrIdChanging(ref string value);
        partial void OnPgrIdChanged();
        partial void OnPtrIdChanging(ref string value);
        partial void OnPtrIdChanged();
        partial void OnPjbIdChanging(ref string value);
        partial void OnPjbIdChanged();
        partial void OnWorkOrderStatusIdChanging(ref string value);
        partial void OnWorkOrderStatusIdChanged();
        partial void OnWorkOrderStatusChanging(ref string value);
        partial void OnWorkOrderStatusChanged();
        /// <summary>
        /// This hook may yield null, which InitialiseMappedJsa would pass to the callout as false.
        /// </summary>
        partial void OnWorkOrderJsaRequiredChanging(ref bool? value);
        partial void OnWorkOrderJsaRequiredChanged();
        partial void OnWorkOrderMappedJsaIdChanging(ref string value);
        partial void OnWorkOrderMappedJsaIdChanged();
        partial void OnJobIntervalTypeIdChanging(ref string value);
        partial void OnJobIntervalTypeIdChanged();
        partial void OnWorkOrderIndicationTypeIdChanging(ref string value);
        partial void OnWorkOrderIndicationTypeIdChanged();
        partial void OnJobTypeIdChanging(ref string value);
        partial void OnJobTypeIdChanged();
        partial void OnIsOffHireLinkedChanging(ref bool? value);
        partial void OnIsOffHireLinkedChanged();
        partial void OnWorkOrderRescheduleStatusChanging(ref string value);
        partial void OnWorkOrderRescheduleStatusChanged();
        partial void OnPorIdChanging(ref string value);
        partial void OnPorIdChanged();
        partial void OnPorRequestIdChanging(ref string value);
        partial void OnPorRequestIdChanged();
        partial void OnDwoIdChanging(ref string value);
        partial void OnDwoIdChanged();
        partial void OnHasSimOpsChanging(ref bool value);
        partial void OnHasSimOpsChanged();
        partial void OnCrewSignOffDateChanging(ref DateTime? value);
        partial void OnCrewSignOffDateChanged();
        partial void OnTotalRecordsChanging(ref int value);
        partial void OnTotalRecordsChanged();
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
        partial void OnWorkOrderResponsibleRankIdChanging(ref string value);
        partial void OnWorkOrderResponsibleRankIdChanged();
        partial void OnWorkOrderResponsibleRankShortCodeChanging(ref string value);
        partial void OnWorkOrderResponsibleRankShortCodeChanged();
        partial void OnWorkOrderResponsibleRankDescriptionChanging(ref string value);
        partial void OnWorkOrderResponsibleRankDescriptionChanged();
        partial void OnWorkOrderJsaPermitRequiredChanging(ref bool value);
        partial void OnWorkOrderJsaPermitRequiredChanged();
        partial void OnHasAllocatedSparesChanging(ref bool value);
        partial void OnHasAllocatedSparesChanged();
        partial void OnIsROBLessThanAllocatedQtyChanging(ref bool value);
        partial void OnIsROBLessThanAllocatedQtyChanged();
        partial void OnIsRobLessThanReqChanging(ref bool value);
        partial void OnIsRobLessThanReqChanged();
        /// <summary>
        /// A hook here can rewrite the level before it is stored, but
        /// SetHseRiskStatusAndDescription has already run at load, so the rewritten value is not
        /// mapped to a colour on this instance.
        /// </summary>
        partial void OnWorkOrderHseMaxRiskChanging(ref int? value);
        partial void OnWorkOrderHseMaxRiskChanged();
        partial void OnWorkOrderMaxRiskFactorRatIdChanging(ref string value);
        partial void OnWorkOrderMaxRiskFactorRatIdChanged();
        partial void OnWorkOrderMaxRiskFactorChanging(ref int? value);
        partial void OnWorkOrderMaxRiskFactorChanged();
        partial void OnWorkOrderMaxRiskFactorDescChanging(ref string value);
        partial void OnWorkOrderMaxRiskFactorDescChanged();
        partial void OnWorkOrderHSEAssessmentRequiredChanging(ref bool value);
        partial void OnWorkOrderHSEAssessmentRequiredChanged();
        partial void OnToolsRequiredChanging(ref bool value);
        partial void OnToolsRequiredChanged();
        partial void OnCertificationAndTrainingRequiredChanging(ref bool value);
        partial void OnCertificationAndTrainingRequiredChanged();
        partial void OnRescheduleTypeChanging(ref string value);
        partial void OnRescheduleTypeChanged();
        partial void OnRiskFactorReasonChanging(ref string value);
        partial void OnRiskFactorReasonChanged();
        partial void OnSafetyPrecautionsCountChanging(ref int? value);
        partial void OnSafetyPrecautionsCountChanged();
        partial void OnIsJobCriticalChanging(ref bool? value);
        partial void OnIsJobCriticalChanged();
        partial void OnHseMaxRiskFactorRatIdChanging(ref string value);
        partial void OnHseMaxRiskFactorRatIdChanged();
        partial void OnHseMaxRiskFactorChanging(ref int? value);
        partial void OnHseMaxRiskFactorChanged();
        partial void OnHseMaxRiskFactorDescChanging(ref string value);
        partial void OnHseMaxRiskFactorDescChanged();
        partial void OnIsPendingToInformDutyOfficerChanging(ref bool value);
        partial void OnIsPendingToInformDutyOfficerChanged();
        partial void OnLinkedJsaNumberChanging(ref string value);
        partial void OnLinkedJsaNumberChanged();
        partial void OnClosedByUserChanging(ref string value);
        partial void OnClosedByUserChanged();
        partial void OnClosedDateChanging(ref DateTime? value);
        partial void OnClosedDateChanged();
        partial void OnLinkedAttachmentCountChanging(ref int? value);
        partial void OnLinkedAttachmentCountChanged();
        partial void OnParentPpwIdChanging(ref string value);
        partial void OnParentPpwIdChanged();
        partial void OnIsReopenedChanging(ref bool value);
        partial void OnIsReopenedChanged();
        /// <summary>
        /// The VesId hooks cover the entity's vessel id only; the local VesselId has no hooks and
        /// is set through plain Set.
        /// </summary>
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnIsParentNotInListChanging(ref bool? value);
        partial void OnIsParentNotInListChanged();
        partial void OnRelatedJobsCountChanging(ref int? value);
        partial void OnRelatedJobsCountChanged();
        /// <summary>
        /// As with every pair here, these hooks run inside the property setter and only while an
        /// entity is present.
        /// </summary>
        partial void OnIsPreviouslyWorkStoppedChanging(ref bool? value);
        partial void OnIsPreviouslyWorkStoppedChanged();
    }
}
