using System;

using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a VesselImoDetail that reports whether a vessel's IMO number is already registered.
    /// </summary>
    public class VesselImoDetailViewModel : BaseEntityWrapper<VesselImoDetail>
    {
        #region Dynamic Properties
        
        /// <summary>
        /// Tri-state: null also comes back when no entity is attached, so null cannot tell a
        /// missing entity from an unknown answer.
        /// </summary>
        public bool? IsImoExists
        {
            get { return this.Entity != null ? this.Entity.IsImoExists : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsImoExists, value))
                    {
                        this.Entity.IsImoExists = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsImoExists);
                }
            }
        }
        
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
        /// Starts from a new VesselImoDetail, where the entity overloads pass false instead of
        /// true.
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
