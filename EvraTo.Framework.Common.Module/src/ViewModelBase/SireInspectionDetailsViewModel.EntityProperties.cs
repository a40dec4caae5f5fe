using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <inheritdoc />
	public partial class SireInspectionDetailsViewModel : BaseEntityWrapper<SireInspectionDetails>
	{

		#region Entity wrapped properties
		/// <summary> An additional constructed property of the Entity SireInspectionDetails<br/><br/>This property is an addition constructed from the fields available in the system database or custom properties.</summary>
		/// <value>Property Name: InspectionCompany<br/>Property Type: String</value>
		public System.String InspectionCompany
		{
			get
			{
				return Entity?.InspectionCompany;
			}
			set
			{
				if(Entity != null) 
				{
					// InspectionCompany and InspectionCompanyId are stored separately. Setting the
					// name leaves the id as it was, so callers must keep the two in step.
					if(!object.Equals(Entity.InspectionCompany, value))
					{
						Entity.InspectionCompany = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => InspectionCompany);
				}
			}
		}
		/// <summary> An additional constructed property of the Entity SireInspectionDetails<br/><br/>This property is an addition constructed from the fields available in the system database or custom properties.</summary>
		/// <value>Property Name: InspectionCompanyId<br/>Property Type: String</value>
		public System.String InspectionCompanyId
		{
			get
			{
				return Entity?.InspectionCompanyId;
			}
			set
			{
				if(Entity != null) 
				{
					// A null id and an empty id are different under object.Equals, so replacing
					// one with the other marks the record as edited.
					if(!object.Equals(Entity.InspectionCompanyId, value))
					{
						Entity.InspectionCompanyId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => InspectionCompanyId);
				}
			}
		}
		/// <summary> An additional constructed property of the Entity SireInspectionDetails<br/><br/>This property is an addition constructed from the fields available in the system database or custom properties.</summary>
		/// <value>Property Name: InspectionPort<br/>Property Type: String</value>
		public System.String InspectionPort
		{
			get
			{
				return Entity?.InspectionPort;
			}
			set
			{
				if(Entity != null) 
				{
					// Only the port text is stored here. No id is touched, so a changed port name
					// does not update any other field.
					if(!object.Equals(Entity.InspectionPort, value))
					{
						Entity.InspectionPort = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => InspectionPort);
				}
			}
		}
		/// <summary> An additional constructed property of the Entity SireInspectionDetails<br/><br/>This property is an addition constructed from the fields available in the system database or custom properties.</summary>
		/// <value>Property Name: VesselName<br/>Property Type: String</value>
		public System.String VesselName
		{
			get
			{
				return Entity?.VesselName;
			}
			set
			{
				if(Entity != null) 
				{
					if(!object.Equals(Entity.VesselName, value))
					{
						Entity.VesselName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => VesselName);
				}
			}
		}
		/// <summary> An additional constructed property of the Entity SireInspectionDetails<br/><br/>This property is an addition constructed from the fields available in the system database or custom properties.</summary>
		/// <value>Property Name: VesselImo<br/>Property Type: String</value>
		public System.String VesselImo
		{
			get
			{
				return Entity?.VesselImo;
			}
			set
			{
				if(Entity != null) 
				{
					// The comparison is exact, so an IMO entered with different spacing or case is
					// a new value and marks the record as edited.
					if(!object.Equals(Entity.VesselImo, value))
					{
						Entity.VesselImo = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => VesselImo);
				}
			}
		}
		/// <summary> An additional constructed property of the Entity SireInspectionDetails<br/><br/>This property is an addition constructed from the fields available in the system database or custom properties.</summary>
		/// <value>Property Name: SireId<br/>Property Type: String</value>
		public System.String SireId
		{
			get
			{
				return Entity?.SireId;
			}
			set
			{
				if(Entity != null) 
				{
					if(!object.Equals(Entity.SireId, value))
					{
						Entity.SireId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SireId);
				}
			}
		}
		/// <summary> An additional constructed property of the Entity SireInspectionDetails<br/><br/>This property is an addition constructed from the fields available in the system database or custom properties.</summary>
		/// <value>Property Name: MatchedId<br/>Property Type: String</value>
		public System.String MatchedId
		{
			get
			{
				return Entity?.MatchedId;
			}
			set
			{
				if(Entity != null) 
				{
					if(!object.Equals(Entity.MatchedId, value))
					{
						Entity.MatchedId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => MatchedId);
				}
			}
		}
		/// <summary> An additional constructed property of the Entity SireInspectionDetails<br/><br/>This property is an addition constructed from the fields available in the system database or custom properties.</summary>
		/// <value>Property Name: Type<br/>Property Type: UInt16</value>
		public System.UInt16 Type
		{
			get
			{
				// Type is a UInt16 with a range of 0 to 65535. With no entity the getter falls
				// back to 0, which looks the same as a stored type of 0.
				return Entity?.Type ?? default(System.UInt16);
			}
			set
			{
				if(Entity != null) 
				{
					// Both sides are boxed and compared by number, so assigning the same number
					// again raises the notification without marking the record as dirty.
					if(!object.Equals(Entity.Type, value))
					{
						Entity.Type = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => Type);
				}
			}
		}
		/// <summary> An additional constructed property of the Entity SireInspectionDetails<br/><br/>This property is an addition constructed from the fields available in the system database or custom properties.</summary>
		/// <value>Property Name: SireOfficeId<br/>Property Type: String</value>
		public System.String SireOfficeId
		{
			get
			{
				return Entity?.SireOfficeId;
			}
			set
			{
				if(Entity != null) 
				{
					if(!object.Equals(Entity.SireOfficeId, value))
					{
						Entity.SireOfficeId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SireOfficeId);
				}
			}
		}
		#endregion
		#region Class Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="SireInspectionDetailsViewModel"/> class.
		/// </summary>
        public SireInspectionDetailsViewModel(SireInspectionDetails entity, INavigationContext context) : this(entity, context, true) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="SireInspectionDetailsViewModel"/> class.
		/// </summary>
		public SireInspectionDetailsViewModel(SireInspectionDetails entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        
		/// <summary>
		/// Initializes a new instance of the <see cref="SireInspectionDetailsViewModel"/> class.
		/// </summary>
        public SireInspectionDetailsViewModel(INavigationContext context) : this(context, true) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="SireInspectionDetailsViewModel"/> class.
		/// </summary>
        public SireInspectionDetailsViewModel(INavigationContext context,bool isStartMarkingDirty) : base(new SireInspectionDetails(), context, true, isStartMarkingDirty, true)
        {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="SireInspectionDetailsViewModel"/> class.
		/// </summary>
        public SireInspectionDetailsViewModel() { }
		#endregion

    }
}
