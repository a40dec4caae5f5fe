/*
 * Wraps a VesselImoDetail entity in a view model built only from constructors. Two overloads wrap
 * a caller's entity, two create a fresh one, and the two-argument forms default
 * isStartMarkingDirty to true.
 */
using System;

using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselImoDetailViewModel : BaseEntityWrapper<VesselImoDetail>
    {

        #region Dynamic Properties
        
        #endregion
        
        #region Constructors
        
        public VesselImoDetailViewModel(VesselImoDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }
        
        public VesselImoDetailViewModel(VesselImoDetail entity, INavigationContext context, bool isStartMarkingDirty) : base (entity, context, false, isStartMarkingDirty, true)
        {
        }
        
        public VesselImoDetailViewModel(INavigationContext context) : this(context, true)
        {
        }
        
        /// <summary>
        /// Creates an empty VesselImoDetail and passes true as the third base argument, where the
        /// entity-taking overload passes false.
        /// </summary>
        public VesselImoDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base (new VesselImoDetail(), context, true, isStartMarkingDirty, true)
        {
        }
        
        public VesselImoDetailViewModel()
        {
            // hack due to XamlParser bug.
        }
        
        #endregion
    }
}
