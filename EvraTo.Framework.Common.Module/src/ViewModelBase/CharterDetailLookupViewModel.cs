/*
 * Exposes a CharterDetailLookup entity as bindable nullable properties and builds a display
 * charter number from it. Each getter reads through to the entity and returns null while no entity
 * is set. Each setter writes back only while an entity exists. It calls AddConditionalIsDirty only
 * when object.Equals finds the new value different, but it calls RaisePropertyChanged on any write
 * made with an entity. OnInitialised builds AppendedCharterNumber from the reference number, or,
 * if that is blank, from the company, vessel, type, number and voyage parts.
 */
using System; 
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.VoyageReporting;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class CharterDetailLookupViewModel : BaseEntityWrapper<CharterDetailLookup>
    {
        #region Variables
		private string _apppendedCharterNumber;
		#endregion Variables
        
        
		public int? CharterVoyage 
		{
			get
			{
			   
				return Entity?.CharterVoyage;
			}
			set
			{
				// With no entity the assignment is dropped and no change notification is raised.
				if(Entity != null)
				{       
					// object.Equals compares the nullable values, so null against null counts as
					// equal and no change is recorded.
					if(!object.Equals(Entity.CharterVoyage,  value))
					{
						Entity.CharterVoyage = value; 
						AddConditionalIsDirty();
					}
                    // The notification sits outside the inequality check, so assigning the current
                    // value still raises it.
                    RaisePropertyChanged(() => CharterVoyage );
				}
			}
		}
		public DateTime? CharterStartDate 
		{
			get
			{
			   
				return Entity?.CharterStartDate;
			}
			set
			{
				if(Entity != null)
				{       
					if(!object.Equals(Entity.CharterStartDate,  value))
					{
						Entity.CharterStartDate = value; 
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged(() => CharterStartDate );
				}
			}
		}
		public DateTime? CharterEndDate 
		{
			get
			{
			   
				return Entity?.CharterEndDate;
			}
			set
			{
				if(Entity != null)
				{       
					if(!object.Equals(Entity.CharterEndDate,  value))
					{
						Entity.CharterEndDate = value; 
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged(() => CharterEndDate );
				}
			}
		}
		public DateTime? CpDate 
		{
			get
			{
			   
				return Entity?.CpDate;
			}
			set
			{
				if(Entity != null)
				{       
					if(!object.Equals(Entity.CpDate,  value))
					{
						Entity.CpDate = value; 
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged(() => CpDate );
				}
			}
		}
		public int? CrewCount 
		{
			get
			{
			   
				return Entity?.CrewCount;
			}
			set
			{
				if(Entity != null)
				{       
					if(!object.Equals(Entity.CrewCount,  value))
					{
						Entity.CrewCount = value; 
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged(() => CrewCount );
				}
			}
		}
		public int? PassengerCount 
		{
			get
			{
			   
				return Entity?.PassengerCount;
			}
			set
			{
				if(Entity != null)
				{       
					if(!object.Equals(Entity.PassengerCount,  value))
					{
						Entity.PassengerCount = value; 
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged(() => PassengerCount );
				}
			}
		}
		public int? SuperNumaries 
		{
			get
			{
			   
				return Entity?.SuperNumaries;
			}
			set
			{
				if(Entity != null)
				{       
					if(!object.Equals(Entity.SuperNumaries,  value))
					{
						Entity.SuperNumaries = value; 
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged(() => SuperNumaries );
				}
			}
		}
		public decimal? TotalDistance 
		{
			get
			{
			   
				return Entity?.TotalDistance;
			}
			set
			{
				if(Entity != null)
				{       
					if(!object.Equals(Entity.TotalDistance,  value))
					{
						Entity.TotalDistance = value; 
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged(() => TotalDistance );
				}
			}
		}
		public int? ProjectCrewCount 
		{
			get
			{
			   
				return Entity?.ProjectCrewCount;
			}
			set
			{
				if(Entity != null)
				{       
					if(!object.Equals(Entity.ProjectCrewCount,  value))
					{
						Entity.ProjectCrewCount = value; 
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged(() => ProjectCrewCount );
				}
			}
		}
		
        private void OnInitialised()
        {
            
            // A non-blank CharterRefNumber takes priority and becomes the whole appended number.
            if (!String.IsNullOrWhiteSpace(CharterRefNumber))
            {
                AppendedCharterNumber =$"{CharterRefNumber}";
            }
            else
            {   
                // Starts with CoyId, then adds each non-blank string part and the voyage if it has
                // a value, in fixed order, each with a leading slash. For CoyId 12, vessel V,
                // blank type, number 7 and voyage 3 the result is 12/V/7/3. With every part blank
                // it is just CoyId.
                AppendedCharterNumber =$"{CoyId}{(!String.IsNullOrWhiteSpace(CharterVessel)?$"/{CharterVessel}":"")}{(!String.IsNullOrWhiteSpace(CharterType)?$"/{CharterType}":"")}{(!String.IsNullOrWhiteSpace(CharterNumber)?$"/{CharterNumber}":"")}{(CharterVoyage.HasValue?$"/{CharterVoyage.ToString()}":"")}";
            }        
        }
    }
}
