/*
 * Wraps a client movement detail entity for data binding through seven properties, each of which
 * reads from and writes to the Entity held by the base class. Each setter first passes the value
 * by ref to an empty Changing hook, then compares it with the entity's current value; only a
 * different value is stored, after which AddConditionalIsDirty and the matching Changed hook run.
 * The property-changed notification follows whether or not anything was stored. A missing entity
 * makes getters return null or false and makes setters ignore the assignment. Two constructors
 * wrap a given entity, two build a new one, and a parameterless one defers to the base alone.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll
{
	using System;
	using System.Reflection;
	using SD.LLBLGen.Pro.ORMSupportClasses;	
	using EvraTo.Framework.Common.Model;
	using EvraTo.Framework.Common.Services;
	using EvraTo.Framework.Common.ViewModel;
	using System.Linq.Expressions;
	using System.Windows;
    using VSCG = EvraTo.Contracts.Custom.GrossPayroll;

	/// <summary />
	public partial class ClientMovementDetailViewModel : BaseEntityWrapper<VSCG.ClientMovementDetail>
	{	
	
		/// <summary />
		public string ClientMovementId
        {
			get
			{
				// Checking Entity first means a read never dereferences null; the string
				// properties report null when no entity is wrapped.
				if (Entity != null)
                {
					return Entity.ClientMovementId;
                }
				else
                {
					return null;
                }
			}
			set
			{
				// Nothing happens without an entity, not even a notification, so a bound control
				// keeps showing its old text.
				if (Entity != null)
				{
				    // The hook sees the incoming value by ref ahead of the comparison, so whatever
				    // it leaves in value is what gets compared and written.
				    OnClientMovementIdChanging(ref value);
					// Strings compare by content here, and null equals null: re-entering the same
					// identifier leaves the entity untouched and does not call
					// AddConditionalIsDirty.
					if(!object.Equals(Entity.ClientMovementId, value))
					{						
						Entity.ClientMovementId = value;
						AddConditionalIsDirty();
                        OnClientMovementIdChanged();
					}
					// Fires on every call that reaches this point, including ones where the value
					// matched and nothing was written.
					RaisePropertyChanged(() => ClientMovementId);
				}
			}
		}
		
		/// <summary />
		public string ClientId
        {
			get
			{
				if (Entity != null)
                {
					return Entity.ClientId;
                }
				else
                {
					return null;
                }
			}
			set
			{
				if (Entity != null)
				{
				    OnClientIdChanging(ref value);
					if(!object.Equals(Entity.ClientId, value))
					{						
						Entity.ClientId = value;
						AddConditionalIsDirty();
                        OnClientIdChanged();
					}
					RaisePropertyChanged(() => ClientId);
				}
			}
		}
		
		/// <summary />
		public string MovementTypeId
        {
			get
			{
				if (Entity != null)
                {
					return Entity.MovementTypeId;
                }
				else
                {
					return null;
                }
			}
			set
			{
				if (Entity != null)
				{
				    OnMovementTypeIdChanging(ref value);
					if(!object.Equals(Entity.MovementTypeId, value))
					{						
						Entity.MovementTypeId = value;
						AddConditionalIsDirty();
                        OnMovementTypeIdChanged();
					}
					RaisePropertyChanged(() => MovementTypeId);
				}
			}
		}
		
		/// <summary />
		public string MovementTypeDescription
        {
			get
			{
				if (Entity != null)
                {
					return Entity.MovementTypeDescription;
                }
				else
                {
					return null;
                }
			}
			set
			{
				if (Entity != null)
				{
				    OnMovementTypeDescriptionChanging(ref value);
					if(!object.Equals(Entity.MovementTypeDescription, value))
					{						
						Entity.MovementTypeDescription = value;
						AddConditionalIsDirty();
                        OnMovementTypeDescriptionChanged();
					}
					RaisePropertyChanged(() => MovementTypeDescription);
				}
			}
		}
		
		/// <summary />
		public string MovementSubTypeId
        {
			get
			{
				if (Entity != null)
                {
					return Entity.MovementSubTypeId;
                }
				else
                {
					return null;
                }
			}
			set
			{
				if (Entity != null)
				{
				    OnMovementSubTypeIdChanging(ref value);
					if(!object.Equals(Entity.MovementSubTypeId, value))
					{						
						Entity.MovementSubTypeId = value;
						AddConditionalIsDirty();
                        OnMovementSubTypeIdChanged();
					}
					RaisePropertyChanged(() => MovementSubTypeId);
				}
			}
		}
		
		/// <summary />
		public string MovementSubTypeDescription
        {
			get
			{
				if (Entity != null)
                {
					return Entity.MovementSubTypeDescription;
                }
				else
                {
					return null;
                }
			}
			set
			{
				if (Entity != null)
				{
				    OnMovementSubTypeDescriptionChanging(ref value);
					if(!object.Equals(Entity.MovementSubTypeDescription, value))
					{						
						Entity.MovementSubTypeDescription = value;
						AddConditionalIsDirty();
                        OnMovementSubTypeDescriptionChanged();
					}
					RaisePropertyChanged(() => MovementSubTypeDescription);
				}
			}
		}
		
		/// <summary />
		public bool IsCancelled
        {
			get
			{
				if (Entity != null)
                {
					return Entity.IsCancelled;
                }
				else
                {
					// Returns false when no entity exists, the same answer as an entity that is
					// not cancelled.
					return default(bool);
                }
			}
			set
			{
				if (Entity != null)
				{
				    OnIsCancelledChanging(ref value);
					// The bools are boxed but compared by value, so setting false over a stored
					// false skips the write and the dirty call while still raising the
					// notification.
					if(!object.Equals(Entity.IsCancelled, value))
					{						
						Entity.IsCancelled = value;
						AddConditionalIsDirty();
                        OnIsCancelledChanged();
					}
					RaisePropertyChanged(() => IsCancelled);
				}
			}
		}
		
	
		/// <summary>
		/// Supplies true for isStartMarkingDirty and forwards to the three-argument constructor.
		/// </summary>
		public ClientMovementDetailViewModel(VSCG.ClientMovementDetail entity, INavigationContext context) : this(entity, context, true)
		{				
		}
		
		/// <summary>
		/// Hands the caller's entity to the base with false as the third argument, in contrast to
		/// the true used when a new entity is created.
		/// </summary>
		public ClientMovementDetailViewModel(VSCG.ClientMovementDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();	
		}
		
		
		public ClientMovementDetailViewModel(INavigationContext context) : this(context, true)
		{
		}
		
		/// <summary>
		/// Builds a new ClientMovementDetail for the base, then calls OnCreated followed by
		/// OnInitialised, the only path where OnCreated runs.
		/// </summary>
		public ClientMovementDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VSCG.ClientMovementDetail(), context, true, isStartMarkingDirty, true)
		{
			OnCreated();	
			OnInitialised();	
		}
		
		/// <summary>
		/// Skips both OnCreated and OnInitialised, leaving setup entirely to the parameterless base
		/// constructor.
		/// </summary>
		public ClientMovementDetailViewModel() : base()
		{
		}

        
		private void OnInitialised()
        {
        }

	     private void OnCreated() { }

             /// <summary>
             /// All hooks here are empty, so each setter behaves as plain compare, store, mark and
             /// notify; a Changing hook given a body could coerce the ref value, for example
             /// trimming text, before the comparison decides whether anything changes.
             /// </summary>
             private void OnIsCancelledChanged() { }
             private void OnIsCancelledChanging(ref bool value) { }
             private void OnMovementTypeDescriptionChanged() { }
             private void OnMovementTypeDescriptionChanging(ref string value) { }
             private void OnMovementTypeIdChanged() { }
             private void OnMovementTypeIdChanging(ref string value) { }
             private void OnClientIdChanged() { }
             private void OnClientIdChanging(ref string value) { }
             private void OnClientMovementIdChanged() { }
             private void OnClientMovementIdChanging(ref string value) { }
             private void OnMovementSubTypeIdChanging(ref string value) { }
             private void OnMovementSubTypeIdChanged() { }
             private void OnMovementSubTypeDescriptionChanging(ref string value) { }
             private void OnMovementSubTypeDescriptionChanged() { }
             private void OnPayRatioChanging(ref decimal? value) { }
             private void OnPayRatioChanged() { }
             private void OnLeaveRatioChanging(ref decimal? value) { }
             private void OnLeaveRatioChanged() { }
    }
}
