/*
 * Binds the single aggregation value of a voyage aggregated detail entity, reading zero with no
 * entity and dropping writes until one is wrapped.
 */
using System.ComponentModel.DataAnnotations;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class EumrvVoyageAggregatedDetailViewModel : BaseEntityWrapper<EumrvVoyageAggregatedDetail>
	{
		#region Fields
		#endregion

		#region Properties
		public decimal AggregationValue
		{
			get { return Entity == null ? default(decimal) : Entity.AggregationValue; }
			set
			{
				if (Entity != null)
				{
					OnAggregationValueChanging(ref value);
					if (!Equals(Entity.AggregationValue, value))
					{
						Entity.AggregationValue = value;
						AddConditionalIsDirty();
						OnAggregationValueChanged();
					}
					// Raised even when the value was unchanged, so a binding re-reads the stored
					// figure after an adjusted or equal input.
					RaisePropertyChanged(() => AggregationValue);
				}
			}
		}
		#endregion
	}
}
