/*
 * Exposes the fuel consumption and CO2 emission figures of a wrapped emission breakdown entity for
 * binding. Both read zero when no entity is wrapped, and both write through to the entity only
 * when one is present.
 */
using System.ComponentModel.DataAnnotations;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class EumrvEmissionBreakdownDetailViewModel : BaseEntityWrapper<EumrvEmissionBreakdownDetail>
	{
		#region Fields
		#endregion

		#region Properties
		public decimal FuelConsumption
		{
			get { return Entity == null ? default(decimal) : Entity.FuelConsumption; }
			set
			{
				if (Entity != null)
				{
					OnFuelConsumptionChanging(ref value);
					// Decimal equality ignores trailing zeros, so setting 5.00 over a stored 5.0
					// is no change: the entity keeps 5.0 and is not marked dirty, but the
					// notification below still fires.
					if (!Equals(Entity.FuelConsumption, value))
					{
						Entity.FuelConsumption = value;
						AddConditionalIsDirty();
						OnFuelConsumptionChanged();
					}
					RaisePropertyChanged(() => FuelConsumption);
				}
			}
		}
		public decimal CO2Emission
		{
			get { return Entity == null ? default(decimal) : Entity.CO2Emission; }
			set
			{
				if (Entity != null)
				{
					OnCO2EmissionChanging(ref value);
					if (!Equals(Entity.CO2Emission, value))
					{
						Entity.CO2Emission = value;
						AddConditionalIsDirty();
						OnCO2EmissionChanged();
					}
					RaisePropertyChanged(() => CO2Emission);
				}
			}
		}
		#endregion
	}
}
