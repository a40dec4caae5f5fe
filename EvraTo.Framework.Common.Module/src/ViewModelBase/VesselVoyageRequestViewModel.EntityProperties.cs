/*
 * Wraps a VesselVoyageRequest entity for view binding, exposing VesselId as a property that writes
 * straight through to the entity, marks the wrapper dirty only on a real change and notifies on
 * every write that reaches an entity. The constructors either wrap a supplied entity or create an
 * empty one.
 */
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselVoyageRequestViewModel : BaseEntityWrapper<VesselVoyageRequest>
    {
        public String VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by value and treats two nulls as equal, so
                    // writing "A" over "A" skips AddConditionalIsDirty but still raises the
                    // notification below.
                    if (!(object.Equals(Entity.VesselId, value)))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public VesselVoyageRequestViewModel(VesselVoyageRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public VesselVoyageRequestViewModel(VesselVoyageRequest entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public VesselVoyageRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        } 

        /// <summary>
        /// Unlike the entity-taking overloads, this one passes true as the third base argument,
        /// because here the wrapper creates the VesselVoyageRequest itself.
        /// </summary>
        public VesselVoyageRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselVoyageRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        public VesselVoyageRequestViewModel()
        {
        }
    }
}
