/*
 * Wraps a ManagementOfChangeLookupRequest entity in BaseEntityWrapper so that views can bind to
 * its five string fields through same-named properties. Constructors either wrap an entity the
 * caller passes in or create a new empty one, and they all chain into the base constructor with
 * the dirty-marking flag defaulting to true. Each setter writes to the entity only when the value
 * differs, then calls AddConditionalIsDirty, and it raises PropertyChanged whenever an entity is
 * present. With no entity, getters return null and setters do nothing.
 */
using Telerik;
using System.Reflection;
using System.Linq.Expressions;

using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

using EvraTo.Contracts.Custom.DefectManager;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class ManagementOfChangeLookupRequestViewModel : BaseEntityWrapper<ManagementOfChangeLookupRequest>
	{
	

        #region Constructors
        
		/// <summary>
		/// Chains to the three-argument form with isStartMarkingDirty set to true, so callers that
		/// pass only an entity and a context get the default.
		/// </summary>
		public ManagementOfChangeLookupRequestViewModel(ManagementOfChangeLookupRequest entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		/// <summary>
		/// Passes false as the third base argument because the caller supplies the entity; the
		/// constructors that build a new entity pass true in that position.
		/// </summary>
		public ManagementOfChangeLookupRequestViewModel(ManagementOfChangeLookupRequest entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
		}

		public ManagementOfChangeLookupRequestViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		/// <summary>
		/// Builds a fresh ManagementOfChangeLookupRequest for the wrapper, so Entity is non-null
		/// and every setter below takes effect from the start.
		/// </summary>
		public ManagementOfChangeLookupRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new ManagementOfChangeLookupRequest(), context, true, isStartMarkingDirty, true)
		{
		}

		/// <summary>
		/// Supplies no entity to the base; the null checks in each property keep reads and writes
		/// from failing if Entity is unset.
		/// </summary>
		public ManagementOfChangeLookupRequestViewModel()
			: base()
		{
		}
        #endregion

        public string VesId
        {
            // Returns null rather than throwing when no entity is wrapped, so bindings show an
            // empty value.
            get 
            { 
                return Entity == null ? null : Entity.VesId; 
            }
            set 
            {
                if (Entity != null)
                {
                    // Equals compares strings by value: setting "A" over "A" skips the write and
                    // the dirty call, while "B" over "A" writes and calls AddConditionalIsDirty.
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    // Raised even when the value was unchanged, provided an entity exists; the
                    // lambda form keeps the notified name tied to the property through renames.
                    RaisePropertyChanged(() => VesId);                        
                }
            }
        }

        public string SearchText
        {
            get 
            { 
                return Entity == null ? null : Entity.SearchText; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SearchText, value))
                    {
                        Entity.SearchText = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => SearchText);                        
                }
            }
        }

        public string NameOfChange
        {
            get 
            { 
                return Entity == null ? null : Entity.NameOfChange; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NameOfChange, value))
                    {
                        Entity.NameOfChange = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => NameOfChange);                        
                }
            }
        }

        public string ObjectOfChange
        {
            get 
            { 
                return Entity == null ? null : Entity.ObjectOfChange; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ObjectOfChange, value))
                    {
                        Entity.ObjectOfChange = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => ObjectOfChange);                        
                }
            }
        }

        public string CategoryId
        {
            get 
            { 
                return Entity == null ? null : Entity.CategoryId; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => CategoryId);                        
                }
            }
        }

		
	}
}
