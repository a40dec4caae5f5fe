/*
 * Wraps a CharterCruiseRequest entity so a view can bind to its start and end dates. Each setter
 * writes through to the entity and calls AddConditionalIsDirty only on a real change.
 */
using System; 
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.VoyageReporting;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class CharterCruiseRequestViewModel : BaseEntityWrapper<CharterCruiseRequest>
    {
        
        public DateTime StartDate 
		{
			get
			{
				// With no entity, or a null date, the getter yields default(DateTime) rather than
				// null.
				return Entity?.StartDate ?? new DateTime();
			}
			set
			{
				if(Entity != null)
				{       
					if(!object.Equals(Entity.StartDate,  value))
					{
						Entity.StartDate = value; 
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged(() => StartDate );
				}
			}
		}
		
		
		
		public DateTime EndDate 
		{
			get
			{
				return Entity?.EndDate ?? new DateTime();
			}
			set
			{
				if(Entity != null)
				{       
					if(!object.Equals(Entity.EndDate,  value))
					{
						Entity.EndDate = value; 
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged(() => EndDate );
				}
			}
		}
		
		
		
    }
}
