/*
 * Exposes a PackageDetailRequest to data binding through seven forwarding properties: a site, a
 * date range and four nullable replication enums. While Entity is null, getters return null and
 * setters do nothing. With an entity present, a setter writes the value and calls
 * AddConditionalIsDirty only when object.Equals sees a difference, and then always raises
 * PropertyChanged. Enum values are stored exactly as given, with no check that they are defined
 * members. The constructors wrap either a supplied request or a new one and forward the
 * dirty-marking flag to BaseEntityWrapper.
 */
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Defines the <see cref="PackageDetailRequestViewModel" />.
    /// </summary>
    public class PackageDetailRequestViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<PackageDetailRequest>
    {
        /// <summary>
        /// Gets or sets the SiteId.
        /// </summary>
        public System.Nullable<int> SiteId
        {
            // Null both when no entity is wrapped and when the request carries no SiteId.
            get { return Entity == null ? default(System.Nullable<int>) : Entity.SiteId; }
            set
            {
                // Writes made before an entity exists are lost and do not notify.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SiteId, value))
                    {
                        Entity.SiteId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the FromDate.
        /// </summary>
        public System.Nullable<System.DateTime> FromDate
        {
            get { return Entity == null ? default(System.Nullable<System.DateTime>) : Entity.FromDate; }
            set
            {
                if (Entity != null)
                {
                    // Null over null is equal, and two dates with equal Ticks but different Kind
                    // are also equal, so neither case marks the wrapper dirty.
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ToDate.
        /// </summary>
        public System.Nullable<System.DateTime> ToDate
        {
            get { return Entity == null ? default(System.Nullable<System.DateTime>) : Entity.ToDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    // Notifies even for an unchanged value so bindings re-read it.
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PackageType.
        /// </summary>
        public System.Nullable<EvraTo.DataServices.Shared.Enumerations.Replication.PackageType> PackageType
        {
            // Reads null when no entity is wrapped, which matches a request with no PackageType
            // set.
            get { return Entity == null ? default(System.Nullable<EvraTo.DataServices.Shared.Enumerations.Replication.PackageType>) : Entity.PackageType; }
            set
            {
                if (Entity != null)
                {
                    // Boxed enums compare by type and underlying value; null over a set value, or
                    // a set value over null, counts as a change.
                    if (!object.Equals(Entity.PackageType, value))
                    {
                        // Any value castable to the enum is stored, including one that is not a
                        // named member.
                        Entity.PackageType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PackageSubType.
        /// </summary>
        public System.Nullable<EvraTo.DataServices.Shared.Enumerations.Replication.PackageSubType> PackageSubType
        {
            get { return Entity == null ? default(System.Nullable<EvraTo.DataServices.Shared.Enumerations.Replication.PackageSubType>) : Entity.PackageSubType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PackageSubType, value))
                    {
                        Entity.PackageSubType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageSubType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PackageInStatus.
        /// </summary>
        public System.Nullable<EvraTo.DataServices.Shared.Enumerations.Replication.PackageInStatus> PackageInStatus
        {
            get { return Entity == null ? default(System.Nullable<EvraTo.DataServices.Shared.Enumerations.Replication.PackageInStatus>) : Entity.PackageInStatus; }
            set
            {
                if (Entity != null)
                {
                    // The in and out statuses are separate properties; setting one does not change
                    // or clear the other.
                    if (!object.Equals(Entity.PackageInStatus, value))
                    {
                        Entity.PackageInStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageInStatus);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PackageOutStatus.
        /// </summary>
        public System.Nullable<EvraTo.DataServices.Shared.Enumerations.Replication.PackageOutStatus> PackageOutStatus
        {
            get { return Entity == null ? default(System.Nullable<EvraTo.DataServices.Shared.Enumerations.Replication.PackageOutStatus>) : Entity.PackageOutStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PackageOutStatus, value))
                    {
                        // Only a real change reaches this line, so AddConditionalIsDirty is never
                        // called for a repeat assignment.
                        Entity.PackageOutStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageOutStatus);
                }
            }
        }


        #region Constructors

        public PackageDetailRequestViewModel(PackageDetailRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the caller's request; the third base argument is false, whereas the overload that
        /// creates a new request passes true.
        /// </summary>
        public PackageDetailRequestViewModel(PackageDetailRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Shortcut that creates a new request with dirty marking started.
        /// </summary>
        public PackageDetailRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Each wrapper built here owns a freshly constructed PackageDetailRequest.
        /// </summary>
        public PackageDetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PackageDetailRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Hands no entity or context to the base; if Entity remains null, every property reads
        /// null and ignores assignment.
        /// </summary>
        public PackageDetailRequestViewModel()
        {
        }

        #endregion
    }
}
