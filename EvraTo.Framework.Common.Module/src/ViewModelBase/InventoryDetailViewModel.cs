/*
 * Adds the criticality flag and the stock-level figures of an InventoryDetail to the wrapper whose
 * string fields and constructors live in the other partial. All six properties are nullable, so
 * the getters pass null through both when the entity holds no value and when no entity is wrapped.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{

		/// <summary>
		/// Wraps InventoryDetail; each setter marks the item dirty only on a real change.
		/// </summary>
		public partial class InventoryDetailViewModel : BaseEntityWrapper<InventoryDetail>
		{
			/// <summary>
			/// Equals on two nullable bools treats null and false as different. Clearing a false
			/// flag to null therefore marks the entity dirty.
			/// </summary>
			public bool? IsCritical
			{
				get
			{
				return Entity?.IsCritical;
			}
			set
			{
				// With no entity the assignment is ignored and no notification is raised.
				if (Entity != null)
				{
					if (!Equals(Entity.IsCritical, value))
					{
						Entity.IsCritical = value;
						AddConditionalIsDirty();
					}
					// Raised even when the value is unchanged.
					RaisePropertyChanged(() => IsCritical);
				}
			}
			}
			/// <summary>
			/// Each stock figure is stored independently with no range or cross-field check. A
			/// negative number, or a minimum above ReorderLevel, is kept as given.
			/// </summary>
			public int? MinimumStock
			{
				get
			{
				return Entity?.MinimumStock;
			}
			set
			{
				if (Entity != null)
				{
					// Boxed comparison means null against 0 differs, so setting 0 on an empty
					// figure marks the entity dirty.
					if (!Equals(Entity.MinimumStock, value))
					{
						Entity.MinimumStock = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => MinimumStock);
				}
			}
			}
			public int? OperationalMinimumStock
			{
				get
			{
				return Entity?.OperationalMinimumStock;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.OperationalMinimumStock, value))
					{
						Entity.OperationalMinimumStock = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => OperationalMinimumStock);
				}
			}
			}
			/// <summary>
			/// Spelled RecommendedRob here, unlike RecommendedROB on the response wrapper.
			/// </summary>
			public int? RecommendedRob
			{
				get
			{
				return Entity?.RecommendedRob;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.RecommendedRob, value))
					{
						Entity.RecommendedRob = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RecommendedRob);
				}
			}
			}
			public int? TechnicalMinimumStock
			{
				get
			{
				return Entity?.TechnicalMinimumStock;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.TechnicalMinimumStock, value))
					{
						Entity.TechnicalMinimumStock = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TechnicalMinimumStock);
				}
			}
			}
			public int? ReorderLevel
			{
				get
			{
				return Entity?.ReorderLevel;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ReorderLevel, value))
					{
						Entity.ReorderLevel = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ReorderLevel);
				}
			}
			}
	}
}
