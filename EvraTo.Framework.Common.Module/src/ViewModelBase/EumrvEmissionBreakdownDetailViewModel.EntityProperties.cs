using System;
using System.Linq.Expressions;

using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary> View model class for which a view can bind to.
	/// <br /><br />User defined properties available:
	/// <br />SalId
	/// <br />FuelConsumption
	/// <br />CO2Emission</summary>
	public partial class EumrvEmissionBreakdownDetailViewModel : BaseEntityWrapper<EumrvEmissionBreakdownDetail>
	{
		/// <summary> Property defined by the user.</summary>
		public System.String SalId
		{
			// Returns null while no entity is wrapped, so the view shows an empty identifier.
			get { return Entity != null ? Entity.SalId : null; }
			set
			{
				// Assigning before an entity exists is ignored.
				if (Entity != null)
				{
					// Runs first so that any adjustment it makes to value is what gets checked and
					// written.
					OnSalIdChanging(ref value);
					// Equal values skip the write, the dirty mark and OnSalIdChanged, but the
					// notification below still fires.
					if (!object.Equals(Entity.SalId, value))
					{
						Entity.SalId = value;
						AddConditionalIsDirty();
						OnSalIdChanged();
					}
					RaisePropertyChanged(() => SalId);
				}
			}
		}
		
		/// <summary>Constructor called from code, initialize with a known entity.</summary>
		/// <param name="entity">The entity to initialize the view model with.</param>
		/// <param name="context">The navigation context.</param>
		public EumrvEmissionBreakdownDetailViewModel(EumrvEmissionBreakdownDetail entity, INavigationContext context) : this(entity, context, true)
		{
		}
		
		/// <summary>Constructor.</summary>
		/// <param name="entity">The entity to initialize the view model with.</param>
		/// <param name="context">The navigation context.</param>
		/// <param name="isStartMarkingDirty">Set this to false to prevent the dirty flags getting set if a property changes.</param>
		public EumrvEmissionBreakdownDetailViewModel(EumrvEmissionBreakdownDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}
		
		/// <summary>Constructor called from code, if no instance is known yet. Allows marking the new instance as dirty (isNew = true).</summary>
		/// <param name="context">The navigation context.</param>
		public EumrvEmissionBreakdownDetailViewModel(INavigationContext context) : this(context, true)
		{
		}
		
		/// <summary>Constructor called from code, if no instance is known yet. Allows marking the new instance as dirty (isNew = true).</summary>
		/// <param name="context">The navigation context.</param>
		/// <param name="isStartMarkingDirty">When false, new items will not automatically be marked as dirty (new).</param>
		public EumrvEmissionBreakdownDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EumrvEmissionBreakdownDetail(), context, true, isStartMarkingDirty, true)
		{
			// A new entity gets OnCreated first, then the same OnInitialised that wrapped entities
			// get.
			OnCreated();
			OnInitialised();
		}
		
		/// <summary>Constructor called from code, if no instance is known yet, no context is known and new instances should not be marked dirty.</summary>
		public EumrvEmissionBreakdownDetailViewModel()
		{
		}
		
		/// <summary>Called when a new instance is created.</summary>
		private void OnCreated()
		{
		}
		
		/// <summary>Called when the view model is created or has been intialised with an entity.</summary>
		private void OnInitialised()
		{
		}

		private void OnCO2EmissionChanging(ref System.Decimal value)
		{
		}
		private void OnCO2EmissionChanged()
		{
		}
		private void OnFuelConsumptionChanging(ref System.Decimal value)
		{
		}
		private void OnFuelConsumptionChanged()
		{
		}
		private void OnSalIdChanging(ref System.String value)
		{
		}
		private void OnSalIdChanged()
		{
		}
	}
}
