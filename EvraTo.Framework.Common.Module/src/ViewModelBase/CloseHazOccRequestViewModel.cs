/*
 * Exposes the fields of a request to close a hazardous occurrence as bindable properties over the
 * Entity that BaseEntityWrapper holds. Each getter reads the value straight from Entity, or
 * returns null when no record is attached. Each setter writes through only while Entity exists. It
 * calls AddConditionalIsDirty only when Object.Equals finds a real change, and then raises
 * PropertyChanged either way. The two constructors differ only in whether they build a new request
 * or take an existing one. They also differ in the true or false flag they pass to the base.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;
    /// <summary>
    /// Wraps a request to close a hazardous occurrence report. Fleet manager and HSEQ manager each
    /// have their own id, comments and completion date, kept as separate fields.
    /// </summary>
    public class CloseHazOccRequestViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.HazardousOccurrences.CloseHazOccRequest>
    {
        #region Constructor

        /// <summary>
        /// Builds a fresh, empty request and passes true to the base, where the wrapping
        /// constructor passes false. isStartMarkingDirty defaults to true and is forwarded
        /// unchanged.
        /// </summary>
        public CloseHazOccRequestViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new EvraTo.Contracts.Custom.HazardousOccurrences.CloseHazOccRequest(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Hands the supplied request to the base as given and passes false in the place where the
        /// other constructor passes true.
        /// </summary>
        public CloseHazOccRequestViewModel(EvraTo.Contracts.Custom.HazardousOccurrences.CloseHazOccRequest entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        #endregion

        public System.String VesselId
        {
            // The null check keeps bindings reading null instead of throwing while no record is
            // attached.
            get { return Entity == null ? null : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    // An unchanged value does not mark the record dirty.
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        // The record is updated before AddConditionalIsDirty runs, so that call
                        // happens with the new value already stored.
                        Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    // This property is notified alone; no dependent property is refreshed.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public System.String ImrId
        {
            get { return Entity == null ? null : Entity.ImrId; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares string content, so assigning an equal but separate
                    // string instance is not an edit, and neither is assigning null over null.
                    if (!Object.Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        this.AddConditionalIsDirty();
                    }
                    // This fires even when nothing changed, so a control that pushed an unchanged
                    // value is still refreshed from the record.
                    RaisePropertyChanged(() => ImrId);
                }
            }
        }

        public System.String FleetManagerId
        {
            get { return Entity == null ? null : Entity.FleetManagerId; }
            set
            {
                if (Entity != null)
                {
                    // This id is stored on its own; no setter here clears or checks the fleet
                    // manager's comments or completion date when it changes.
                    if (!Object.Equals(Entity.FleetManagerId, value))
                    {
                        Entity.FleetManagerId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetManagerId);
                }
            }
        }

        public System.String FleetManagerComments
        {
            get { return Entity == null ? null : Entity.FleetManagerComments; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FleetManagerComments, value))
                    {
                        // Null and an empty string are different values here, so replacing null
                        // comments with "" marks the record dirty.
                        Entity.FleetManagerComments = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetManagerComments);
                }
            }
        }

        /// <summary>
        /// Nullable: null means no completion date is recorded, or no record is attached.
        /// </summary>
        public System.DateTime? FleetManagerCompletionDate
        {
            // Both branches of the conditional are typed DateTime?, so a missing record and a
            // missing date both read as null.
            get { return Entity == null ? null : Entity.FleetManagerCompletionDate; }
            set
            {
                if (Entity != null)
                {
                    // Nullable dates compare by value; null against null counts as equal, so
                    // clearing an already empty date is not an edit.
                    if (!Object.Equals(Entity.FleetManagerCompletionDate, value))
                    {
                        Entity.FleetManagerCompletionDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetManagerCompletionDate);
                }
            }
        }

        public System.String HSEQManagerId
        {
            get { return Entity == null ? null : Entity.HSEQManagerId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HSEQManagerId, value))
                    {
                        // This setter leaves the fleet manager fields untouched, so the two
                        // managers' values never overwrite each other.
                        Entity.HSEQManagerId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HSEQManagerId);
                }
            }
        }

        public System.String HSEQManagerComments
        {
            get { return Entity == null ? null : Entity.HSEQManagerComments; }
            set
            {
                if (Entity != null)
                {
                    // A change in whitespace alone, such as a trailing space, still counts as an
                    // edit, because the strings are compared exactly.
                    if (!Object.Equals(Entity.HSEQManagerComments, value))
                    {
                        Entity.HSEQManagerComments = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HSEQManagerComments);
                }
            }
        }

        /// <summary>
        /// Stored independently of FleetManagerCompletionDate; the setter checks no order between
        /// the two dates.
        /// </summary>
        public System.DateTime? HSEQManagerCompletionDate
        {
            get { return Entity == null ? null : Entity.HSEQManagerCompletionDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks, so the same day at 10:00 and at 10:01
                    // differ and the second assignment marks the record dirty.
                    if (!Object.Equals(Entity.HSEQManagerCompletionDate, value))
                    {
                        Entity.HSEQManagerCompletionDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HSEQManagerCompletionDate);
                }
            }
        }

        public System.String StatusId
        {
            get { return Entity == null ? null : Entity.StatusId; }
            set
            {
                if (Entity != null)
                {
                    // String comparison is ordinal and case-sensitive, so setting "open" over
                    // "Open" counts as a change.
                    if (!Object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        /// <summary>
        /// Setting this does not change StatusId, and StatusId does not change it; any link between
        /// them has to be kept by the caller.
        /// </summary>
        public System.DateTime? ClosedDate
        {
            get { return Entity == null ? null : Entity.ClosedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ClosedDate, value))
                    {
                        // Assigning null over a stored ClosedDate is a change and marks the record
                        // dirty, unlike null over null.
                        Entity.ClosedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClosedDate);
                }
            }
        }

    }
}
