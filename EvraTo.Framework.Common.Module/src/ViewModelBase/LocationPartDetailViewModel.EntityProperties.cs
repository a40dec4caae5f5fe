/*
 * Exposes the vessel inventory id and name of a wrapped LocationPartDetail as bindable string
 * properties that read from and write through to Entity. A write is ignored without an entity,
 * calls AddConditionalIsDirty only when the value changes, and raises a change notification
 * afterwards whether or not it changed. Two constructor pairs wrap a given entity or a freshly
 * created one, with isStartMarkingDirty defaulting to true.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LocationPartDetailViewModel : BaseEntityWrapper<LocationPartDetail>
    {
        public string VesselInventoryId
        {
            get { return Entity != null ? Entity.VesselInventoryId : null; }
            set
            {
                if (Entity != null)
                {
                    // An equal value skips AddConditionalIsDirty but still falls through to the
                    // notification below.
                    if (!object.Equals(Entity.VesselInventoryId, value))
                    {
                        Entity.VesselInventoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselInventoryId);
                }
            }
        }
        public string VesselInventoryName
        {
            get { return Entity != null ? Entity.VesselInventoryName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselInventoryName, value))
                    {
                        Entity.VesselInventoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselInventoryName);
                }
            }
        }
        
        #region Constructors

        public LocationPartDetailViewModel(LocationPartDetail entity, INavigationContext context)
            : this(entity, context, true) { }

        public LocationPartDetailViewModel(LocationPartDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { }

        public LocationPartDetailViewModel(INavigationContext context)
            : this(context, true) { }

        public LocationPartDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LocationPartDetail(), context, true, isStartMarkingDirty, true) { }

        /// <summary>
        /// Passes no entity to the base class; the getters fall back to null whenever Entity is
        /// null.
        /// </summary>
        public LocationPartDetailViewModel()
        {

        }

        #endregion
    }
}
