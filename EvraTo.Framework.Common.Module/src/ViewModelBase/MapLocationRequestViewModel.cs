/*
 * Makes a MapLocationRequest entity bindable by wrapping it in BaseEntityWrapper and forwarding
 * its VesselId and LocationGroupId fields. Constructors wrap a given entity or create a new one,
 * and the dirty-marking flag defaults to true. Setters write and call AddConditionalIsDirty only
 * on a changed value, and they raise PropertyChanged whenever an entity is present.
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
	public class MapLocationRequestViewModel : BaseEntityWrapper<MapLocationRequest>
	{
	

        #region Constructors
        
		public MapLocationRequestViewModel(MapLocationRequest entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		public MapLocationRequestViewModel(MapLocationRequest entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
		}

		public MapLocationRequestViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		/// <summary>
		/// Creates the entity itself and passes true as the third base argument, whereas the
		/// entity-taking constructor passes false.
		/// </summary>
		public MapLocationRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new MapLocationRequest(), context, true, isStartMarkingDirty, true)
		{
		}

		public MapLocationRequestViewModel()
			: base()
		{
		}
        #endregion

        public string VesselId
        {
            get 
            { 
                // Returns null when no entity is wrapped, so bindings show an empty value.
                return Entity == null ? null : Entity.VesselId; 
            }
            set 
            {
                if (Entity != null)
                {
                    // Setting the same VesselId again leaves the entity untouched and skips the
                    // dirty call.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    // Still raised for an unchanged value, but only when an entity exists; without
                    // one the assignment is silently dropped.
                    RaisePropertyChanged(() => VesselId);                        
                }
            }
        }

        public string LocationGroupId
        {
            get 
            { 
                return Entity == null ? null : Entity.LocationGroupId; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationGroupId, value))
                    {
                        Entity.LocationGroupId = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => LocationGroupId);                        
                }
            }
        }

		
	}
}
