using System;
using System.Linq;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Threading;
using SD.LLBLGen.Pro.ORMSupportClasses;

using EvraTo.Contracts;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary> View model class for which a view can bind to.
	/// <br /><br />User defined properties available:
	/// <br />AggregatedDetailPoint
	/// <br />AggregationValue</summary>
	public partial class EumrvVoyageAggregatedDetailViewModel : BaseEntityWrapper<EumrvVoyageAggregatedDetail>
	{
		/// <summary> Property defined by the user.</summary>
		public System.String AggregatedDetailPoint
		{
			// With no entity there is nothing to read, so bindings get null rather than an
			// exception.
			get { return Entity != null ? Entity.AggregatedDetailPoint : null; }
			set
			{
				// Without an entity the assigned value is dropped and no change notification is
				// raised.
				if (Entity != null)
				{
					// The hook runs before the comparison, so a value it rewrites is the one
					// compared and stored.
					OnAggregatedDetailPointChanging(ref value);
					if (!object.Equals(Entity.AggregatedDetailPoint, value))
					{
						Entity.AggregatedDetailPoint = value;
						// The dirty mark is requested only after a real change, so assigning the
						// current value adds none.
						AddConditionalIsDirty();
						OnAggregatedDetailPointChanged();
					}
					// Raised even when nothing changed, so a bound screen re-reads the value the
					// hook may have rewritten.
					RaisePropertyChanged(() => AggregatedDetailPoint);
				}
			}
		}
		
		/// <summary>Constructor called from code, initialize with a known entity.</summary>
        /// <param name="entity">The entity to initialize the view model with.</param>
        /// <param name="context">The navigation context.</param>
        public EumrvVoyageAggregatedDetailViewModel(EumrvVoyageAggregatedDetail entity, INavigationContext context) : this(entity, context, true)
		{
		}
		
		/// <summary>Constructor.</summary>
        /// <param name="entity">The entity to initialize the view model with.</param>
        /// <param name="context">The navigation context.</param>
        /// <param name="isStartMarkingDirty">Set this to false to prevent the dirty flags getting set if a property changes.</param>
		public EumrvVoyageAggregatedDetailViewModel(EumrvVoyageAggregatedDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}
		
		/// <summary>Constructor called from code, if no instance is known yet. Allows marking the new instance as dirty (isNew = true).</summary>
		/// <param name="context">The navigation context.</param>
		public EumrvVoyageAggregatedDetailViewModel(INavigationContext context) : this(context, true)
		{
		}				
		
		/// <summary>Constructor called from code, if no instance is known yet. Allows marking the new instance as dirty (isNew = true).</summary>
		/// <param name="context">The navigation context.</param>
		/// <param name="isStartMarkingDirty">When false, new items will not automatically be marked as dirty (new).</param>
		public EumrvVoyageAggregatedDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.EumrvVoyageAggregatedDetail(), context, true, isStartMarkingDirty, true)
		{
			// OnCreated runs only for a freshly built entity, and always before OnInitialised.
			OnCreated();
			OnInitialised();
		}
		
		/// <summary>Constructor called from code, if no instance is known yet, no context is known and new instances should not be marked dirty.</summary>
		public EumrvVoyageAggregatedDetailViewModel()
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

		private void OnAggregationValueChanging(ref System.Decimal value)
		{
		}
		private void OnAggregationValueChanged()
		{
		}
		private void OnAggregatedDetailPointChanging(ref System.String value)
		{
		}
		private void OnAggregatedDetailPointChanged()
		{
		}
	}
}
