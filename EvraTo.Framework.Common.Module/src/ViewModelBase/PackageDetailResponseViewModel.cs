/*
 * Exposes a PackageDetailResponse to data binding through nineteen forwarding properties covering
 * vessel identity, package numbering, status, sizes, counts and timestamps. While Entity is null,
 * each getter returns its type's default: null for strings and nullables, 0 for int and long,
 * DateTime.MinValue for DateTime. Setters are then ignored. With an entity, a setter compares old
 * and new values with object.Equals, writes and calls AddConditionalIsDirty only on a difference,
 * and raises PropertyChanged on every assignment. No setter validates ranges or keeps related
 * fields in step with one another. The constructors wrap a given response or a new one and pass
 * the dirty-marking flag to BaseEntityWrapper.
 */
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Defines the <see cref="PackageDetailResponseViewModel" />.
    /// </summary>
    public class PackageDetailResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<PackageDetailResponse>
    {
        /// <summary>
        /// Gets or sets the SiteId.
        /// </summary>
        public int SiteId
        {
            // A non-nullable int: a missing entity reads as SiteId 0, the same as an entity whose
            // SiteId is 0.
            get { return Entity == null ? default(int) : Entity.SiteId; }
            set
            {
                // Nothing is stored and no notification is raised before an entity exists.
                if (Entity != null)
                {
                    // Boxed ints compare by value, so 7 over 7 does not mark the wrapper dirty.
                    if (!object.Equals(Entity.SiteId, value))
                    {
                        Entity.SiteId = value;
                        AddConditionalIsDirty();
                    }
                    // Notification runs even for an unchanged value, so a repeat assignment still
                    // refreshes bindings.
                    RaisePropertyChanged(() => SiteId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesselId.
        /// </summary>
        public string VesselId
        {
            get { return Entity == null ? default(string) : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    // Ordinal, case-sensitive comparison: "V1" over "v1" marks the wrapper dirty,
                    // and an empty string over null counts as a change.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesselName.
        /// </summary>
        public string VesselName
        {
            get { return Entity == null ? default(string) : Entity.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesselShortName.
        /// </summary>
        public string VesselShortName
        {
            get { return Entity == null ? default(string) : Entity.VesselShortName; }
            set
            {
                if (Entity != null)
                {
                    // The short name is stored independently of VesselName; neither setter updates
                    // the other.
                    if (!object.Equals(Entity.VesselShortName, value))
                    {
                        Entity.VesselShortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselShortName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PackageNo.
        /// </summary>
        public int PackageNo
        {
            // Reads 0 without an entity, which cannot be told apart from a package numbered 0.
            get { return Entity == null ? default(int) : Entity.PackageNo; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PackageNo, value))
                    {
                        Entity.PackageNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageNo);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PackageName.
        /// </summary>
        public string PackageName
        {
            get { return Entity == null ? default(string) : Entity.PackageName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PackageName, value))
                    {
                        Entity.PackageName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PackageDate.
        /// </summary>
        public System.DateTime PackageDate
        {
            // Without an entity this returns DateTime.MinValue, not null, because the property is
            // not nullable.
            get { return Entity == null ? default(System.DateTime) : Entity.PackageDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality uses Ticks only, so a value that differs solely in Kind is
                    // treated as unchanged and leaves the dirty state as it was.
                    if (!object.Equals(Entity.PackageDate, value))
                    {
                        Entity.PackageDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PackageStatus.
        /// </summary>
        public string PackageStatus
        {
            get { return Entity == null ? default(string) : Entity.PackageStatus; }
            set
            {
                if (Entity != null)
                {
                    // The textual status and PackageStatusId are separate fields; changing one
                    // here leaves the other as it was.
                    if (!object.Equals(Entity.PackageStatus, value))
                    {
                        Entity.PackageStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageStatus);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PackageSubType.
        /// </summary>
        public int PackageSubType
        {
            // Held as a plain int here, so any number is accepted and compared numerically.
            get { return Entity == null ? default(int) : Entity.PackageSubType; }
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
        /// Gets or sets the RetryCount.
        /// </summary>
        public int RetryCount
        {
            get { return Entity == null ? default(int) : Entity.RetryCount; }
            set
            {
                if (Entity != null)
                {
                    // No range check: a negative count or one that skips values is stored as
                    // given, and only a different number marks the wrapper dirty.
                    if (!object.Equals(Entity.RetryCount, value))
                    {
                        Entity.RetryCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RetryCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ResendRemarks.
        /// </summary>
        public string ResendRemarks
        {
            get { return Entity == null ? default(string) : Entity.ResendRemarks; }
            set
            {
                if (Entity != null)
                {
                    // Assigning null over an empty string, or the reverse, counts as a change
                    // because the two strings are not equal.
                    if (!object.Equals(Entity.ResendRemarks, value))
                    {
                        Entity.ResendRemarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResendRemarks);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PackageSize.
        /// </summary>
        public System.Nullable<int> PackageSize
        {
            // Null both when no entity is wrapped and when the response has no size recorded.
            get { return Entity == null ? default(System.Nullable<int>) : Entity.PackageSize; }
            set
            {
                if (Entity != null)
                {
                    // Null over null is equal; null over 0 or 0 over null counts as a change.
                    if (!object.Equals(Entity.PackageSize, value))
                    {
                        Entity.PackageSize = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageSize);
                }
            }
        }

        /// <summary>
        /// Gets or sets the NumberOfRows.
        /// </summary>
        public System.Nullable<int> NumberOfRows
        {
            get { return Entity == null ? default(System.Nullable<int>) : Entity.NumberOfRows; }
            set
            {
                if (Entity != null)
                {
                    // NumberOfRows is nullable while TotalRecords is not, so an unset row count
                    // reads null but an unset total reads 0.
                    if (!object.Equals(Entity.NumberOfRows, value))
                    {
                        Entity.NumberOfRows = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberOfRows);
                }
            }
        }

        /// <summary>
        /// Gets or sets the TotalRecords.
        /// </summary>
        public int TotalRecords
        {
            get { return Entity == null ? default(int) : Entity.TotalRecords; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalRecords, value))
                    {
                        // The total is stored as given and is not derived from or checked against
                        // NumberOfRows.
                        Entity.TotalRecords = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalRecords);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CreatedDate.
        /// </summary>
        public System.Nullable<System.DateTime> CreatedDate
        {
            get { return Entity == null ? default(System.Nullable<System.DateTime>) : Entity.CreatedDate; }
            set
            {
                if (Entity != null)
                {
                    // Null over null is equal, and values with equal Ticks are equal whatever
                    // their Kind.
                    if (!object.Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the TransferDate.
        /// </summary>
        public System.Nullable<System.DateTime> TransferDate
        {
            get { return Entity == null ? default(System.Nullable<System.DateTime>) : Entity.TransferDate; }
            set
            {
                if (Entity != null)
                {
                    // Stored independently of CreatedDate; no ordering between the two timestamps
                    // is enforced.
                    if (!object.Equals(Entity.TransferDate, value))
                    {
                        Entity.TransferDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransferDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PackageGuid.
        /// </summary>
        public long PackageGuid
        {
            // A long that reads as 0 when no entity is wrapped.
            get { return Entity == null ? default(long) : Entity.PackageGuid; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PackageGuid, value))
                    {
                        Entity.PackageGuid = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageGuid);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PackageTypeId.
        /// </summary>
        public int PackageTypeId
        {
            get { return Entity == null ? default(int) : Entity.PackageTypeId; }
            set
            {
                if (Entity != null)
                {
                    // Compared as boxed ints; this id is not kept in step with PackageSubType or
                    // any other field.
                    if (!object.Equals(Entity.PackageTypeId, value))
                    {
                        Entity.PackageTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageTypeId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PackageStatusId.
        /// </summary>
        public int PackageStatusId
        {
            get { return Entity == null ? default(int) : Entity.PackageStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PackageStatusId, value))
                    {
                        Entity.PackageStatusId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised for every assignment while an entity is wrapped, changed or not.
                    RaisePropertyChanged(() => PackageStatusId);
                }
            }
        }


        #region Constructors

        public PackageDetailResponseViewModel(PackageDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the caller's response; the third base argument is false here and true in the
        /// overload that creates a fresh response.
        /// </summary>
        public PackageDetailResponseViewModel(PackageDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Shortcut that creates a new response with dirty marking started.
        /// </summary>
        public PackageDetailResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Every wrapper built through this path gets its own new PackageDetailResponse.
        /// </summary>
        public PackageDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PackageDetailResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Passes nothing to the base; if Entity stays null, the properties return their type
        /// defaults and ignore writes.
        /// </summary>
        public PackageDetailResponseViewModel()
        {
        }

        #endregion
    }
}
