/*
 * Wraps a LinkedEPermitDetails entity as a bindable view model whose properties read through to
 * Entity and write back to it. Each setter acts only when Entity is present. It lets the Changing
 * hook adjust the value, stores it and marks the wrapper dirty only when it differs, runs the
 * Changed hook, and then raises the change notification in every case. The single constructor
 * creates a new empty entity, passes the caller's isStartMarkingDirty flag to the base, and calls
 * OnCreated before OnInitialised.
 */
using System;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common;
using System.Drawing.Design;
using Telerik.Windows.Controls.PropertyGridView;
using System.ComponentModel.DataAnnotations;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselEPermit
{
	/// <summary>
	/// The ViewModel for LinkedEPermitDetails.
	/// </summary>
	public partial class LinkedEPermitDetailsViewModel : BaseEntityWrapper<LinkedEPermitDetails>
	{
		#region EphId

		/// <summary>
		/// Gets or sets the EphId.
		/// </summary>
		public string EphId
		{
			// Returns null while no entity is wrapped, so a binding sees an empty value rather
			// than an exception.
			get { return Entity == null ? null : Entity.EphId; }
			set
			{
				// With Entity null the assignment is ignored completely: the hooks do not run and
				// no PropertyChanged is raised.
				if (Entity != null) 
				{
					// The hook takes the value by ref, so a partial implementation can rewrite it
					// before it is compared and stored.
					OnEphIdChanging(ref value);
					// object.Equals on strings is an ordinal comparison, so "abc" over "ABC"
					// counts as a change, while null over null does not.
					if(!object.Equals(Entity.EphId, value))
					{
						Entity.EphId = value;
						// Dirty marking happens only for a real change, and before OnEphIdChanged,
						// so the hook sees the wrapper already flagged.
						AddConditionalIsDirty();
						OnEphIdChanged();
					}
					// Raised after the change check rather than inside it, so re-assigning an
					// equal value still refreshes bindings.
					RaisePropertyChanged(() => EphId);
				}
			}
		}
		partial void OnEphIdChanging(ref string value);
		partial void OnEphIdChanged();

		#endregion EphId

		#region EpmId

		/// <summary>
		/// Gets or sets the EpmId.
		/// </summary>
		public string EpmId
		{
			// EpmId follows the same pattern: null when no entity is present, and stored only when
			// the value differs.
			get { return Entity == null ? null : Entity.EpmId; }
			set
			{
				if (Entity != null) 
				{
					OnEpmIdChanging(ref value);
					if(!object.Equals(Entity.EpmId, value))
					{
						Entity.EpmId = value;
						AddConditionalIsDirty();
						OnEpmIdChanged();
					}
					RaisePropertyChanged(() => EpmId);
				}
			}
		}
		partial void OnEpmIdChanging(ref string value);
		partial void OnEpmIdChanged();

		#endregion EpmId

		#region VesselId

		/// <summary>
		/// Gets or sets the VesselId.
		/// </summary>
		public string VesselId
		{
			// VesselId is stored as given. An empty string and null are distinct values, so
			// switching between them marks the wrapper dirty.
			get { return Entity == null ? null : Entity.VesselId; }
			set
			{
				if (Entity != null) 
				{
					OnVesselIdChanging(ref value);
					if(!object.Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
						AddConditionalIsDirty();
						OnVesselIdChanged();
					}
					RaisePropertyChanged(() => VesselId);
				}
			}
		}
		partial void OnVesselIdChanging(ref string value);
		partial void OnVesselIdChanged();

		#endregion VesselId

		#region FormName

		/// <summary>
		/// Gets or sets the FormName.
		/// </summary>
		public string FormName
		{
			// FormName changes go through OnFormNameChanging first, so any adjustment made there
			// is what reaches Entity.FormName.
			get { return Entity == null ? null : Entity.FormName; }
			set
			{
				if (Entity != null) 
				{
					OnFormNameChanging(ref value);
					if(!object.Equals(Entity.FormName, value))
					{
						Entity.FormName = value;
						AddConditionalIsDirty();
						OnFormNameChanged();
					}
					RaisePropertyChanged(() => FormName);
				}
			}
		}
		partial void OnFormNameChanging(ref string value);
		partial void OnFormNameChanged();

		#endregion FormName

		#region ReportDate

		/// <summary>
		/// Gets or sets the ReportDate.
		/// </summary>
		public System.DateTime? ReportDate
		{
			// Returns default(DateTime?), which is null, when no entity is wrapped, and so matches
			// an entity without a report date.
			get { return Entity == null ? default(System.DateTime?) : Entity.ReportDate; }
			set
			{
				if (Entity != null) 
				{
					OnReportDateChanging(ref value);
					// Both DateTime? values are boxed for the comparison. Two nulls are equal, and
					// two dates with equal ticks are equal, so neither case marks the wrapper
					// dirty.
					if(!object.Equals(Entity.ReportDate, value))
					{
						Entity.ReportDate = value;
						AddConditionalIsDirty();
						OnReportDateChanged();
					}
					RaisePropertyChanged(() => ReportDate);
				}
			}
		}
		partial void OnReportDateChanging(ref System.DateTime? value);
		partial void OnReportDateChanged();

		#endregion ReportDate

		#region ReportedBy

		/// <summary>
		/// Gets or sets the ReportedBy.
		/// </summary>
		public string ReportedBy
		{
			get { return Entity == null ? null : Entity.ReportedBy; }
			set
			{
				if (Entity != null) 
				{
					OnReportedByChanging(ref value);
					if(!object.Equals(Entity.ReportedBy, value))
					{
						Entity.ReportedBy = value;
						AddConditionalIsDirty();
						OnReportedByChanged();
					}
					RaisePropertyChanged(() => ReportedBy);
				}
			}
		}
		partial void OnReportedByChanging(ref string value);
		partial void OnReportedByChanged();

		#endregion ReportedBy

		#region WorkLocationName

		/// <summary>
		/// Gets or sets the WorkLocationName.
		/// </summary>
		public string WorkLocationName
		{
			get { return Entity == null ? null : Entity.WorkLocationName; }
			set
			{
				if (Entity != null) 
				{
					OnWorkLocationNameChanging(ref value);
					if(!object.Equals(Entity.WorkLocationName, value))
					{
						Entity.WorkLocationName = value;
						AddConditionalIsDirty();
						OnWorkLocationNameChanged();
					}
					RaisePropertyChanged(() => WorkLocationName);
				}
			}
		}
		partial void OnWorkLocationNameChanging(ref string value);
		partial void OnWorkLocationNameChanged();

		#endregion WorkLocationName

		#region PermitFromDate

		/// <summary>
		/// Gets or sets the PermitFromDate.
		/// </summary>
		public System.DateTime? PermitFromDate
		{
			get { return Entity == null ? default(System.DateTime?) : Entity.PermitFromDate; }
			set
			{
				if (Entity != null) 
				{
					OnPermitFromDateChanging(ref value);
					if(!object.Equals(Entity.PermitFromDate, value))
					{
						Entity.PermitFromDate = value;
						AddConditionalIsDirty();
						OnPermitFromDateChanged();
					}
					RaisePropertyChanged(() => PermitFromDate);
				}
			}
		}
		partial void OnPermitFromDateChanging(ref System.DateTime? value);
		partial void OnPermitFromDateChanged();

		#endregion PermitFromDate

		#region PermitToDate

		/// <summary>
		/// Gets or sets the PermitToDate.
		/// </summary>
		public System.DateTime? PermitToDate
		{
			get { return Entity == null ? default(System.DateTime?) : Entity.PermitToDate; }
			set
			{
				if (Entity != null) 
				{
					OnPermitToDateChanging(ref value);
					if(!object.Equals(Entity.PermitToDate, value))
					{
						Entity.PermitToDate = value;
						AddConditionalIsDirty();
						OnPermitToDateChanged();
					}
					RaisePropertyChanged(() => PermitToDate);
				}
			}
		}
		partial void OnPermitToDateChanging(ref System.DateTime? value);
		partial void OnPermitToDateChanged();

		#endregion PermitToDate

		#region MlaIdStatus

		/// <summary>
		/// Gets or sets the MlaIdStatus.
		/// </summary>
		public string MlaIdStatus
		{
			// MlaIdStatus carries the status key as a plain string. Any string is accepted and
			// stored.
			get { return Entity == null ? null : Entity.MlaIdStatus; }
			set
			{
				if (Entity != null) 
				{
					OnMlaIdStatusChanging(ref value);
					if(!object.Equals(Entity.MlaIdStatus, value))
					{
						Entity.MlaIdStatus = value;
						AddConditionalIsDirty();
						OnMlaIdStatusChanged();
					}
					RaisePropertyChanged(() => MlaIdStatus);
				}
			}
		}
		partial void OnMlaIdStatusChanging(ref string value);
		partial void OnMlaIdStatusChanged();

		#endregion MlaIdStatus

		#region StatusName

		/// <summary>
		/// Gets or sets the StatusName.
		/// </summary>
		public string StatusName
		{
			get { return Entity == null ? null : Entity.StatusName; }
			set
			{
				if (Entity != null) 
				{
					OnStatusNameChanging(ref value);
					if(!object.Equals(Entity.StatusName, value))
					{
						Entity.StatusName = value;
						AddConditionalIsDirty();
						OnStatusNameChanged();
					}
					RaisePropertyChanged(() => StatusName);
				}
			}
		}
		partial void OnStatusNameChanging(ref string value);
		partial void OnStatusNameChanged();

		#endregion StatusName

		#region PermitNo

		/// <summary>
		/// Gets or sets the PermitNo.
		/// </summary>
		public string PermitNo
		{
			// PermitNo is compared ordinally, so " 12" and "12" are different values and the
			// second assignment marks the wrapper dirty.
			get { return Entity == null ? null : Entity.PermitNo; }
			set
			{
				if (Entity != null) 
				{
					OnPermitNoChanging(ref value);
					if(!object.Equals(Entity.PermitNo, value))
					{
						Entity.PermitNo = value;
						AddConditionalIsDirty();
						OnPermitNoChanged();
					}
					RaisePropertyChanged(() => PermitNo);
				}
			}
		}
		partial void OnPermitNoChanging(ref string value);
		partial void OnPermitNoChanged();

		#endregion PermitNo

		#region StatusColor

		/// <summary>
		/// Gets or sets the StatusColor.
		/// </summary>
		public string StatusColor
		{
			get { return Entity == null ? null : Entity.StatusColor; }
			set
			{
				if (Entity != null) 
				{
					OnStatusColorChanging(ref value);
					if(!object.Equals(Entity.StatusColor, value))
					{
						Entity.StatusColor = value;
						AddConditionalIsDirty();
						OnStatusColorChanged();
					}
					RaisePropertyChanged(() => StatusColor);
				}
			}
		}
		partial void OnStatusColorChanging(ref string value);
		partial void OnStatusColorChanged();

		#endregion StatusColor

		#region VlkIdAttribute

		/// <summary>
		/// Gets or sets the VlkIdAttribute.
		/// </summary>
		public string VlkIdAttribute
		{
			// VlkIdAttribute uses the same guard: nothing happens while Entity is null, and a
			// notification follows every assignment otherwise.
			get { return Entity == null ? null : Entity.VlkIdAttribute; }
			set
			{
				if (Entity != null) 
				{
					OnVlkIdAttributeChanging(ref value);
					if(!object.Equals(Entity.VlkIdAttribute, value))
					{
						Entity.VlkIdAttribute = value;
						AddConditionalIsDirty();
						OnVlkIdAttributeChanged();
					}
					RaisePropertyChanged(() => VlkIdAttribute);
				}
			}
		}
		partial void OnVlkIdAttributeChanging(ref string value);
		partial void OnVlkIdAttributeChanged();

		#endregion VlkIdAttribute

		/// <summary>
		/// Initializes a new instance of the <see cref="LinkedEPermitDetailsViewModel"/> class.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		public LinkedEPermitDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new LinkedEPermitDetails(), context, true, isStartMarkingDirty, true)
		{
			// Runs after the base constructor has been given the new entity and the caller's flag.
			// OnInitialised follows OnCreated, so it can rely on anything OnCreated prepared.
			OnCreated();

            OnInitialised();
		}
	}

}
