/*
 * Wraps a MapWorkOrderJSARequest entity in BaseEntityWrapper so that views can bind to its six
 * string fields: vessel, work order, work order history, JSA job, component and updated site.
 * Constructors either adopt an entity from the caller or create an empty one, and they chain so
 * that isStartMarkingDirty defaults to true. Each property reads straight from the entity and
 * returns null without one. Each setter follows the same order: compare with Equals, write and
 * call AddConditionalIsDirty on a difference, then raise PropertyChanged if an entity exists.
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
	public class MapWorkOrderJSARequestViewModel : BaseEntityWrapper<MapWorkOrderJSARequest>
	{
	

        #region Constructors
        
		/// <summary>
		/// Forwards to the three-argument form with isStartMarkingDirty set to true.
		/// </summary>
		public MapWorkOrderJSARequestViewModel(MapWorkOrderJSARequest entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		/// <summary>
		/// The caller keeps ownership of the entity passed in; the wrapper writes into that same
		/// object through its setters.
		/// </summary>
		public MapWorkOrderJSARequestViewModel(MapWorkOrderJSARequest entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
		}

		public MapWorkOrderJSARequestViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		/// <summary>
		/// Passes a newly created entity with true as the third base argument; the entity-taking
		/// path passes false there.
		/// </summary>
		public MapWorkOrderJSARequestViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new MapWorkOrderJSARequest(), context, true, isStartMarkingDirty, true)
		{
		}

		/// <summary>
		/// Supplies no entity; the null guards in the properties below keep this path from throwing
		/// on access.
		/// </summary>
		public MapWorkOrderJSARequestViewModel()
			: base()
		{
		}
        #endregion

        public string VesselId
        {
            get 
            { 
                return Entity == null ? null : Entity.VesselId; 
            }
            set 
            {
                if (Entity != null)
                {
                    // Equals compares by string value, so an identical id typed again does not
                    // trigger AddConditionalIsDirty.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    // Raised even when the value was unchanged, as long as an entity exists; with
                    // no entity the setter exits before this line.
                    RaisePropertyChanged(() => VesselId);                        
                }
            }
        }

        public string WorkOrderId
        {
            get 
            { 
                return Entity == null ? null : Entity.WorkOrderId; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkOrderId, value))
                    {
                        Entity.WorkOrderId = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => WorkOrderId);                        
                }
            }
        }

        public string WorkOrderHistoryId
        {
            get 
            { 
                return Entity == null ? null : Entity.WorkOrderHistoryId; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkOrderHistoryId, value))
                    {
                        Entity.WorkOrderHistoryId = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => WorkOrderHistoryId);                        
                }
            }
        }

        public string JsaJobId
        {
            get 
            { 
                return Entity == null ? null : Entity.JsaJobId; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JsaJobId, value))
                    {
                        Entity.JsaJobId = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => JsaJobId);                        
                }
            }
        }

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
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => ComponentId);                        
                }
            }
        }

        public string UpdatedSite
        {
            get 
            { 
                return Entity == null ? null : Entity.UpdatedSite; 
            }
            set 
            {
                if (Entity != null)
                {
                    // Null and empty are different values here: changing UpdatedSite from null to
                    // "" stores "" and calls AddConditionalIsDirty.
                    if (!Equals(Entity.UpdatedSite, value))
                    {
                        Entity.UpdatedSite = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => UpdatedSite);                        
                }
            }
        }

		
	}
}
