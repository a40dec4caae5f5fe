/*
 * Wraps a CheckForCargoAndBunkerEvent entity to expose its cargo-detail and bunker-detail flags as
 * bindable nullable properties. Both properties read and write through to the entity.
 */
using System; 
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.VoyageReporting;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class CheckForCargoAndBunkerEventViewModel : BaseEntityWrapper<CheckForCargoAndBunkerEvent>
    {
        
        public bool? CheckCargoDetailRequired 
		{
			get
			{
			   
				// Returns null both when no entity is set and when the flag itself is null.
				return Entity?.CheckCargoDetailRequired;
			}
			set
			{
				if(Entity != null)
				{       
					if(!object.Equals(Entity.CheckCargoDetailRequired,  value))
					{
						Entity.CheckCargoDetailRequired = value; 
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged(() => CheckCargoDetailRequired );
				}
			}
		}
		
		
		
		public bool? CheckBunkerDetailRequired 
		{
			get
			{
			   
				return Entity?.CheckBunkerDetailRequired;
			}
			set
			{
				if(Entity != null)
				{       
					// The flag has three states, so changing it from null to false counts as a
					// change.
					if(!object.Equals(Entity.CheckBunkerDetailRequired,  value))
					{
						Entity.CheckBunkerDetailRequired = value; 
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged(() => CheckBunkerDetailRequired );
				}
			}
		}
		
		
		
    }
}
