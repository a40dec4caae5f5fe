/*
 * Exposes a SeaWasteDischargeTypeRequest entity's country and position fields as bindable
 * properties that read from and write into the wrapped Entity. Reads fall back to null or 0.0 when
 * there is no entity, and writes are ignored in that case. A write that changes the stored value
 * calls AddConditionalIsDirty before the change notification, which is raised for every write on a
 * present entity.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement.Map ; 


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class SeaWasteDischargeTypeRequestViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.EnvironmentalManagement.Map.SeaWasteDischargeTypeRequest>
	{
		#region Custom Properties

		#region CountryId

		public string CountryId
		{
			get { return Entity == null ? default(string) : Entity.CountryId ; } 
			set 
			{
				if (Entity != null)
				{
                    if (!Object.Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        this.AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.CountryId);
				}
			}
		}
		#endregion 

		#region Latitude

		public double Latitude
		{
			get { return Entity == null ? default(double) : Entity.Latitude ; } 
			set 
			{
				if (Entity != null)
				{
                    // The doubles are boxed and compared with Double.Equals, so writing 12.5 over
                    // 12.5 leaves the dirty state untouched. NaN over NaN also counts as equal,
                    // unlike with the == operator.
                    if (!Object.Equals(Entity.Latitude, value))
                    {
                        Entity.Latitude = value;
                        this.AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.Latitude);
				}
			}
		}
		#endregion 

		#region Longitude

		public double Longitude
		{
			get { return Entity == null ? default(double) : Entity.Longitude ; } 
			set 
			{
				if (Entity != null)
				{
                    if (!Object.Equals(Entity.Longitude, value))
                    {
                        Entity.Longitude = value;
                        this.AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.Longitude);
				}
			}
		}
		#endregion 

		#region Distance

		public double Distance
		{
			// Without an entity this returns 0.0, which a caller cannot tell apart from a real
			// zero distance.
			get { return Entity == null ? default(double) : Entity.Distance ; } 
			set 
			{
				if (Entity != null)
				{
                    if (!Object.Equals(Entity.Distance, value))
                    {
                        Entity.Distance = value;
                        this.AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.Distance);
				}
			}
		}
		#endregion 

		#endregion Custom Properties
	}
}
