/*
 * Wraps a VesselAttributeLookup entity in BaseEntityWrapper with no properties of its own; the
 * constructors only route the entity, context and flags to the base.
 */
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselAttributeLookupViewModel : BaseEntityWrapper<VesselAttributeLookup>
    {
        #region Properties
        #endregion Properties
        #region Constructors

        /// <summary>
        /// Uses isStartMarkingDirty true by default.
        /// </summary>
        public VesselAttributeLookupViewModel(VesselAttributeLookup entity, INavigationContext context) : this(entity, context, true)
        {
            ;
        }

        public VesselAttributeLookupViewModel(VesselAttributeLookup entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            ;
        }

        public VesselAttributeLookupViewModel(INavigationContext context) : this(context, true)
        {
            ;
        }

        /// <summary>
        /// Creates an empty VesselAttributeLookup and passes true as the third base argument; the
        /// parameterless constructor below sets up nothing through this class.
        /// </summary>
        public VesselAttributeLookupViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselAttributeLookup(), context, true, isStartMarkingDirty, true)
        {
            ;
        }

        public VesselAttributeLookupViewModel()
        {
            ;
        }
        #endregion Constructors
    }
}
