/*
 * Wraps a ClearCrewHoursRequest entity to expose its nullable SignOffDate as a bindable property.
 * Changes are written through to the entity, and AddConditionalIsDirty is called only when the
 * date differs.
 */
using System; 
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.WorkAndRest;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class ClearCrewHoursRequestViewModel : BaseEntityWrapper<ClearCrewHoursRequest>
    {
        
        
		public DateTime? SignOffDate 
		{
			get
			{
			   
				return Entity?.SignOffDate;
			}
			set
			{
				if(Entity != null)
				{       
					if(!object.Equals(Entity.SignOffDate,  value))
					{
						Entity.SignOffDate = value; 
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged(() => SignOffDate );
				}
			}
		}
		
		
		
    }
}
