using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <inheritdoc />
	public partial class SireInspectionSaveParametersViewModel : BaseEntityWrapper<SireInspectionSaveParameters>
	{
		#region Entity wrapped properties
		/// <summary> An additional constructed property of the Entity SireInspectionSaveParameters<br/><br/>This property is an addition constructed from the fields available in the system database or custom properties.</summary>
		/// <value>Property Name: DocumentKey<br/>Property Type: String</value>
		public System.String DocumentKey
		{
			get
			{
				return Entity?.DocumentKey;
			}
			set
			{
				if(Entity != null) 
				{
					// Strings compare exactly by content and case. A null and an empty key are
					// different, so replacing one with the other counts as an edit.
					if(!object.Equals(Entity.DocumentKey, value))
					{
						Entity.DocumentKey = value;
						AddConditionalIsDirty();
					}

					// The notification is raised on every set that has an entity, so listeners
					// must not treat it as proof of an edit. The dirty state is the signal for
					// that.
					RaisePropertyChanged(() => DocumentKey);
				}
			}
		}
		/// <summary> An additional constructed property of the Entity SireInspectionSaveParameters<br/><br/>This property is an addition constructed from the fields available in the system database or custom properties.</summary>
		/// <value>Property Name: DocumentType<br/>Property Type: String</value>
		public System.String DocumentType
		{
			get
			{
				return Entity?.DocumentType;
			}
			set
			{
				if(Entity != null) 
				{
					if(!object.Equals(Entity.DocumentType, value))
					{
						Entity.DocumentType = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => DocumentType);
				}
			}
		}
		/// <summary> An additional constructed property of the Entity SireInspectionSaveParameters<br/><br/>This property is an addition constructed from the fields available in the system database or custom properties.</summary>
		/// <value>Property Name: VesselType<br/>Property Type: Int32</value>
		public System.Int32 VesselType
		{
			get
			{
				// With no entity, 0 is returned, which is the same as a stored vessel type of 0.
				return Entity?.VesselType ?? default(System.Int32);
			}
			set
			{
				if(Entity != null) 
				{
					if(!object.Equals(Entity.VesselType, value))
					{
						Entity.VesselType = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => VesselType);
				}
			}
		}
		/// <summary> An additional constructed property of the Entity SireInspectionSaveParameters<br/><br/>This property is an addition constructed from the fields available in the system database or custom properties.</summary>
		/// <value>Property Name: VesselId<br/>Property Type: String</value>
		public System.String VesselId
		{
			get
			{
				return Entity?.VesselId;
			}
			set
			{
				if(Entity != null) 
				{
					if(!object.Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => VesselId);
				}
			}
		}
		/// <summary> An additional constructed property of the Entity SireInspectionSaveParameters<br/><br/>This property is an addition constructed from the fields available in the system database or custom properties.</summary>
		/// <value>Property Name: CompanyId<br/>Property Type: String</value>
		public System.String CompanyId
		{
			get
			{
				return Entity?.CompanyId;
			}
			set
			{
				if(Entity != null) 
				{
					if(!object.Equals(Entity.CompanyId, value))
					{
						Entity.CompanyId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CompanyId);
				}
			}
		}
		/// <summary> An additional constructed property of the Entity SireInspectionSaveParameters<br/><br/>This property is an addition constructed from the fields available in the system database or custom properties.</summary>
		/// <value>Property Name: PortId<br/>Property Type: String</value>
		public System.String PortId
		{
			get
			{
				return Entity?.PortId;
			}
			set
			{
				if(Entity != null) 
				{
					// PortId and PortName are separate fields. Changing one leaves the other
					// untouched, so both must be set for them to agree.
					if(!object.Equals(Entity.PortId, value))
					{
						Entity.PortId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => PortId);
				}
			}
		}
		/// <summary> An additional constructed property of the Entity SireInspectionSaveParameters<br/><br/>This property is an addition constructed from the fields available in the system database or custom properties.</summary>
		/// <value>Property Name: SireStatusId<br/>Property Type: String</value>
		public System.String SireStatusId
		{
			get
			{
				return Entity?.SireStatusId;
			}
			set
			{
				if(Entity != null) 
				{
					// SireStatusId and SireStatus are likewise independent. Setting the id does
					// not refresh the status text shown next to it.
					if(!object.Equals(Entity.SireStatusId, value))
					{
						Entity.SireStatusId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SireStatusId);
				}
			}
		}
		/// <summary> An additional constructed property of the Entity SireInspectionSaveParameters<br/><br/>This property is an addition constructed from the fields available in the system database or custom properties.</summary>
		/// <value>Property Name: SireStatus<br/>Property Type: String</value>
		public System.String SireStatus
		{
			get
			{
				return Entity?.SireStatus;
			}
			set
			{
				if(Entity != null) 
				{
					if(!object.Equals(Entity.SireStatus, value))
					{
						Entity.SireStatus = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SireStatus);
				}
			}
		}
		/// <summary> An additional constructed property of the Entity SireInspectionSaveParameters<br/><br/>This property is an addition constructed from the fields available in the system database or custom properties.</summary>
		/// <value>Property Name: InspectorSurname<br/>Property Type: String</value>
		public System.String InspectorSurname
		{
			get
			{
				return Entity?.InspectorSurname;
			}
			set
			{
				if(Entity != null) 
				{
					// Surname and forename are stored as given, with no trimming. Added whitespace
					// is a change and marks the record as dirty.
					if(!object.Equals(Entity.InspectorSurname, value))
					{
						Entity.InspectorSurname = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => InspectorSurname);
				}
			}
		}
		/// <summary> An additional constructed property of the Entity SireInspectionSaveParameters<br/><br/>This property is an addition constructed from the fields available in the system database or custom properties.</summary>
		/// <value>Property Name: InspectorForename<br/>Property Type: String</value>
		public System.String InspectorForename
		{
			get
			{
				return Entity?.InspectorForename;
			}
			set
			{
				if(Entity != null) 
				{
					if(!object.Equals(Entity.InspectorForename, value))
					{
						Entity.InspectorForename = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => InspectorForename);
				}
			}
		}
		/// <summary> An additional constructed property of the Entity SireInspectionSaveParameters<br/><br/>This property is an addition constructed from the fields available in the system database or custom properties.</summary>
		/// <value>Property Name: SiaId<br/>Property Type: String</value>
		public System.String SiaId
		{
			get
			{
				return Entity?.SiaId;
			}
			set
			{
				if(Entity != null) 
				{
					if(!object.Equals(Entity.SiaId, value))
					{
						Entity.SiaId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SiaId);
				}
			}
		}
		/// <summary> An additional constructed property of the Entity SireInspectionSaveParameters<br/><br/>This property is an addition constructed from the fields available in the system database or custom properties.</summary>
		/// <value>Property Name: CargoTypeId<br/>Property Type: String</value>
		public System.String CargoTypeId
		{
			get
			{
				return Entity?.CargoTypeId;
			}
			set
			{
				if(Entity != null) 
				{
					if(!object.Equals(Entity.CargoTypeId, value))
					{
						// The cargo type id is compared exactly. Nothing here checks it against
						// VesselType, and each field is marked dirty on its own.
						Entity.CargoTypeId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CargoTypeId);
				}
			}
		}
		/// <summary> An additional constructed property of the Entity SireInspectionSaveParameters<br/><br/>This property is an addition constructed from the fields available in the system database or custom properties.</summary>
		/// <value>Property Name: PortName<br/>Property Type: String</value>
		public System.String PortName
		{
			get
			{
				return Entity?.PortName;
			}
			set
			{
				if(Entity != null) 
				{
					if(!object.Equals(Entity.PortName, value))
					{
						Entity.PortName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => PortName);
				}
			}
		}
		#endregion
		#region Class Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="SireInspectionSaveParametersViewModel"/> class.
		/// </summary>
        public SireInspectionSaveParametersViewModel(SireInspectionSaveParameters entity, INavigationContext context) : this(entity, context, true) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="SireInspectionSaveParametersViewModel"/> class.
		/// </summary>
		public SireInspectionSaveParametersViewModel(SireInspectionSaveParameters entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        
		/// <summary>
		/// Initializes a new instance of the <see cref="SireInspectionSaveParametersViewModel"/> class.
		/// </summary>
        public SireInspectionSaveParametersViewModel(INavigationContext context) : this(context, true) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="SireInspectionSaveParametersViewModel"/> class.
		/// </summary>
        public SireInspectionSaveParametersViewModel(INavigationContext context,bool isStartMarkingDirty) : base(new SireInspectionSaveParameters(), context, true, isStartMarkingDirty, true)
        {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="SireInspectionSaveParametersViewModel"/> class.
		/// </summary>
        public SireInspectionSaveParametersViewModel() { }
		#endregion

    }
}
