using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <inheritdoc />
	public partial class SireImportLogLightViewModel : BaseEntityWrapper<SireImportLogLight>
	{
		#region Entity wrapped properties
		/// <summary> The DocumentKey property of the Entity SireImportLogLight<br/><br/></summary>
		/// <remarks>Mapped on  table field: "SireImportLog.DocumentKey".<br/>Table field type characteristics (type, precision, scale, length): CHAR, 32, 0, 0.</remarks>
		/// <value>Property Name: DocumentKey<br/>Property Type: String</value>
		public System.String DocumentKey
		{
			// With no entity wrapped, this getter and every other reference-typed getter here
			// return null rather than throwing.
			get
			{
				return Entity?.DocumentKey;
			}
			// Every setter in this class follows one rule. An unchanged value still raises the
			// notification but leaves the dirty state alone, so a binding that writes back what it
			// just read does not mark the record as edited.
			set
			{
				// With no entity wrapped, the value is dropped and no notification is raised, so
				// the screen keeps showing null.
				if(Entity != null) 
				{
					// object.Equals compares string contents exactly, including case and trailing
					// spaces. A key that differs only by padding in this fixed-width CHAR(32)
					// column therefore counts as a change.
					if(!object.Equals(Entity.DocumentKey, value))
					{
						// The entity is written before the dirty mark and the notification, so any
						// handler that reads the property back already sees the new value.
						Entity.DocumentKey = value;
						AddConditionalIsDirty();
					}

					// This call sits outside the equality check, so it fires on every set while an
					// entity is wrapped, whether or not the value changed. The lambda takes the
					// name from the property itself, so a rename keeps the notification in step.
					RaisePropertyChanged(() => DocumentKey);
				}
			}
		}
		/// <summary> The Inspection property of the Entity SireImportLogLight<br/><br/></summary>
		/// <remarks>Mapped on  table field: "SireImportLog.Inspection".<br/>Table field type characteristics (type, precision, scale, length): TINYINT, 0, 0, 0.</remarks>
		/// <value>Property Name: Inspection<br/>Property Type: <see cref="EvraTo.Contracts.DtoClasses.SireImportLogLightTypes.Inspection" /></value>
		public EvraTo.Contracts.DtoClasses.SireImportLogLightTypes.Inspection Inspection
		{
			get
			{
				return Entity?.Inspection;
			}
			set
			{
				if(Entity != null) 
				{
					// Inspection must be a reference type, because the null-conditional getter
					// returns it as is. The comparison therefore uses its own Equals, and without
					// an override a different instance with equal contents is treated as a change.
					if(!object.Equals(Entity.Inspection, value))
					{
						Entity.Inspection = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => Inspection);
				}
			}
		}
		/// <summary> The UpdatedById property of the Entity SireImportLogLight<br/><br/></summary>
		/// <remarks>Mapped on  table field: "SireImportLog.UpdatedById".<br/>Table field type characteristics (type, precision, scale, length): CHAR, 32, 0, 0.</remarks>
		/// <value>Property Name: UpdatedById<br/>Property Type: String</value>
		public System.String UpdatedById
		{
			get
			{
				return Entity?.UpdatedById;
			}
			set
			{
				if(Entity != null) 
				{
					if(!object.Equals(Entity.UpdatedById, value))
					{
						Entity.UpdatedById = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => UpdatedById);
				}
			}
		}
		/// <summary> The VesId property of the Entity SireImportLogLight<br/><br/></summary>
		/// <remarks>Mapped on  table field: "SireImportLog.VesId".<br/>Table field type characteristics (type, precision, scale, length): CHAR, 32, 0, 0.</remarks>
		/// <value>Property Name: VesId<br/>Property Type: String</value>
		public System.String VesId
		{
			get
			{
				return Entity?.VesId;
			}
			set
			{
				if(Entity != null) 
				{
					if(!object.Equals(Entity.VesId, value))
					{
						Entity.VesId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => VesId);
				}
			}
		}
		/// <summary> The VesselName property of the Entity SireImportLogLight<br/><br/></summary>
		/// <remarks>Mapped on  table field: "SireImportLog.VesselName".<br/>Table field type characteristics (type, precision, scale, length): VARCHAR, 0, 0, 100.</remarks>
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
					// No length check is made here against the 100-character column. A longer name
					// is accepted and marked dirty like any other value.
					if(!object.Equals(Entity.VesselName, value))
					{
						Entity.VesselName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => VesselName);
				}
			}
		}
		/// <summary> The VstId property of the Entity SireImportLogLight<br/><br/></summary>
		/// <remarks>Mapped on  table field: "SireImportLog.VstId".<br/>Table field type characteristics (type, precision, scale, length): CHAR, 32, 0, 0.</remarks>
		/// <value>Property Name: VstId<br/>Property Type: String</value>
		public System.String VstId
		{
			get
			{
				return Entity?.VstId;
			}
			set
			{
				if(Entity != null) 
				{
					if(!object.Equals(Entity.VstId, value))
					{
						Entity.VstId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => VstId);
				}
			}
		}
		#endregion
		#region Class Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="SireImportLogLightViewModel"/> class.
		/// </summary>
        public SireImportLogLightViewModel(SireImportLogLight entity, INavigationContext context) : this(entity, context, true) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="SireImportLogLightViewModel"/> class.
		/// </summary>
		public SireImportLogLightViewModel(SireImportLogLight entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        
		/// <summary>
		/// Initializes a new instance of the <see cref="SireImportLogLightViewModel"/> class.
		/// </summary>
        public SireImportLogLightViewModel(INavigationContext context) : this(context, true) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="SireImportLogLightViewModel"/> class.
		/// </summary>
        public SireImportLogLightViewModel(INavigationContext context,bool isStartMarkingDirty) : base(new SireImportLogLight(), context, true, isStartMarkingDirty, true)
        {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="SireImportLogLightViewModel"/> class.
		/// </summary>
        public SireImportLogLightViewModel() { }
		#endregion

    }
}
