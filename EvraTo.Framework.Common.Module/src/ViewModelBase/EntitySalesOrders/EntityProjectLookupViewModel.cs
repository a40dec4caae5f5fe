/*
 * Exposes four string fields of a project lookup search response as bindable properties, with
 * partial-method hooks around each change. A setter first lets its Changing hook rewrite the
 * incoming value by reference. It then compares the result with the stored value and, only on a
 * real change, stores it, calls AddConditionalIsDirty and runs the Changed hook. Finally it raises
 * the property notification. Constructors that wrap a supplied response run OnInitialised, those
 * that create a new response run OnCreated and then OnInitialised, and the parameterless one runs
 * neither.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.SalesOrder;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
	public partial class EntityProjectLookupViewModel : BaseEntityWrapper<EntityProjectLookupSearchResponse>
	{
		public System.String SopId
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.SopId;
				}
				return default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					// The hook runs before the comparison, so an adjusted value that equals the
					// stored one is not a change; for example, if the hook turned " X" into "X"
					// while "X" was already stored, nothing is marked dirty.
					OnSopIdChanging(ref value);
					if(!object.Equals(Entity.SopId, value))
					{
						Entity.SopId = value;
						AddConditionalIsDirty();
						// Runs after the entity already holds the new value and dirty marking has
						// been applied, so the hook sees the updated state.
						OnSopIdChanged();
					}
					RaisePropertyChanged(() => SopId);
				}
			}
		}
		
		public System.String CoyId
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.CoyId;
				}
				return default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					OnCoyIdChanging(ref value);
					if(!object.Equals(Entity.CoyId, value))
					{
						Entity.CoyId = value;
						AddConditionalIsDirty();
						OnCoyIdChanged();
					}
					RaisePropertyChanged(() => CoyId);
				}
			}
		}
		
		public System.String SopCode
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.SopCode;
				}
				return default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					OnSopCodeChanging(ref value);
					if(!object.Equals(Entity.SopCode, value))
					{
						Entity.SopCode = value;
						AddConditionalIsDirty();
						OnSopCodeChanged();
					}
					RaisePropertyChanged(() => SopCode);
				}
			}
		}
		
		public System.String SopDesc
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.SopDesc;
				}
				return default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					OnSopDescChanging(ref value);
					if(!object.Equals(Entity.SopDesc, value))
					{
						Entity.SopDesc = value;
						AddConditionalIsDirty();
						OnSopDescChanged();
					}
					RaisePropertyChanged(() => SopDesc);
				}
			}
		}
		

		public EntityProjectLookupViewModel(EntityProjectLookupSearchResponse entity,
            INavigationContext context)
            : this(entity, context, true)
        {
		}
		
		public EntityProjectLookupViewModel(EntityProjectLookupSearchResponse entity,
            INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
			// Runs after the base constructor has taken the entity, so the hook can read the
			// wrapped response.
			OnInitialised();
		}
		
		public EntityProjectLookupViewModel(INavigationContext context) :
			this(context, true)
        {
		}
		
		public EntityProjectLookupViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntityProjectLookupSearchResponse(), context, true, isStartMarkingDirty, true)
        {
			// OnCreated runs only for a newly created response, before the OnInitialised step it
			// shares with the wrapping constructor.
			OnCreated();
			OnInitialised();
		}
		
		public EntityProjectLookupViewModel() : base()
		{
		}

		/// <summary>
		/// A partial method with no implementing declaration is removed together with its calls, so
		/// each hook below does nothing unless another part of this class implements it.
		/// </summary>
		partial void OnCreated();
	
		partial void OnInitialised();

        partial void OnSopIdChanged();

        /// <summary>
        /// Taking the value by ref lets an implementation replace what the setter compares and
        /// stores.
        /// </summary>
        partial void OnSopIdChanging(ref System.String value);
        partial void OnCoyIdChanged();

        partial void OnCoyIdChanging(ref System.String value);
        partial void OnSopCodeChanged();

        partial void OnSopCodeChanging(ref System.String value);
        partial void OnSopDescChanged();

        partial void OnSopDescChanging(ref System.String value);
    }
}
