/*
 * Wraps a LinkedEPermitDetailResponse entity as a bindable view model for one linked e-permit row.
 * Each property reads through to Entity; when Entity is present and the value differs, the setter
 * writes the value back, flags the wrapper dirty through AddConditionalIsDirty and runs the
 * matching partial hooks. Next to the entity fields it keeps row-only state (IsDeleted,
 * StatusShortCode, PermitStatusKPI) and two callbacks that the owner supplies. ViewEpermitCommand
 * opens the permit detail screen in add or view mode depending on EphId, and DeleteEPermitCommand
 * asks for confirmation before handing the row to OnDeleted. Cleanup drops the commands and
 * callbacks before the base cleanup runs.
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
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselEPermit
{
	/// <summary>
	/// The ViewModel for LinkedEPermitDetailResponse.
	/// </summary>
	public partial class LinkedEPermitDetailResponseViewModel : BaseEntityWrapper<LinkedEPermitDetailResponse>
	{
		#region VmaId

		/// <summary>
		/// Gets or sets the VmaId.
		/// </summary>
		public string VmaId
		{
			// With no wrapped entity the getter returns null instead of throwing, so bindings read
			// an empty value until an entity is attached.
			get { return Entity == null ? null : Entity.VmaId; }
			set
			{
				// An assignment made while Entity is null is dropped: no hook runs, nothing is
				// stored and no notification is raised.
				if (Entity != null) 
				{
					// The Changing hook receives the value by ref, so an implementation can
					// replace it. The comparison, the store and the Changed hook all use the
					// possibly adjusted value.
					OnVmaIdChanging(ref value);
					// object.Equals accepts null on either side, so writing null over null counts
					// as unchanged and leaves the dirty state alone.
					if(!object.Equals(Entity.VmaId, value))
					{
						Entity.VmaId = value;
						// The wrapper is marked dirty only on a real change, and before the
						// Changed hook runs, so the hook sees the wrapper already flagged.
						AddConditionalIsDirty();
						OnVmaIdChanged();
					}
					// This notification is outside the change check, so every assignment made
					// while an entity is present makes bindings re-read VmaId, even when the value
					// is equal.
					RaisePropertyChanged(() => VmaId);
				}
			}
		}
		partial void OnVmaIdChanging(ref string value);
		partial void OnVmaIdChanged();

		#endregion VmaId

		#region EphId

		/// <summary>
		/// Gets or sets the EphId.
		/// </summary>
		public string EphId
		{
			// EphId selects the branch in ViewVesselEpermit. Null, empty or whitespace opens the
			// add flow, and any other text opens that permit in view mode.
			get { return Entity == null ? null : Entity.EphId; }
			set
			{
				if (Entity != null) 
				{
					OnEphIdChanging(ref value);
					if(!object.Equals(Entity.EphId, value))
					{
						Entity.EphId = value;
						AddConditionalIsDirty();
						OnEphIdChanged();
					}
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
			// Whatever EpmId holds when ViewEpermitCommand runs is the value copied into the
			// navigation parameter, in both the add branch and the view branch.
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
			// VesselId is passed unchanged as the navigation parameter's VesselId in both branches
			// of ViewVesselEpermit.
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
			// FormName reaches the navigation target as EpmParentName in the add flow and as
			// FormName in the view flow.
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
			// A missing entity reads the same as an entity that holds no date: both give null.
			get { return Entity == null ? default(System.DateTime?) : Entity.ReportDate; }
			set
			{
				if (Entity != null) 
				{
					OnReportDateChanging(ref value);
					// The nullable dates are compared boxed. Two nulls, or two DateTime values
					// with equal ticks, count as unchanged and skip the dirty marking.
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
			// MlaIdStatus holds the status key that SetStatusShortCode and SetStatusKPI compare
			// against VesEPermitStatus keys.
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

		#region Version

		/// <summary>
		/// Gets or sets the Version.
		/// </summary>
		public string Version
		{
			// Version is a string compared with ordinal string equality, so "1.0" and "1.00" count
			// as different values and the second assignment marks the wrapper dirty.
			get { return Entity == null ? null : Entity.Version; }
			set
			{
				if (Entity != null) 
				{
					OnVersionChanging(ref value);
					if(!object.Equals(Entity.Version, value))
					{
						Entity.Version = value;
						AddConditionalIsDirty();
						OnVersionChanged();
					}
					RaisePropertyChanged(() => Version);
				}
			}
		}
		partial void OnVersionChanging(ref string value);
		partial void OnVersionChanged();

		#endregion Version

		#region ParentEpmId

		/// <summary>
		/// Gets or sets the ParentEpmId.
		/// </summary>
		public string ParentEpmId
		{
			get { return Entity == null ? null : Entity.ParentEpmId; }
			set
			{
				if (Entity != null) 
				{
					OnParentEpmIdChanging(ref value);
					if(!object.Equals(Entity.ParentEpmId, value))
					{
						Entity.ParentEpmId = value;
						AddConditionalIsDirty();
						OnParentEpmIdChanged();
					}
					RaisePropertyChanged(() => ParentEpmId);
				}
			}
		}
		partial void OnParentEpmIdChanging(ref string value);
		partial void OnParentEpmIdChanged();

		#endregion ParentEpmId

		#region SourceId

		/// <summary>
		/// Gets or sets the SourceId.
		/// </summary>
		public string SourceId
		{
			get { return Entity == null ? null : Entity.SourceId; }
			set
			{
				if (Entity != null) 
				{
					OnSourceIdChanging(ref value);
					if(!object.Equals(Entity.SourceId, value))
					{
						Entity.SourceId = value;
						AddConditionalIsDirty();
						OnSourceIdChanged();
					}
					RaisePropertyChanged(() => SourceId);
				}
			}
		}
		partial void OnSourceIdChanging(ref string value);
		partial void OnSourceIdChanged();

		#endregion SourceId

		#region JjdId

		/// <summary>
		/// Gets or sets the JjdId.
		/// </summary>
		public string JjdId
		{
			// JjdId is the only input of IsFromJSA.
			get { return Entity == null ? null : Entity.JjdId; }
			set
			{
				if (Entity != null) 
				{
					OnJjdIdChanging(ref value);
					if(!object.Equals(Entity.JjdId, value))
					{
						Entity.JjdId = value;
						AddConditionalIsDirty();
						OnJjdIdChanged();
					}
					RaisePropertyChanged(() => JjdId);
				}
			}
		}
		partial void OnJjdIdChanging(ref string value);
		partial void OnJjdIdChanged();

		#endregion JjdId

		/// <summary>
		/// The row's owner assigns this callback. DeletePermit invokes it with this instance, but
		/// only after the user confirms, and Cleanup clears it.
		/// </summary>
		public Action<LinkedEPermitDetailResponseViewModel> OnDeleted;
		/// <summary>
		/// ViewVesselEpermit passes this unchanged as AddLinkedEPermitItemAction when it opens the
		/// add flow, which gives the add screen a callback that takes LinkedEPermitDetails. Cleanup
		/// clears it.
		/// </summary>
		public Action<LinkedEPermitDetails> UpdateLinkedEPermitDetails;

		/// <summary>
		/// Only SetStatusKPI writes this field. Because the property has no setter, SetStatusKPI
		/// raises the change notification itself.
		/// </summary>
		private KPI _permitStatusKPI;
		public KPI PermitStatusKPI { get { return _permitStatusKPI; } }

		/// <summary>
		/// SetStatusShortCode derives this value from MlaIdStatus. Set raises PropertyChanged only
		/// when the new value differs.
		/// </summary>
		private string _statusShortCode;
		public string StatusShortCode
		{
			get { return _statusShortCode; }
			set { Set(() => StatusShortCode, ref _statusShortCode, value); }
		}

		/// <summary>
		/// This flag belongs to the row and is not stored in Entity.
		/// </summary>
		private bool _isDeleted;
		public bool IsDeleted
		{
			get { return _isDeleted; }
			set { Set(() => IsDeleted, ref _isDeleted, value); }
		}
		
		/// <summary>
		/// Computed on each read. For example, null, "" and "  " give false, and "J1" gives true.
		/// </summary>
		public bool IsFromJSA
		{
			get { return !string.IsNullOrWhiteSpace(JjdId); }
		}

		#region Commands

		/// <summary>
		/// The command is created lazily on first read and then cached. Cleanup nulls the field, so
		/// a later read builds a new command.
		/// </summary>
		private RelayCommand _viewEpermitCommand;
		/// <summary>
		/// Gets the ViewEpermitCommand.
		/// </summary>
		public RelayCommand ViewEpermitCommand
		{
			get { return _viewEpermitCommand ?? (_viewEpermitCommand = new RelayCommand(ViewVesselEpermit)); }
		}

		private RelayCommand _deleteEPermitCommand;
		/// <summary>
		/// Gets the DeleteEPermitCommand.
		/// </summary>
		public RelayCommand DeleteEPermitCommand
		{
			get { return _deleteEPermitCommand ?? (_deleteEPermitCommand = new RelayCommand(DeleteEPermit)); }
		}

		#endregion Commands

		/// <summary>
		/// Wraps an existing entity. Neither existing-entity constructor calls OnCreated or
		/// OnInitialised; only the constructor that creates a new entity does.
		/// </summary>
		public LinkedEPermitDetailResponseViewModel(LinkedEPermitDetailResponse entity, INavigationContext context)
			: base(entity, context, false, true, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LinkedEPermitDetailResponseViewModel"/> class.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		public LinkedEPermitDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new LinkedEPermitDetailResponse(), context, true, isStartMarkingDirty, true)
		{
			// OnCreated runs before OnInitialised, and both run only after the base constructor
			// has received the new empty entity.
			OnCreated();

            OnInitialised();
		}

		/// <summary>
		/// Maps the status key through an if/else chain. For example, a key equal to
		/// VesEPermitStatus.APPROVED.GetKeyValue() yields "AP". A key that matches none of the six
		/// branches leaves StatusShortCode at its previous value.
		/// </summary>
		private void SetStatusShortCode()
        {
            if (MlaIdStatus == VesEPermitStatus.DRAFT.GetKeyValue())
            {
                StatusShortCode = "PL";
            }
            else if (MlaIdStatus == VesEPermitStatus.CANCELLED.GetKeyValue())
            {
                StatusShortCode = "C";
            }
            else if (MlaIdStatus == VesEPermitStatus.REJECTED.GetKeyValue())
            {
                StatusShortCode = "RJ";
            }
            else if (MlaIdStatus == VesEPermitStatus.APPROVED.GetKeyValue())
            {
                StatusShortCode = "AP";
            }
            else if (MlaIdStatus == VesEPermitStatus.PENDING.GetKeyValue())
            {
                StatusShortCode = "OP";
            }
            else if (MlaIdStatus == VesEPermitStatus.EXPIRED.GetKeyValue())
            {
                StatusShortCode = "A";
            }
        }

		/// <summary>
		/// EXPIRED and CANCELLED both map to RedDot, REJECTED maps to Warning, and every other key
		/// maps to None. Unlike SetStatusShortCode, this method assigns a value on every call.
		/// </summary>
		private void SetStatusKPI()
        {
            if (MlaIdStatus == VesEPermitStatus.EXPIRED.GetKeyValue() || MlaIdStatus == VesEPermitStatus.CANCELLED.GetKeyValue())
            {
                _permitStatusKPI = KPI.RedDot;
            }
            else if (MlaIdStatus == VesEPermitStatus.REJECTED.GetKeyValue())
            {
                _permitStatusKPI = KPI.Warning;
            }
            else
            {
                _permitStatusKPI = KPI.None;
            }
            // Raised explicitly because the backing field is assigned directly. It fires on every
            // call, even when the KPI did not change.
            RaisePropertyChanged(() => PermitStatusKPI);
        }

		private void ViewVesselEpermit()
		{
			// A whitespace-only EphId counts as absent, so "  " takes the add branch.
			if (string.IsNullOrWhiteSpace(EphId))//New HirachyPermitCreation
			{
				// The add flow receives EpmId and FormName wrapped in a hierarchy response,
				// together with the vessel. It also carries the row's UpdateLinkedEPermitDetails
				// callback, which is passed as null if none was assigned.
				PMSNavigationParameter pmsNavigationParameter = new PMSNavigationParameter
				{
					ePermitHierarchyResponse = new VesselEPermitHierarchyResponse { EpmId = this.EpmId, EpmParentName = this.FormName },
					VesselId = this.VesselId,
					AddLinkedEPermitItemAction = UpdateLinkedEPermitDetails
				};

				VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddVesselEPermitDetail(pmsNavigationParameter);
			}
			else//View EPermit
			{
				// The view flow carries EphId as EPermitId and sets IsInViewMode. It does not pass
				// UpdateLinkedEPermitDetails.
				PMSNavigationParameter pmsNavigationParameter = new PMSNavigationParameter
				{
					ePermitResponse = new VesselEPermitResponse { EpmId = this.EpmId, FormName = this.FormName },
					VesselId = this.VesselId,
					EPermitId = this.EphId,
					IsInViewMode = true
				};

				VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddVesselEPermitDetail(pmsNavigationParameter);
			}
		}

		private void DeleteEPermit()
		{
			// Nothing is removed here. Confirm is given DeletePermit as the callback that receives
			// the dialog result.
			VMService.DialogService.Confirm("Do you want to unlink selected permit?", DeletePermit);
		}

		private void DeletePermit(bool? confirmed)
		{
			// Only an explicit true acts; false and null do nothing. When OnDeleted is unassigned,
			// even a confirmation has no effect.
			if(confirmed == true && OnDeleted != null)
            {
				OnDeleted(this);
            }
		}

		/// <summary>
		/// Cleans up all resources held by this view model.
		/// </summary>
		public override void Cleanup()
		{
            // Dropping the cached commands lets their getters build new ones if the commands are
            // read again after cleanup.
            _viewEpermitCommand = null;
            _deleteEPermitCommand = null;

            // Clearing both callbacks releases this row's references to whatever the owner
            // attached.
            if (OnDeleted != null)
            {
				OnDeleted = null;
            }
            if(UpdateLinkedEPermitDetails != null)
            {
				UpdateLinkedEPermitDetails = null;
            }

            // The base cleanup runs last, after this class has released its own references.
            base.Cleanup();
		}

		/// <summary>
		/// Wraps an existing entity and lets the caller choose isStartMarkingDirty. The first flag
		/// is false, as in the two-argument entity constructor.
		/// </summary>
		public LinkedEPermitDetailResponseViewModel(LinkedEPermitDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
		}

		/// <summary>
		/// Delegates with isStartMarkingDirty set to true, so a new empty entity is created and
		/// OnCreated and OnInitialised both run.
		/// </summary>
		public LinkedEPermitDetailResponseViewModel(INavigationContext context) : this(context, true)
		{
		}

		/// <summary>
		/// Wraps a new permit with no navigation context; IsFromJSA follows the JjdId it is given.
		/// </summary>
		public LinkedEPermitDetailResponseViewModel()
		{
		}

		/// <summary>
		/// Uses the same read-through, change check and dirty marking as the properties above, but
		/// without Changing or Changed hooks, so the value is stored exactly as assigned.
		/// </summary>
		public string EpmName
		{
			get { return Entity != null ? Entity.EpmName : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.EpmName, value))
					{
						Entity.EpmName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.EpmName);
				}
			}
		}

		/// <summary>
		/// As with EpmName, the notification is raised even when the value is equal, provided an
		/// entity is present.
		/// </summary>
		public string ExpiryDuration
		{
			get { return Entity != null ? Entity.ExpiryDuration : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.ExpiryDuration, value))
					{
						Entity.ExpiryDuration = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.ExpiryDuration);
				}
			}
		}
	}

}
