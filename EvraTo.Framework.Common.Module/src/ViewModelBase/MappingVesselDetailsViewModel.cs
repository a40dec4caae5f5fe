/*
 * Wraps a MappingVesselDetails entity for binding, adds a vessel age computed once at
 * construction, and keeps a selection flag that lives only in the view model. Both constructors
 * end in OnInitialised, which fills VesselAge from BuiltDate and seeds the selection from
 * IsMappedRecord without raising IsSelectedChanged. Entity-backed properties write through to the
 * wrapped entity and call AddConditionalIsDirty only on a real change, whereas IsSelected and
 * VesselAge never touch the entity. Callers choose between the IsSelected setter, which raises
 * IsSelectedChanged on a change, and SetIsSelectedInternally, which only refreshes bindings.
 * Cleanup detaches every IsSelectedChanged subscriber before the base cleanup runs.
 */
using System.Windows;
using EvraTo.Contracts.Models.Interfaces;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Models;
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Extensions;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PMSLibrary;

namespace EvraTo.Framework.Common.Module.ViewModelBase{
	/// <summary>
	/// Represents a ViewModel for a single MappingVesselDetails Instance.
	/// </summary>
	public partial class MappingVesselDetailsViewModel : BaseEntityWrapper<MappingVesselDetails>
	{
		/// <summary>
		/// The entity, context and isStartMarkingDirty go to the base wrapper along with two fixed
		/// flags. OnInitialised runs only after the base constructor, so the entity is in place
		/// when BuiltDate and IsMappedRecord are read.
		/// </summary>
		public MappingVesselDetailsViewModel(MappingVesselDetails entity, Services.INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		/// <summary>
		/// Passes true for isStartMarkingDirty, so both overloads finish through the same
		/// OnInitialised call.
		/// </summary>
		public MappingVesselDetailsViewModel(MappingVesselDetails entity, Services.INavigationContext context)
			: this(entity, context, true)
		{
		}

		/// <summary>
		/// Held only in the view model and never written to the entity; it starts null and
		/// OnInitialised replaces it with IsMappedRecord.
		/// </summary>
		private bool? _isSelected = null;
		/// <summary>
		/// Backing field for VesselAge, filled by OnInitialised and left null when BuiltDate is
		/// missing.
		/// </summary>
		private double? _vesselAge = null;
		/// <summary>
		/// Occurs when the value of the Is Selected property changes.
		/// </summary>
		public event EventHandler IsSelectedChanged;

		public string VesselId 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.VesselId : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.VesselId, value))
				 { 
					 this.Entity.VesselId=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>VesselId);
				}			
			}
		}

		public string VesselName 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.VesselName : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.VesselName, value))
				 { 
					 this.Entity.VesselName=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>VesselName);
				}			
			}
		}

		public string ImoNumber 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.ImoNumber : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.ImoNumber, value))
				 { 
					 this.Entity.ImoNumber=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>ImoNumber);
				}			
			}
		}

		public DateTime? BuiltDate 
		{ 
			get 
			{ 
				// Setting BuiltDate after construction updates the entity but does not recompute
				// VesselAge, which is calculated only in OnInitialised.
				return this.Entity!=null ? this.Entity.BuiltDate : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.BuiltDate, value))
				 { 
					 this.Entity.BuiltDate=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>BuiltDate);
				}			
			}
		}

		public string Size 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.Size : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.Size, value))
				 { 
					 this.Entity.Size=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>Size);
				}			
			}
		}

		public string VesselType 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.VesselType : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.VesselType, value))
				 { 
					 this.Entity.VesselType=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>VesselType);
				}			
			}
		}

		public int? TotalRecords 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.TotalRecords : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.TotalRecords, value))
				 { 
					 this.Entity.TotalRecords=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>TotalRecords);
				}			
			}
		}

		public string OfficeName 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.OfficeName : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.OfficeName, value))
				 { 
					 this.Entity.OfficeName=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>OfficeName);
				}			
			}
		}

		public string GroupName 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.GroupName : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.GroupName, value))
				 { 
					 this.Entity.GroupName=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>GroupName);
				}			
			}
		}

		public string ClientName 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.ClientName : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.ClientName, value))
				 { 
					 this.Entity.ClientName=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>ClientName);
				}			
			}
		}

		public string Flag 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.Flag : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.Flag, value))
				 { 
					 this.Entity.Flag=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>Flag);
				}			
			}
		}

		public int? OnBoardCount 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.OnBoardCount : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.OnBoardCount, value))
				 { 
					 this.Entity.OnBoardCount=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>OnBoardCount);
				}			
			}
		}

		public string VtyId 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.VtyId : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.VtyId, value))
				 { 
					 this.Entity.VtyId=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>VtyId);
				}			
			}
		}

		public string VesGenTypeId 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.VesGenTypeId : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.VesGenTypeId, value))
				 { 
					 this.Entity.VesGenTypeId=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>VesGenTypeId);
				}			
			}
		}

		public string VesGeTypeDescription 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.VesGeTypeDescription : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.VesGeTypeDescription, value))
				 { 
					 this.Entity.VesGeTypeDescription=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>VesGeTypeDescription);
				}			
			}
		}

		public string Country 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.Country : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.Country, value))
				 { 
					 this.Entity.Country=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>Country);
				}			
			}
		}

		public string GroupId 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.GroupId : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.GroupId, value))
				 { 
					 this.Entity.GroupId=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>GroupId);
				}			
			}
		}

		public string DimensionId 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.DimensionId : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.DimensionId, value))
				 { 
					 this.Entity.DimensionId=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>DimensionId);
				}			
			}
		}

		public string OfficeId 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.OfficeId : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.OfficeId, value))
				 { 
					 this.Entity.OfficeId=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>OfficeId);
				}			
			}
		}

		public string FleetId 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.FleetId : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.FleetId, value))
				 { 
					 this.Entity.FleetId=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>FleetId);
				}			
			}
		}

		public string FleetName 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.FleetName : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.FleetName, value))
				 { 
					 this.Entity.FleetName=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>FleetName);
				}			
			}
		}

		public string ClientId 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.ClientId : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.ClientId, value))
				 { 
					 this.Entity.ClientId=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>ClientId);
				}			
			}
		}

		public string ClientFleetId 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.ClientFleetId : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.ClientFleetId, value))
				 { 
					 this.Entity.ClientFleetId=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>ClientFleetId);
				}			
			}
		}

		public string ClientFleetName 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.ClientFleetName : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.ClientFleetName, value))
				 { 
					 this.Entity.ClientFleetName=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>ClientFleetName);
				}			
			}
		}

		public bool IsMappedRecord 
		{ 
			get 
			{ 
				// Unlike the nullable getters, this falls back to false without an entity, because
				// the property is a plain bool.
				return this.Entity!=null ? this.Entity.IsMappedRecord : false; 
			} 
			set 
			{

				 // Changing IsMappedRecord after construction does not move IsSelected; the two
				 // are linked only by the copy made in OnInitialised.
				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.IsMappedRecord, value))
				 { 
					 this.Entity.IsMappedRecord=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>IsMappedRecord);
				}			
			}
		}

		private void OnInitialised()
		{
			// Days divided by 365.25 spreads leap days over the year, and the result is floored
			// to the whole years completed. For example, 3,470 days gives 9.50, which becomes 9,
			// and 1,100 days gives 3.01, which becomes 3. A missing BuiltDate leaves the age null.
			VesselAge = !BuiltDate.HasValue ? null : Convert.ToInt16(Math.Floor((DateTime.Now - Convert.ToDateTime(BuiltDate)).Days/365.25));
			// The backing field is set directly, bypassing the setter's change check and
			// IsSelectedChanged, and the notification below refreshes bindings to the seeded
			// value.
			_isSelected = IsMappedRecord;
			RaisePropertyChanged(()=>IsSelected);
		}		

		/// <summary>
		/// Gets a vessel age in years and string format.
		/// </summary>
		public string VesselAgeStringFormatted
		{ 
			get
			{
				// N0 prints the age with no decimals and the current culture's group separator,
				// and the plural s is added only when the age exceeds 1. For example, 9 gives "9
				// years", while 1 gives "1 year" and 0 gives "0 year". A null age yields an empty
				// string.
				return VesselAge==null ? string.Empty : VesselAge.Value.ToString("N0")+" year"+(VesselAge > 1 ? "s" : string.Empty);
			}
		}

		/// <summary>
		/// Gets or sets whether the vessel is selected; a change raises IsSelectedChanged.
		/// </summary>
		public new bool? IsSelected
		{
			get
			{
				return _isSelected;
			}
			set
			{
				// The comparison is on bool?, so moving from null to false counts as a change and
				// raises both notifications, while assigning the current value does nothing.
				if (_isSelected != value)
				{
					_isSelected = value;
					RaisePropertyChanged(()=>IsSelected);
					// The field is updated before either notification, so bindings and
					// IsSelectedChanged handlers both read the new value.
					RaiseIsSelectedChanged();
				}
			}
		}

		/// <summary>
		/// Sets the Is Selected value without raising the IsSelectedChanged event.
		/// </summary>
		public void SetIsSelectedInternally(bool isSelected)
		{
			 // Unlike the setter, this skips the equality check and IsSelectedChanged, so bindings
			 // refresh even when the value is unchanged. Selection set through this method from
			 // inside an IsSelectedChanged handler does not raise the event again.
			 this._isSelected = isSelected;
			 RaisePropertyChanged(()=>IsSelected);     
		} 

		/// <summary>
		/// Raises the IsSelectedChanged event.
		/// </summary>
		private void RaiseIsSelectedChanged()
		{
			if (IsSelectedChanged != null)
			{
			   // Handlers receive this view model as sender and EventArgs.Empty, so they must read
			   // IsSelected themselves to learn the new value.
			   IsSelectedChanged(this, System.EventArgs.Empty);
			}
		}      
		
		/// <summary>
		/// Occurs when the Viewmodel is Cleaned up.
		/// </summary>
		public override void Cleanup()
		{
			if (IsSelectedChanged != null)
			{
				// GetInvocationList returns a separate array, so removing handlers while looping
				// over it is allowed; each subscriber is removed individually before the field is
				// nulled.
				foreach (EventHandler handler in IsSelectedChanged.GetInvocationList())
				{
					IsSelectedChanged -= handler;
				}
				IsSelectedChanged = null;
			}
			// The base cleanup runs last, after this view model's own subscribers are released.
			base.Cleanup();
		}             		
        public double? VesselAge
        {
            get { return _vesselAge; }
            set
            {
                // Every assignment raises a notification, even an equal value, and the entity is
                // never marked dirty here because the age is not stored on it.
                _vesselAge = value;
                RaisePropertyChanged(() => VesselAge);
            }
        }
	}
}
