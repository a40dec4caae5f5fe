/*
 * Wraps a VesselEformStatisticsDetail entity so that its vessel id and its four counters can be
 * bound and edited. Each getter reads the entity field directly, and each setter writes it back. A
 * setter marks the wrapper dirty only on a real change and notifies listeners while an entity is
 * attached. The constructors mirror the audit-log wrapper: they either wrap a supplied entity or
 * create a new one.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices;
using EvraTo.Framework.Common.Module;
using EvraTo.Contracts.Custom.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselEformStatisticsDetailViewModel : BaseEntityWrapper<VesselEformStatisticsDetail>
    {
        /// <summary>
        /// VesselId follows the same pattern as the string properties in the audit-log wrapper: an
        /// ordinal value comparison, and no effect when Entity is null.
        /// </summary>
        public System.String VesselId
        {
            get { return Entity != null ? Entity.VesselId : default(System.String); }
            set
            {
                if (Entity != null)
                {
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
        /// The counter properties share one pattern, shown here for TotalCount.
        /// </summary>
        public System.Int32 TotalCount
        {
            // With no entity attached the getter returns 0, so a view cannot tell a missing entity
            // from a real count of zero.
            get { return Entity != null ? Entity.TotalCount : default(System.Int32); }
            set
            {
                if (Entity != null)
                {
                    // Both Int32 values are boxed and then compared by value. For example, setting
                    // 5 when TotalCount is already 5 stores nothing and does not mark the wrapper
                    // dirty.
                    if (!object.Equals(Entity.TotalCount, value))
                    {
                        Entity.TotalCount = value;
                        AddConditionalIsDirty();

                    }
                    // Raised for every assignment made while an entity exists, including the
                    // unchanged case of 5 to 5 traced above.
                    RaisePropertyChanged(() => TotalCount);
                }
            }
        }
        public System.Int32 DueCount
        {
            get { return Entity != null ? Entity.DueCount : default(System.Int32); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DueCount, value))
                    {
                        Entity.DueCount = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => DueCount);
                }
            }
        }
        public System.Int32 OverDueCount
        {
            get { return Entity != null ? Entity.OverDueCount : default(System.Int32); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OverDueCount, value))
                    {
                        Entity.OverDueCount = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => OverDueCount);
                }
            }
        }
        public System.Int32 NeverDoneCount
        {
            get { return Entity != null ? Entity.NeverDoneCount : default(System.Int32); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NeverDoneCount, value))
                    {
                        Entity.NeverDoneCount = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => NeverDoneCount);
                }
            }
        }
        /// <summary>
        /// Wraps a supplied entity and passes true for isStartMarkingDirty.
        /// </summary>
        public VesselEformStatisticsDetailViewModel(VesselEformStatisticsDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }
        public VesselEformStatisticsDetailViewModel(VesselEformStatisticsDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        public VesselEformStatisticsDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }
        /// <summary>
        /// Creates an empty entity, so all counters start at 0 and VesselId starts as null.
        /// </summary>
        public VesselEformStatisticsDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, Boolean isStartMarkingDirty)
            : base(new VesselEformStatisticsDetail(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Leaves construction entirely to the base class's parameterless constructor.
        /// </summary>
        public VesselEformStatisticsDetailViewModel()
        { }
    }
}
