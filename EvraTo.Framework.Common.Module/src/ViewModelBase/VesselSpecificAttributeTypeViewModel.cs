/*
 * Wraps a VesselSpecificAttributeType entity in BaseEntityWrapper without adding properties of its
 * own, supplying only constructors that either wrap a given entity or create a new one.
 */
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselSpecificAttributeTypeViewModel : BaseEntityWrapper<VesselSpecificAttributeType>
    {
        public VesselSpecificAttributeTypeViewModel(VesselSpecificAttributeType entity, INavigationContext context)
                    : this(entity, context, true)
                {

                }

                /// <summary>
                /// An existing entity goes to the base with false as the third argument, while the
                /// context-only path creates a new entity and passes true.
                /// </summary>
                public VesselSpecificAttributeTypeViewModel(VesselSpecificAttributeType entity, INavigationContext context, bool isStartMarkingDirty)
                    : base(entity, context, false, isStartMarkingDirty, true)
                {

                }

                public VesselSpecificAttributeTypeViewModel(INavigationContext context)
                    : this(context, true)
                {

                }

                public VesselSpecificAttributeTypeViewModel(INavigationContext context, bool isStartMarkingDirty)
                    : base(new VesselSpecificAttributeType(), context, true, isStartMarkingDirty, true)
                {

                }

                /// <summary>
                /// Only the implicit parameterless base constructor runs, skipping the setup done
                /// by the other constructors.
                /// </summary>
                public VesselSpecificAttributeTypeViewModel() { }
    }
}
