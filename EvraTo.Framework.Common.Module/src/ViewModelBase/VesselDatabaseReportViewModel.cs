/*
 * Wraps a vessel database report entity so that bindings can show and edit its disk space figures
 * for two databases, the main one and the replication one. Each size property reads from the
 * entity, or gives 0 when there is no entity, and writes through to it, calling
 * AddConditionalIsDirty only when the value actually changes. The constructor that takes the
 * context first adds each log file size into the matching data file size. It then copies the data,
 * other and free sizes into two keyed dictionaries and announces the two low-space flags. Cleanup
 * empties and drops those dictionaries before handing over to the base class.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselDatabaseReportViewModel : BaseEntityWrapper<VesselDatabaseReport>
    {
        #region Properties

        //VesselDatabaseReport
        private Dictionary<string, double?> _shipsureSpaceDetails;
        /// <summary>
        /// Holds the replication snapshot keyed "DB", "OTHER" and "FREE"; like the main-database
        /// field above, it stays null unless the context-first constructor fills it.
        /// </summary>
        private Dictionary<string, double?> _replicationSpaceDetails;

        public double ShipsureDataFileSize
        {
            get
            {
                // With no entity the getter reports 0, which also makes both low-space checks
                // false because they need a positive total.
                return (Entity != null) ? Entity.ShipsureDataFileSize : default(double);
            }

            set
            {
                if (Entity != null)
                {
                    // Equals compares the boxed doubles, so writing back the same number skips
                    // AddConditionalIsDirty but still raises the notification below.
                    if (!Equals(Entity.ShipsureDataFileSize, value))
                    {
                        Entity.ShipsureDataFileSize = value;
                        AddConditionalIsDirty();
                    }
                    // Raised whenever an entity exists, even when the value was unchanged; with no
                    // entity the setter does nothing at all, not even notify.
                    RaisePropertyChanged(() => ShipsureDataFileSize);
                }
            }
        }
        public double ShipsureLogFileSize
        {
            get
            {
                return (Entity != null) ? Entity.ShipsureLogFileSize : default(double);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipsureLogFileSize, value))
                    {
                        Entity.ShipsureLogFileSize = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipsureLogFileSize);
                }
            }
        }
        public double ShipsureOtherSize
        {
            get
            {
                return (Entity != null) ? Entity.ShipsureOtherSize : default(double);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipsureOtherSize, value))
                    {
                        Entity.ShipsureOtherSize = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipsureOtherSize);
                }
            }
        }
        public double ShipsureFreeSize
        {
            get
            {
                return (Entity != null) ? Entity.ShipsureFreeSize : default(double);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipsureFreeSize, value))
                    {
                        Entity.ShipsureFreeSize = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipsureFreeSize);
                }
            }
        }
        public double ShipsureDiskTotalSize
        {
            get
            {
                return (Entity != null) ? Entity.ShipsureDiskTotalSize : default(double);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipsureDiskTotalSize, value))
                    {
                        Entity.ShipsureDiskTotalSize = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipsureDiskTotalSize);
                }
            }
        }
        public double ReplicationDataFileSize
        {
            get
            {
                return (Entity != null) ? Entity.ReplicationDataFileSize : default(double);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReplicationDataFileSize, value))
                    {
                        Entity.ReplicationDataFileSize = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReplicationDataFileSize);
                }
            }
        }
        public double ReplicationLogFileSize
        {
            get
            {
                return (Entity != null) ? Entity.ReplicationLogFileSize : default(double);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReplicationLogFileSize, value))
                    {
                        Entity.ReplicationLogFileSize = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReplicationLogFileSize);
                }
            }
        }
        public double ReplicationOtherSize
        {
            get
            {
                return (Entity != null) ? Entity.ReplicationOtherSize : default(double);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReplicationOtherSize, value))
                    {
                        Entity.ReplicationOtherSize = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReplicationOtherSize);
                }
            }
        }
        public double ReplicationFreeSize
        {
            get
            {
                return (Entity != null) ? Entity.ReplicationFreeSize : default(double);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReplicationFreeSize, value))
                    {
                        Entity.ReplicationFreeSize = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReplicationFreeSize);
                }
            }
        }
        public double ReplicationDiskTotalSize
        {
            get { return (Entity != null) ? Entity.ReplicationDiskTotalSize : default(double); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReplicationDiskTotalSize, value))
                    {
                        Entity.ReplicationDiskTotalSize = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReplicationDiskTotalSize);
                }
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Only this constructor builds the space dictionaries; the others leave them null. It
        /// passes false for isStartMarkingDirty to the three-argument constructor before its body
        /// changes sizes through the setters.
        /// </summary>
        public VesselDatabaseReportViewModel(INavigationContext context, VesselDatabaseReport entity) : this(entity, context, false)
        {
            // Adds the log size into the data size on the entity itself, so from here on the data
            // size means data plus log: data 500 and log 120 become 620, while the log property
            // still reads 120. Each run of this constructor on the same entity adds the log size
            // again.
            ShipsureDataFileSize += ShipsureLogFileSize;
            ReplicationDataFileSize += ReplicationLogFileSize;

            // The dictionary values are copies taken now; later writes to the size properties do
            // not update them, so the entries keep the construction-time figures.
            ShipsureSpaceDetails = new Dictionary<string, double?>();
            // "DB" takes the data size after the log size was added above, so in the earlier
            // example it holds 620 rather than 500.
            ShipsureSpaceDetails.Add("DB", ShipsureDataFileSize);
            ShipsureSpaceDetails.Add("OTHER", ShipsureOtherSize);
            ShipsureSpaceDetails.Add("FREE", ShipsureFreeSize);

            ReplicationSpaceDetails = new Dictionary<string, double?>();
            ReplicationSpaceDetails.Add("DB", ReplicationDataFileSize);
            ReplicationSpaceDetails.Add("OTHER", ReplicationOtherSize);
            ReplicationSpaceDetails.Add("FREE", ReplicationFreeSize);
            // Both flags are computed properties with no setter, and the size setters never notify
            // them, so this is the only place here that tells bindings to re-read them.
            RaisePropertyChanged(() => IsLowReplicationFreeSpace);
            RaisePropertyChanged(() => IsLowShipsureFreeSpace);
        } 

        #endregion

        #region Overridable Methods

        /// <summary>
        /// Clears and nulls both dictionaries, skipping either one that is null because only the
        /// context-first constructor creates them, then lets the base class finish its cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (ShipsureSpaceDetails != null)
            {
                ShipsureSpaceDetails.Clear();
                ShipsureSpaceDetails = null;
            }

            if (ReplicationSpaceDetails != null)
            {
                ReplicationSpaceDetails.Clear();
                ReplicationSpaceDetails = null;
            }

            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// Gets whether the replication database's disk has less than a tenth of its size free.
        /// </summary>
        public bool IsLowReplicationFreeSpace
        {
            // The positive-total guard stops a missing or zero total from counting as low.
            // Example: total 200 and free 15 gives 15 < 20, so true; free exactly 20 gives false
            // because the test is strict.
            get { return ReplicationDiskTotalSize > 0 && ReplicationFreeSize < ReplicationDiskTotalSize / 10; }
        }

        /// <summary>
        /// Gets whether the main database's disk has less than a tenth of its size free.
        /// </summary>
        public bool IsLowShipsureFreeSpace
        {
            // The same rule for the main database: a total of 0 returns false whatever the free
            // size; total 1000 with free 99.5 returns true.
            get { return ShipsureDiskTotalSize > 0 && ShipsureFreeSize < ShipsureDiskTotalSize / 10; }
        }

        public Dictionary<string, double?> ShipsureSpaceDetails
        {
            get { return _shipsureSpaceDetails; }
            // Replacing the whole dictionary raises a notification; adding or changing entries
            // inside it does not.
            set
            {
                _shipsureSpaceDetails = value;
                RaisePropertyChanged(() => ShipsureSpaceDetails);
            }
        }

        public Dictionary<string, double?> ReplicationSpaceDetails
        {
            get { return _replicationSpaceDetails; }
            set
            {
                _replicationSpaceDetails = value;
                RaisePropertyChanged(() => ReplicationSpaceDetails);
            }
        }

        /// <summary>
        /// Like the context-first constructor in its base call, but passes true for
        /// isStartMarkingDirty, and it neither adds the log sizes nor builds the dictionaries.
        /// </summary>
        public VesselDatabaseReportViewModel(VesselDatabaseReport entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Every constructor that takes an entity ends here, passing false as the third base
        /// argument, while the context-only constructors pass true.
        /// </summary>
        public VesselDatabaseReportViewModel(VesselDatabaseReport entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public VesselDatabaseReportViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a newly created report instead of a supplied one and passes true as the third base
        /// argument; no dictionaries are built, so ShipsureSpaceDetails and ReplicationSpaceDetails
        /// stay null.
        /// </summary>
        public VesselDatabaseReportViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselDatabaseReport(), context, true, isStartMarkingDirty, true)
        {
        }
    }
}
