/*
 * Wraps a MoveSpareRequest entity in BaseEntityWrapper and forwards its VesselId, NewLocationId
 * and OldLocationId strings as bindable properties. Constructors wrap a given entity or create an
 * empty one, and they chain so the dirty-marking flag defaults to true. Setters change the entity
 * and call AddConditionalIsDirty only on a differing value, and they raise PropertyChanged
 * whenever an entity exists.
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
	public class MoveSpareRequestViewModel : BaseEntityWrapper<MoveSpareRequest>
	{
	

        #region Constructors
        
		public MoveSpareRequestViewModel(MoveSpareRequest entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		public MoveSpareRequestViewModel(MoveSpareRequest entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
		}

		public MoveSpareRequestViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		/// <summary>
		/// Creates the entity and passes true as the third base argument; the entity-taking
		/// constructor passes false there.
		/// </summary>
		public MoveSpareRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new MoveSpareRequest(), context, true, isStartMarkingDirty, true)
		{
		}

		public MoveSpareRequestViewModel()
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
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => VesselId);                        
                }
            }
        }

        public string NewLocationId
        {
            get 
            { 
                return Entity == null ? null : Entity.NewLocationId; 
            }
            set 
            {
                if (Entity != null)
                {
                    // NewLocationId and OldLocationId are set independently; nothing here checks
                    // that they differ or that either is set.
                    if (!Equals(Entity.NewLocationId, value))
                    {
                        Entity.NewLocationId = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => NewLocationId);                        
                }
            }
        }

        public string OldLocationId
        {
            get 
            { 
                return Entity == null ? null : Entity.OldLocationId; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OldLocationId, value))
                    {
                        Entity.OldLocationId = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    // Notifies only OldLocationId, even when the value is unchanged, provided an
                    // entity is present.
                    RaisePropertyChanged(() => OldLocationId);                        
                }
            }
        }

		
	}
}
