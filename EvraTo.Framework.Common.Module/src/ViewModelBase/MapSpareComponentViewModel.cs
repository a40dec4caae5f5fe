/*
 * Forwards the ComponentId, VesselInventoryId and PartId strings of a wrapped MapSpareComponent
 * entity through BaseEntityWrapper so they can be bound. An existing entity can be handed in, or
 * the constructor creates an empty one, and every constructor ends in the base constructor.
 * Getters return null when no entity is set. Setters store a value and call AddConditionalIsDirty
 * only when it differs, then notify listeners whenever an entity exists.
 */
using Telerik;
using System.Reflection;
using System.Linq.Expressions;

using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class MapSpareComponentViewModel : BaseEntityWrapper<MapSpareComponent>
	{
	

        #region Constructors
        
		public MapSpareComponentViewModel(MapSpareComponent entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		/// <summary>
		/// false in the third base position marks that the entity came from the caller;
		/// isStartMarkingDirty is passed through unchanged.
		/// </summary>
		public MapSpareComponentViewModel(MapSpareComponent entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
		}

		public MapSpareComponentViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		/// <summary>
		/// Starts from a new MapSpareComponent, so all three ids begin with whatever that type's
		/// constructor sets.
		/// </summary>
		public MapSpareComponentViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new MapSpareComponent(), context, true, isStartMarkingDirty, true)
		{
		}

		public MapSpareComponentViewModel()
			: base()
		{
		}
        #endregion

        public string ComponentId
        {
            get 
            { 
                return Entity == null ? null : Entity.ComponentId; 
            }
            set 
            {
                if (Entity != null)
                {
                    // For example, changing ComponentId from "C1" to "C2" stores "C2" and calls
                    // AddConditionalIsDirty; assigning "C1" again does neither.
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => ComponentId);                        
                }
            }
        }

        public string VesselInventoryId
        {
            get 
            { 
                return Entity == null ? null : Entity.VesselInventoryId; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselInventoryId, value))
                    {
                        Entity.VesselInventoryId = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    // Each property raises only its own name, so setting one id never notifies the
                    // other two.
                    RaisePropertyChanged(() => VesselInventoryId);                        
                }
            }
        }

        public string PartId
        {
            get 
            { 
                return Entity == null ? null : Entity.PartId; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartId, value))
                    {
                        Entity.PartId = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => PartId);                        
                }
            }
        }

		
	}
}
