/*
 * Wraps a RescheduleAssociatedJobRequest for binding: ParentComponentId, VesselId, IntervalTypeId
 * and IsRangeWO read from and write through to the entity. A setter with no Entity does nothing.
 * Otherwise, a value that differs by Object.Equals is stored and AddConditionalIsDirty is called,
 * and PropertyChanged is raised whether or not anything changed. The constructors either wrap a
 * supplied request (third base argument false) or create a new one (third base argument true).
 */
using System;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.VesselDetails;

namespace EvraTo.Framework.Common.Module.ViewModelBase 
{
    public partial class RescheduleAssociatedJobRequestViewModel : BaseEntityWrapper<RescheduleAssociatedJobRequest>
    {
        #region properties

        public string ParentComponentId
        {
            // Null when no Entity is wrapped.
            get { return (Entity != null) ? Entity.ParentComponentId : null; }
            set
            {
                if (Entity != null)
                {
                    // Equal values, including null over null, skip both the write and the dirty
                    // flag.
                    if (!Object.Equals(Entity.ParentComponentId, value))
                    {
                        Entity.ParentComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentComponentId);
                }
            }
        }

        public string VesselId
        {
            get { return (Entity != null) ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string IntervalTypeId
        {
            get { return (Entity != null) ? Entity.IntervalTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IntervalTypeId, value))
                    {
                        Entity.IntervalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalTypeId);
                }
            }
        }

        public bool IsRangeWO
        {
            // Here default is false, so a missing Entity reads as false.
            get { return (Entity != null) ? Entity.IsRangeWO : default; }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed and compared by value, so setting false over false is
                    // no change and leaves the dirty state alone.
                    if (!Object.Equals(Entity.IsRangeWO, value))
                    {
                        Entity.IsRangeWO = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when IsRangeWO kept its value.
                    RaisePropertyChanged(() => IsRangeWO);
                }
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public RescheduleAssociatedJobRequestViewModel(RescheduleAssociatedJobRequest entity, INavigationContext context)
                                         : this(entity, context, true)
        {
        }
        public RescheduleAssociatedJobRequestViewModel(RescheduleAssociatedJobRequest entity, INavigationContext context, bool isStartMarkingDirty)
                                         : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        public RescheduleAssociatedJobRequestViewModel(INavigationContext context) : this(context, true)
        {
        }
        public RescheduleAssociatedJobRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
                                         : base(new RescheduleAssociatedJobRequest(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Chains to the base parameterless constructor with no entity or context.
        /// </summary>
        public RescheduleAssociatedJobRequestViewModel()
        {
        }
        #endregion
    }
}
