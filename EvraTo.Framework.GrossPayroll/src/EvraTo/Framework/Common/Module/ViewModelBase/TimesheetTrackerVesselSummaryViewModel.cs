/*
 * Wraps a TimesheetTrackerVesselSummary entity so its fields can be bound and edited. Each
 * entity-backed property reads from the entity and writes back to it, and marks the wrapper dirty
 * only when the value actually changes. The constructors either wrap a supplied entity or create
 * an empty one, and both paths then run OnInitialised once to turn the status description into a
 * KPI colour stored in StatusColour. That colour lives only in the view model, so changing
 * TimesheetStatusDescription later through its setter does not recompute it.
 */
using System;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.ZENNOZA;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class TimesheetTrackerVesselSummaryViewModel : BaseEntityWrapper<TimesheetTrackerVesselSummary>
    {
        public string CliId
        {
            // Falls back to null when no entity is wrapped, so bindings read an empty value
            // instead of failing on a missing entity.
            get { return Entity == null ? default(string) : Entity.CliId; }
            // With no entity the setter returns at once, so nothing is stored and no notification
            // is raised. With an entity, the notification below fires even when the value was
            // equal and nothing was marked dirty. Every entity-backed property in this class
            // repeats this pattern.
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CliId, value))
                {
                    Entity.CliId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CliId);
            }
        }
        public string ClientDescription
        {
            get { return Entity == null ? default(string) : Entity.ClientDescription; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ClientDescription, value))
                {
                    Entity.ClientDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ClientDescription);
            }
        }
        public DateTime? FromDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.FromDate; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.FromDate, value))
                {
                    Entity.FromDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FromDate);
            }
        }
        public DateTime? ToDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ToDate; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ToDate, value))
                {
                    Entity.ToDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ToDate);
            }
        }
        public string TimesheetStatusId
        {
            get { return Entity == null ? default(string) : Entity.TimesheetStatusId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TimesheetStatusId, value))
                {
                    Entity.TimesheetStatusId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TimesheetStatusId);
            }
        }

        public string TimesheetStatusDescription
        {
            get { return Entity == null ? default(string) : Entity.TimesheetStatusDescription; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TimesheetStatusDescription, value))
                {
                    Entity.TimesheetStatusDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TimesheetStatusDescription);
            }
        }
        /// <summary>
        /// Returns 0 when no entity is wrapped, which a view cannot tell apart from a real count of
        /// zero.
        /// </summary>
        public int VesselCount
        {
            get { return Entity == null ? default(int) : Entity.VesselCount; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.VesselCount, value))
                {
                    Entity.VesselCount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselCount);
            }
        }
        public DateTime? SendDueDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.SendDueDate; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.SendDueDate, value))
                {
                    Entity.SendDueDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SendDueDate);
            }
        }
        public DateTime? ReceiveDueDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ReceiveDueDate; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ReceiveDueDate, value))
                {
                    Entity.ReceiveDueDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ReceiveDueDate);
            }
        }
        public DateTime? ApproveDueDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ApproveDueDate; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ApproveDueDate, value))
                {
                    Entity.ApproveDueDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ApproveDueDate);
            }
        }

        #region Constructor

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public TimesheetTrackerVesselSummaryViewModel(TimesheetTrackerVesselSummary entity, INavigationContext context)
            : this(entity, context, true) { }

        /// <summary>
        /// Differs from the new-entity constructor only in the third base argument, which is false
        /// here and true there. The colour is derived afterwards, so the entity must already hold
        /// its status description when it is passed in.
        /// </summary>
        public TimesheetTrackerVesselSummaryViewModel(TimesheetTrackerVesselSummary entity, INavigationContext context,
             bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public TimesheetTrackerVesselSummaryViewModel(INavigationContext context)
            : this(context, true) { }

        /// <summary>
        /// Creates a blank entity. Unless its status description happens to match one of the
        /// checked descriptions, OnInitialised leaves StatusColour at its default.
        /// </summary>
        public TimesheetTrackerVesselSummaryViewModel(INavigationContext context,
            bool isStartMarkingDirty)
            : base(new TimesheetTrackerVesselSummary(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion



        #region Constructor

        /// <summary>
        /// Passes no entity and does not call OnInitialised, so StatusColour keeps the default KPI
        /// value.
        /// </summary>
        public TimesheetTrackerVesselSummaryViewModel()
        { }
        /// <summary>
        /// Chooses a colour by comparing the wrapped status description with the description of
        /// each TimesheetTrackerStatus value in turn. The checks are separate ifs rather than
        /// else-ifs, so if two statuses shared a description the later check would win. A
        /// description that matches none leaves StatusColour unchanged. Example: a description
        /// equal to that of AwaitingApproval passes only the last check and sets Red.
        /// </summary>
        private void OnInitialised()
        {
            if (TimesheetStatusDescription == EnumsHelper.GetDescription(TimesheetTrackerStatus.Completed))
            {
                StatusColour = KPI.Green;
            }
            if (TimesheetStatusDescription == EnumsHelper.GetDescription(TimesheetTrackerStatus.InProgress))
            {
                StatusColour = KPI.BLUE;
            }
            if (TimesheetStatusDescription == EnumsHelper.GetDescription(TimesheetTrackerStatus.AwaitingSendToOffice))
            {
                StatusColour = KPI.Amber;
            }
            if (TimesheetStatusDescription == EnumsHelper.GetDescription(TimesheetTrackerStatus.AwaitingReceiptFromOffice))
            {
                StatusColour = KPI.TEAL;
            }
            if (TimesheetStatusDescription == EnumsHelper.GetDescription(TimesheetTrackerStatus.AwaitingApproval))
            {
                StatusColour = KPI.Red;
            }

        }

        #endregion
        /// <summary>
        /// Held only in the view model and not on the entity, so it is neither saved with the
        /// entity nor marked dirty.
        /// </summary>
        private KPI _statusColour;
        public KPI StatusColour

        {
            get
            {
                return _statusColour;
            }
            set
            {
                // MvvmLight's Set stores the value and raises PropertyChanged only when it differs
                // from the current one.
                Set(() => StatusColour, ref _statusColour, value);
            }
        }
    }
}
