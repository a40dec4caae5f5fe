using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <inheritdoc />
	public partial class SireUploadLogViewModel : BaseEntityWrapper<SireUploadLog>
	{
		#region Entity wrapped properties
		/// <summary> An additional constructed property of the Entity SireUploadLog<br/><br/>This property is an addition constructed from the fields available in the system database or custom properties.</summary>
		/// <value>Property Name: Findings<br/>Property Type: Int32</value>
		public System.Int32 Findings
		{
			get
			{
				// Without an entity this returns 0, the same value as a log that has no findings.
				return Entity?.Findings ?? default(System.Int32);
			}
			set
			{
				if(Entity != null) 
				{
					// There is no range check, so a negative count is stored as given. Setting the
					// current count again only raises the notification.
					if(!object.Equals(Entity.Findings, value))
					{
						Entity.Findings = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => Findings);
				}
			}
		}
		/// <summary> The DocumentKey property of the Entity SireUploadLog<br/><br/></summary>
		/// <remarks>Mapped on  table field: "SireImportLog.DocumentKey".<br/>Table field type characteristics (type, precision, scale, length): CHAR, 32, 0, 0.</remarks>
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
					// The comparison is exact by content and case. A null and an empty key differ,
					// so swapping one for the other marks the log as edited.
					if(!object.Equals(Entity.DocumentKey, value))
					{
						Entity.DocumentKey = value;
						AddConditionalIsDirty();
					}

					// This is raised whenever an entity is wrapped, even for an equal value. Use
					// the dirty state, not this event, to detect edits.
					RaisePropertyChanged(() => DocumentKey);
				}
			}
		}
		/// <summary> The Inspection property of the Entity SireUploadLog<br/><br/></summary>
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
					// The comparison uses Inspection's own Equals. Without an override, a fresh
					// instance with the same contents is a change and marks the log as dirty.
					if(!object.Equals(Entity.Inspection, value))
					{
						Entity.Inspection = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => Inspection);
				}
			}
		}
		/// <summary> The UpdatedById property of the Entity SireUploadLog<br/><br/></summary>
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
		/// <summary> The VesId property of the Entity SireUploadLog<br/><br/></summary>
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
		/// <summary> The VesselName property of the Entity SireUploadLog<br/><br/></summary>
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
					// The 100-character column limit is not checked here, so an overlong name is
					// accepted and marked dirty.
					if(!object.Equals(Entity.VesselName, value))
					{
						Entity.VesselName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => VesselName);
				}
			}
		}
		/// <summary> The VstId property of the Entity SireUploadLog<br/><br/></summary>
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
		/// Initializes a new instance of the <see cref="SireUploadLogViewModel"/> class.
		/// </summary>
        public SireUploadLogViewModel(SireUploadLog entity, INavigationContext context) : this(entity, context, true) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="SireUploadLogViewModel"/> class.
		/// </summary>
		public SireUploadLogViewModel(SireUploadLog entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        
		/// <summary>
		/// Initializes a new instance of the <see cref="SireUploadLogViewModel"/> class.
		/// </summary>
        public SireUploadLogViewModel(INavigationContext context) : this(context, true) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="SireUploadLogViewModel"/> class.
		/// </summary>
        public SireUploadLogViewModel(INavigationContext context,bool isStartMarkingDirty) : base(new SireUploadLog(), context, true, isStartMarkingDirty, true)
        {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="SireUploadLogViewModel"/> class.
		/// </summary>
        public SireUploadLogViewModel() { }
		#endregion

    }
}
