/*
 * Wraps a ChartererDetail entity to expose its loaded and ballast charter speeds and consumptions
 * as bindable doubles. Each getter returns 0 while no entity is set, so a view cannot tell a
 * missing entity from a zero value. Each setter writes to the entity only when one exists, and it
 * calls AddConditionalIsDirty only when the value actually differs. It calls RaisePropertyChanged
 * whenever an entity is present.
 */
using System; 
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class ChartererDetailViewModel : BaseEntityWrapper<ChartererDetail>
    { 
        
        
		public double CharterSpeedLoaded 
		{
			get
			{
			   
				return Entity != null ? Entity.CharterSpeedLoaded :0;
			}
			set
			{
				// Without an entity the value is discarded and no notification is raised.
				if(Entity != null)
				{       
					// The comparison uses object.Equals on boxed values, so assigning an equal
					// value skips AddConditionalIsDirty.
					if(!object.Equals(Entity.CharterSpeedLoaded,  value))
					{
						Entity.CharterSpeedLoaded = value; 
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged(() => CharterSpeedLoaded );
				}
			}
		}
		public double CharterSpeedBallast 
		{
			get
			{
			   
				return Entity != null ? Entity.CharterSpeedBallast :0;
			}
			set
			{
				if(Entity != null)
				{       
					if(!object.Equals(Entity.CharterSpeedBallast,  value))
					{
						Entity.CharterSpeedBallast = value; 
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged(() => CharterSpeedBallast );
				}
			}
		}
		public double CharterConsumptionLoaded 
		{
			get
			{
			   
				return Entity != null ? Entity.CharterConsumptionLoaded :0;
			}
			set
			{
				if(Entity != null)
				{       
					if(!object.Equals(Entity.CharterConsumptionLoaded,  value))
					{
						Entity.CharterConsumptionLoaded = value; 
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged(() => CharterConsumptionLoaded );
				}
			}
		}
		public double CharterConsumptionBallast 
		{
			get
			{
			   
				return Entity != null ? Entity.CharterConsumptionBallast :0;
			}
			set
			{
				if(Entity != null)
				{       
					if(!object.Equals(Entity.CharterConsumptionBallast,  value))
					{
						Entity.CharterConsumptionBallast = value; 
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged(() => CharterConsumptionBallast );
				}
			}
		}
		
    }
}
