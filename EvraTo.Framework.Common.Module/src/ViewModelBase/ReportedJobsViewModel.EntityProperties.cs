/*
 * Exposes a ReportedJobs record's VesId and Count to bindings by forwarding reads and writes to
 * the wrapped entity. Each entity setter runs in a fixed order: the changing hook, the comparison,
 * the write with dirty marking, the changed hook, and then the notification. Constructors either
 * wrap a supplied record or create a new one, and the two kinds differ in the third argument they
 * pass to the base. Both kinds end in OnInitialised.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// One row of reported-job counts. Day is display text that is kept outside the entity.
    /// </summary>
    public partial class ReportedJobsViewModel : BaseEntityWrapper<ReportedJobs>
    {
        public string VesId
        {
            get
            {
                // Reads null both with no entity and when the entity's VesId is null, so callers
                // cannot tell the two apart.
                return Entity == null ? default(string) : Entity.VesId;
            }
            set
            {
                // This early return also skips the notification, so a binding that pushes a value
                // while no entity exists gets no refresh.
                if (Entity == null) return;
                // The changing hooks receive the incoming value by ref and could replace it before
                // the comparison. All hooks here are empty.
                OnVesIdChanging(ref value);
                if (!object.Equals(Entity.VesId, value))
                {
                    Entity.VesId = value;
                    AddConditionalIsDirty();
                    OnVesIdChanged();
                }
                // This is raised even when the value did not change, so bindings re-read what the
                // entity holds.
                RaisePropertyChanged(() => VesId);
            }
        }

        public Int32 Count
        {
            get
            {
                // With no entity this reads 0, the same as a stored count of zero.
                return Entity == null ? default(Int32) : Entity.Count;
            }
            set
            {
                if (Entity == null) return;
                OnCountChanging(ref value);
                // Both ints are compared by value, so assigning 5 over 5 skips the write, the
                // dirty flag and OnCountChanged.
                if (!object.Equals(Entity.Count, value))
                {
                    Entity.Count = value;
                    AddConditionalIsDirty();
                    OnCountChanged();
                }
                RaisePropertyChanged(() => Count);
            }
        }
        public string Day
        {
            get { return _day; }
            set
            {
                Set(() => Day, ref _day, value);
            }
        }

        /// <summary>
        /// Same as passing true for isStartMarkingDirty.
        /// </summary>
        public ReportedJobsViewModel(ReportedJobs entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The third base argument is false here because the entity is supplied by the caller, and
        /// OnCreated is not called on this path.
        /// </summary>
        public ReportedJobsViewModel(ReportedJobs entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public ReportedJobsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public ReportedJobsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ReportedJobs(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs only when this view model creates its own entity.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Runs neither OnCreated nor OnInitialised.
        /// </summary>
        public ReportedJobsViewModel()
        {
        }

        void OnCreated()
        {         
        }

        void OnCountChanged()
        {
        }

        void OnCountChanging(ref Int32 value)
        {
        }

        void OnDateChanged()
        {
        }

        void OnDateChanging(ref DateTime? value)
        {
        }

        void OnVesIdChanged()
        {
        }

        void OnVesIdChanging(ref string value)
        {
        }
    }
}
