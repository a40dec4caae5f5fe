/*
 * Wraps one replication detail record from the superintendent dashboard model, so that a view can
 * bind to it. Each property reads straight through to Entity, and each setter writes back to
 * Entity using a single pattern. When Entity is null, the setter does nothing at all. When the new
 * value equals the stored one, the setter skips the dirty mark. In every other case, it stores the
 * value and calls AddConditionalIsDirty. PropertyChanged is raised whenever an Entity exists, even
 * if the value did not change. Most constructors pass an entity, or a new ReplicationDetail, to
 * the base wrapper, and they differ only in the flags they forward.
 */
using System.Diagnostics.CodeAnalysis;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.ViewModel;
using ReplicationDetail = EvraTo.Framework.Common.Model.Dashboards.Superintendent.ReplicationDetail;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Package counters and sync times for one site in both directions, ship to hub and hub to
    /// ship, for data and status packages.
    /// </summary>
    public class ReplicationDetailViewModel : BaseEntityWrapper<ReplicationDetail>
    {
        /// <summary>
        /// Non-nullable numbers read as 0 when there is no Entity, so the view cannot tell a
        /// missing record from a real zero.
        /// </summary>
        public int SiteReplicationId
        {
            // Equals on the boxed values compares them by value, so writing the same number back
            // leaves the record clean.
            get { return Entity == null ? 0 : Entity.SiteReplicationId; }
            // Every setter in this class begins with the same Entity guard, so a wrapper without a
            // record cannot be edited through its properties.
            set
            {
                // With no Entity, the value is dropped and no change is raised, so a bound control
                // keeps showing what it holds.
                if (Entity != null)
                {
                    if (!Equals(Entity.SiteReplicationId, value))
                    {
                        Entity.SiteReplicationId = value;
                        // This call is reached only after the entity field has actually changed,
                        // so assigning the same value back leaves the dirty state alone.
                        AddConditionalIsDirty();
                    }

                    // Raised even when nothing changed, so a binding that pushed an equal value
                    // reads the stored one back.
                    RaisePropertyChanged(() => SiteReplicationId);
                }
            }
        }

        public string VesselId
        {
            // The null-conditional read gives null for every string property when there is no
            // Entity.
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    // Strings compare ordinally and case-sensitively, so changing "abc" to "ABC"
                    // counts as a change and marks the record dirty. Null and an empty string also
                    // count as different.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get { return Entity?.VesselName; }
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
            get { return Entity?.ShortName; }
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
        /// The transport type is held here as plain text, so no set of allowed values is enforced
        /// by this wrapper.
        /// </summary>
        public string TransportType
        {
            get { return Entity?.TransportType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransportType, value))
                    {
                        Entity.TransportType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TransportType);
                }
            }
        }

        public string TechnicalOffice
        {
            get { return Entity?.TechnicalOffice; }
            set
            {
                if (Entity != null)
                {
                    // Leading or trailing spaces make a different string, so text typed with an
                    // extra space marks the record dirty.
                    if (!Equals(Entity.TechnicalOffice, value))
                    {
                        Entity.TechnicalOffice = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TechnicalOffice);
                }
            }
        }

        /// <summary>
        /// Any string is stored as given, including null or a malformed address; nothing here
        /// validates the format.
        /// </summary>
        public string EmailAddress
        {
            get { return Entity?.EmailAddress; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EmailAddress, value))
                    {
                        Entity.EmailAddress = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EmailAddress);
                }
            }
        }

        /// <summary>
        /// Counter for ship-to-hub data packages; it shows 0 without an Entity, while the date
        /// beside it shows empty.
        /// </summary>
        public int VesselToHubDataPackageNo
        {
            get { return Entity == null ? 0 : Entity.VesselToHubDataPackageNo; }
            set
            {
                if (Entity != null)
                {
                    // A setter of the same number, such as 5 over 5, fails this test, so the
                    // record stays clean.
                    if (!Equals(Entity.VesselToHubDataPackageNo, value))
                    {
                        Entity.VesselToHubDataPackageNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselToHubDataPackageNo);
                }
            }
        }

        /// <summary>
        /// Nullable date: null means no package time recorded, and it is also what shows when there
        /// is no Entity.
        /// </summary>
        public global::System.Nullable<global::System.DateTime> VesselToHubDataPackageDate
        {
            // default of a nullable DateTime is null, which matches what an Entity with no
            // recorded time returns.
            get { return Entity == null ? default(global::System.Nullable<global::System.DateTime>) : Entity.VesselToHubDataPackageDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only and ignores Kind. A local and a UTC
                    // value with the same ticks therefore count as equal and do not mark the
                    // record dirty.
                    if (!Equals(Entity.VesselToHubDataPackageDate, value))
                    {
                        Entity.VesselToHubDataPackageDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselToHubDataPackageDate);
                }
            }
        }

        /// <summary>
        /// The status counter is separate from the data counter above, and each has its own date;
        /// nothing here keeps a count and its date in step.
        /// </summary>
        public int VesselToHubStatusPackageNo
        {
            get { return Entity == null ? 0 : Entity.VesselToHubStatusPackageNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselToHubStatusPackageNo, value))
                    {
                        Entity.VesselToHubStatusPackageNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselToHubStatusPackageNo);
                }
            }
        }

        public global::System.Nullable<global::System.DateTime> VesselToHubStatusPackageDate
        {
            get { return Entity == null ? default(global::System.Nullable<global::System.DateTime>) : Entity.VesselToHubStatusPackageDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselToHubStatusPackageDate, value))
                    {
                        Entity.VesselToHubStatusPackageDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselToHubStatusPackageDate);
                }
            }
        }

        /// <summary>
        /// The hub-to-ship properties mirror the ship-to-hub ones, with an int counter that reads 0
        /// and a nullable date that reads null when there is no Entity.
        /// </summary>
        public int HubToVesselDataPackageNo
        {
            get { return Entity == null ? 0 : Entity.HubToVesselDataPackageNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HubToVesselDataPackageNo, value))
                    {
                        Entity.HubToVesselDataPackageNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HubToVesselDataPackageNo);
                }
            }
        }

        public global::System.Nullable<global::System.DateTime> HubToVesselDataPackageDate
        {
            get { return Entity == null ? default(global::System.Nullable<global::System.DateTime>) : Entity.HubToVesselDataPackageDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HubToVesselDataPackageDate, value))
                    {
                        Entity.HubToVesselDataPackageDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HubToVesselDataPackageDate);
                }
            }
        }

        public int HubToVesselStatusPackageNo
        {
            // No range check is applied, so negative counts are stored as given.
            get { return Entity == null ? 0 : Entity.HubToVesselStatusPackageNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HubToVesselStatusPackageNo, value))
                    {
                        Entity.HubToVesselStatusPackageNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HubToVesselStatusPackageNo);
                }
            }
        }

        public global::System.Nullable<global::System.DateTime> HubToVesselStatusPackageDate
        {
            get { return Entity == null ? default(global::System.Nullable<global::System.DateTime>) : Entity.HubToVesselStatusPackageDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HubToVesselStatusPackageDate, value))
                    {
                        Entity.HubToVesselStatusPackageDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HubToVesselStatusPackageDate);
                }
            }
        }

        /// <summary>
        /// The only nullable count here: null stays separate from 0, and no Entity reads as null.
        /// </summary>
        public int? HubToVesselLogsCountNoProcessed
        {
            // Unlike the other counters, this getter returns null rather than 0 when there is no
            // Entity.
            get { return Entity == null ? default(int?) : Entity.HubToVesselLogsCountNoProcessed; }
            set
            {
                if (Entity != null)
                {
                    // Equals of null and 0 is false, so moving from no value to 0 marks the record
                    // dirty, and so does moving from 0 back to null.
                    if (!Equals(Entity.HubToVesselLogsCountNoProcessed, value))
                    {
                        Entity.HubToVesselLogsCountNoProcessed = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HubToVesselLogsCountNoProcessed);
                }
            }
        }

        public string ProfileName
        {
            get { return Entity?.ProfileName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProfileName, value))
                    {
                        Entity.ProfileName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ProfileName);
                }
            }
        }

        /// <summary>
        /// Reads 0 with no Entity, as all int properties in this class do.
        /// </summary>
        public int ProfileSize
        {
            // A size of 0 from this getter may mean either an empty profile or no Entity.
            get { return Entity == null ? 0 : Entity.ProfileSize; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProfileSize, value))
                    {
                        Entity.ProfileSize = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ProfileSize);
                }
            }
        }


        #region Constructors

        /// <summary>
        /// Chains with isStartMarkingDirty set to true, so callers that do not choose get the same
        /// dirty-tracking start as the explicit overload with true.
        /// </summary>
        public ReplicationDetailViewModel(ReplicationDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the caller's entity. The third base argument is false here and true in the
        /// constructor that builds a fresh ReplicationDetail; the meaning of that flag is decided
        /// in the base wrapper.
        /// </summary>
        public ReplicationDetailViewModel(ReplicationDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public ReplicationDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates an empty ReplicationDetail, so Entity is set from the start and the setters
        /// store values at once.
        /// </summary>
        public ReplicationDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ReplicationDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Passes no entity, so this constructor itself gives the wrapper no record. While Entity
        /// is null, every getter returns null or 0, and every setter returns without storing,
        /// marking or notifying.
        /// </summary>
        public ReplicationDetailViewModel()
        {
        }

        #endregion
    }
}
