/*
 * Exposes the seven string fields of a ManagementOfChangeLookup entity as bindable properties on a
 * BaseEntityWrapper. Callers either hand in an existing entity or let the constructor create a new
 * empty one, and each constructor ends in the base constructor, which receives the entity, the
 * navigation context and the flags. Reads go straight to the entity and fall back to null when
 * none is wrapped. Writes go through one shared pattern: compare, store and call
 * AddConditionalIsDirty only on a real change, then raise PropertyChanged whenever an entity
 * exists.
 */
using System;

using Telerik;
using System.Reflection;
using System.Linq.Expressions;

using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

using EvraTo.Contracts.Custom.DefectManager;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class ManagementOfChangeLookupViewModel : BaseEntityWrapper<ManagementOfChangeLookup>
	{
	

        #region Constructors
        
		/// <summary>
		/// Defaults isStartMarkingDirty to true by delegating to the three-argument constructor.
		/// </summary>
		public ManagementOfChangeLookupViewModel(ManagementOfChangeLookup entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		/// <summary>
		/// Wraps the given entity as is; false in the third base position separates this path from
		/// the constructors that create the entity themselves.
		/// </summary>
		public ManagementOfChangeLookupViewModel(ManagementOfChangeLookup entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
		}

		public ManagementOfChangeLookupViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		/// <summary>
		/// Creates a new ManagementOfChangeLookup and passes true in the third base position, the
		/// only difference from the entity-taking form apart from who owns the new object.
		/// </summary>
		public ManagementOfChangeLookupViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new ManagementOfChangeLookup(), context, true, isStartMarkingDirty, true)
		{
		}

		/// <summary>
		/// Passes nothing to the base, so Entity comes only from the base class; the guards in
		/// every property allow for it being null.
		/// </summary>
		public ManagementOfChangeLookupViewModel()
			: base()
		{
		}
        #endregion

        public string ModId
        {
            get 
            { 
                // A null result means either no entity or an entity whose ModId is null; the two
                // cases look the same to a binding.
                return Entity == null ? null : Entity.ModId; 
            }
            set 
            {
                if (Entity != null)
                {
                    // Assigning null over a non-null ModId counts as a change and is written; null
                    // over null is equal and leaves the dirty state alone.
                    if (!Equals(Entity.ModId, value))
                    {
                        Entity.ModId = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    // Fires on every assignment while an entity exists, including ones that
                    // changed nothing, so listeners may see notifications without a value change.
                    RaisePropertyChanged(() => ModId);                        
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

        public string RefNo
        {
            get 
            { 
                return Entity == null ? null : Entity.RefNo; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RefNo, value))
                    {
                        Entity.RefNo = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => RefNo);                        
                }
            }
        }

        public string Status
        {
            get 
            { 
                return Entity == null ? null : Entity.Status; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Status, value))
                    {
                        // Stored as a plain string; no check limits which status values are
                        // accepted.
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => Status);                        
                }
            }
        }

        public string TypeName
        {
            get 
            { 
                return Entity == null ? null : Entity.TypeName; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TypeName, value))
                    {
                        Entity.TypeName = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => TypeName);                        
                }
            }
        }

        public string CategoryName
        {
            get 
            { 
                return Entity == null ? null : Entity.CategoryName; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CategoryName, value))
                    {
                        Entity.CategoryName = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => CategoryName);                        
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
                                                                    
                    // Same order as the other setters: the entity is updated before the
                    // notification, so handlers that read NameOfChange see the new value.
                    RaisePropertyChanged(() => NameOfChange);                        
                }
            }
        }

		
	}
}
