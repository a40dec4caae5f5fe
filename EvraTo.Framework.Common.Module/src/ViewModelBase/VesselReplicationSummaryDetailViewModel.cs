/*
 * Presents one VesselReplicationSummaryDetail to the view: the last package numbers and dates in
 * each direction, and counts of unprocessed logs, event logs and failed records. Each getter falls
 * back to the type default when Entity is null, which here means 0 for the counts and
 * DateTime.MinValue for the dates. Each setter acts only when Entity exists, writes the entity and
 * calls AddConditionalIsDirty only when object.Equals sees a change, and calls
 * RaisePropertyChanged after every accepted assignment. The counts are stored independently;
 * nothing here derives one from another or keeps them consistent.
 */
using System;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a VesselReplicationSummaryDetail for binding. The setters exist so the wrapper fits
    /// the common pattern, and each change still marks it dirty.
    /// </summary>
    public class VesselReplicationSummaryDetailViewModel : BaseEntityWrapper<VesselReplicationSummaryDetail>
    {
        #region Properties

        //VesselReplicationSummaryDetail
        public int LastPackageInNumber
        {
            get
            {
                // A missing entity reads as package number 0, which a view cannot tell apart from
                // a real number 0.
                return (Entity != null) ? Entity.LastPackageInNumber : default(Int32);
            }

            set
            {
                if (Entity != null)
                {
                    // Equals compares the boxed ints by value, so 42 over 42 leaves the dirty
                    // state alone but the notification below still fires.
                    if (!Equals(Entity.LastPackageInNumber, value))
                    {
                        Entity.LastPackageInNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastPackageInNumber);
                }
            }
        }
        /// <summary>
        /// The out counter is held apart from the in counter; setting one never touches the other.
        /// </summary>
        public int LastPackageOutNumber
        {
            get
            {
                return (Entity != null) ? Entity.LastPackageOutNumber : default(Int32);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastPackageOutNumber, value))
                    {
                        Entity.LastPackageOutNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastPackageOutNumber);
                }
            }
        }
        /// <summary>
        /// When Entity is null this reads DateTime.MinValue, so the view shows that date rather
        /// than an empty value.
        /// </summary>
        public DateTime LastPackageInDate
        {
            get
            {
                return (Entity != null) ? Entity.LastPackageInDate : default(DateTime);
            }

            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only and ignores Kind. A local time and a
                    // UTC time with the same ticks therefore count as unchanged.
                    if (!Equals(Entity.LastPackageInDate, value))
                    {
                        Entity.LastPackageInDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastPackageInDate);
                }
            }
        }
        public DateTime LastPackageOutDate
        {
            get
            {
                // Like LastPackageInDate, a missing entity reads as DateTime.MinValue.
                return (Entity != null) ? Entity.LastPackageOutDate : default(DateTime);
            }

            set
            {
                if (Entity != null)
                {
                    // Ticks alone decide the comparison, so one instant given first as local time
                    // and then as UTC time, which carry different ticks, counts as a change.
                    if (!Equals(Entity.LastPackageOutDate, value))
                    {
                        Entity.LastPackageOutDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastPackageOutDate);
                }
            }
        }
        /// <summary>
        /// Count of log entries not yet processed on the outgoing side. LastPackageOutNumber is its
        /// package counterpart.
        /// </summary>
        public int UnprocessedLogOut
        {
            get
            {
                return (Entity != null) ? Entity.UnprocessedLogOut : default(Int32);
            }

            set
            {
                if (Entity != null)
                {
                    // No range check runs, so a negative count is written to the entity like any
                    // other value.
                    if (!Equals(Entity.UnprocessedLogOut, value))
                    {
                        Entity.UnprocessedLogOut = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnprocessedLogOut);
                }
            }
        }
        /// <summary>
        /// The incoming count mirrors UnprocessedLogOut and is stored independently of it.
        /// </summary>
        public int UnprocessedLogIn
        {
            get
            {
                return (Entity != null) ? Entity.UnprocessedLogIn : default(Int32);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnprocessedLogIn, value))
                    {
                        Entity.UnprocessedLogIn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnprocessedLogIn);
                }
            }
        }
        /// <summary>
        /// EventLogCount reads 0 with no Entity, the same as an entity with no logged events.
        /// </summary>
        public int EventLogCount
        {
            get
            {
                return (Entity != null) ? Entity.EventLogCount : default(Int32);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EventLogCount, value))
                    {
                        Entity.EventLogCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventLogCount);
                }
            }
        }
        /// <summary>
        /// Failed record counts are kept apart by how they arose, automatic or manual. Neither
        /// count includes the other.
        /// </summary>
        public int FailedRecordCountAuto
        {
            get
            {
                return (Entity != null) ? Entity.FailedRecordCountAuto : default(Int32);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FailedRecordCountAuto, value))
                    {
                        Entity.FailedRecordCountAuto = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FailedRecordCountAuto);
                }
            }
        }
        /// <summary>
        /// No property here returns a total of failed records; a caller wanting one adds this value
        /// to FailedRecordCountAuto.
        /// </summary>
        public int FailedRecordCountManual
        {
            get
            {
                return (Entity != null) ? Entity.FailedRecordCountManual : default(Int32);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FailedRecordCountManual, value))
                    {
                        Entity.FailedRecordCountManual = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FailedRecordCountManual);
                }
            }
        }     
        #endregion

        #region Constructors

        /// <summary>
        /// Chains to the three-argument overload with isStartMarkingDirty set to true.
        /// </summary>
        public VesselReplicationSummaryDetailViewModel(VesselReplicationSummaryDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the caller's entity directly, so changes made here are visible to every other
        /// holder of that object.
        /// </summary>
        public VesselReplicationSummaryDetailViewModel(VesselReplicationSummaryDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public VesselReplicationSummaryDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a new VesselReplicationSummaryDetail, so all counts and dates start at whatever
        /// that type's constructor sets, and passes true as the third base argument.
        /// </summary>
        public VesselReplicationSummaryDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselReplicationSummaryDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Passes no entity and no context; only the base parameterless constructor runs.
        /// </summary>
        public VesselReplicationSummaryDetailViewModel()
        {
        }

        #endregion
    }
}
