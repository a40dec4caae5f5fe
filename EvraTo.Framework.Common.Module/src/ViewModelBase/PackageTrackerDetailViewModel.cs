/*
 * Presents one package tracking entry to a screen: each stored field is a bindable property that
 * reads from, and writes to, the wrapped Entity. When no Entity is set, reads fall back to null,
 * or to 0 for the tracker id. This screen model registers no validation rules and runs no
 * initialisation step, so its constructors only hand the record and context to the base class. The
 * context-only pair supplies a new empty record and passes true where the entity pair passes
 * false.
 */
using System;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;

using GalaSoft.MvvmLight;

using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Screen model over one package tracking entry. Setters mark the record dirty only on a real
    /// change and always raise the change notification, but do nothing when no Entity is set.
    /// </summary>
    public class PackageTrackerDetailViewModel : BaseEntityWrapper<PackageTrackerDetail>
    {
        /// <summary>
        /// Held as a string here, unlike the integer site ids used by the other screen models.
        /// </summary>
        public string VesselId
        {
            get
            {
                return (Entity != null) ? Entity.VesselId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Strings compare by content and case, so "ABC" over "abc" counts as a change.
                    // An empty string over null is also a change and reaches
                    // AddConditionalIsDirty.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;

                        AddConditionalIsDirty();
                    }

                    // This is raised inside the Entity check, so when there is no record the bound
                    // control is not told to refresh.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return (Entity != null) ? Entity.VesselName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string ShortName
        {
            get
            {
                return (Entity != null) ? Entity.ShortName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShortName, value))
                    {
                        Entity.ShortName = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ShortName);
                }
            }
        }

        /// <summary>
        /// Nullable, unlike PackageDetailViewModel.PackageNumber, so an entry with no number reads
        /// as null rather than 0.
        /// </summary>
        public int? PackageNumber
        {
            get
            {
                return (Entity != null) ? Entity.PackageNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed nullable ints compare by value: null over null is no change, while 0
                    // over null is a change.
                    if (!Equals(Entity.PackageNumber, value))
                    {
                        Entity.PackageNumber = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageNumber);
                }
            }
        }

        public DateTime? Date
        {
            get
            {
                return (Entity != null) ? Entity.Date : null;
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality looks only at ticks, so the same instant with a different
                    // Kind counts as no change, and the new Kind is never stored.
                    if (!Equals(Entity.Date, value))
                    {
                        Entity.Date = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Date);
                }
            }
        }

        public string Description
        {
            get
            {
                return (Entity != null) ? Entity.Description : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public int? RunId
        {
            get
            {
                return (Entity != null) ? Entity.RunId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RunId, value))
                    {
                        Entity.RunId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RunId);
                }
            }
        }
        /// <summary>
        /// Reads 0 with no Entity, so 0 cannot tell an absent record apart from one whose id is 0.
        /// </summary>
        public long PackageTrackerId
        {
            get
            {
                return (Entity != null) ? Entity.PackageTrackerId : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Equals compares boxed longs by value, so re-assigning the same id leaves the
                    // dirty state untouched.
                    if (!Equals(Entity.PackageTrackerId, value))
                    {
                        Entity.PackageTrackerId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PackageTrackerId);
                }
            }
        }

        #region Constructors

        /// <summary>
        /// Chains with true for isStartMarkingDirty, so a caller that omits the flag gets the same
        /// behaviour as one that passes true.
        /// </summary>
        public PackageTrackerDetailViewModel(PackageTrackerDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, unlike the context-only pair, and leaves
        /// isStartMarkingDirty to the caller.
        /// </summary>
        public PackageTrackerDetailViewModel(PackageTrackerDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Wraps a freshly created PackageTrackerDetail instead of a record from the caller, again
        /// defaulting isStartMarkingDirty to true.
        /// </summary>
        public PackageTrackerDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public PackageTrackerDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PackageTrackerDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the base class's parameterless constructor and supplies no record or context
        /// of its own.
        /// </summary>
        public PackageTrackerDetailViewModel()
        {
        }

        #endregion
    }
}
