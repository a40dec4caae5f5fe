/*
 * Wraps a management-of-change escalation record so it can be bound to a view. Each exposed
 * property reads and writes the wrapped entity, marks the wrapper dirty only when the stored value
 * actually changes, and raises change notification. On construction a new entity is wrapped. The
 * escalation's task tree is then split into top-level task wrappers for display and a flat list of
 * every task for saving, the status is mapped to a colour and short code, and validation rules are
 * registered. The rules depend on MoaIdStatus, and RoleList supplies existing roles so duplicates
 * can be rejected. A view command opens the escalation read-only through the navigation service,
 * and Cleanup releases the lists, the command and the callback before the base cleanup runs.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Command;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.OfficeMoc;
using EvraTo.Framework.Common.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.OfficeManagementOfChange;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Events;
using OfficeMOCTaskBreakDownDetail = EvraTo.Contracts.Custom.OfficeManagementOfChange.OfficeMOCTaskBreakDownDetail;
using OfficeMOCTaskEscalation = EvraTo.Contracts.Custom.OfficeManagementOfChange.OfficeMOCTaskEscalation;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeManagementOfChange
{
	public partial class OfficeMOCTaskEscalationViewModel : BaseEntityWrapper<OfficeMOCTaskEscalation>
	{
		#region Expose Entity Property
		/// <summary>
		///  Gets or Sets the MedId
		///</summary>
		public System.String MedId
		{
			// Yields the type's default, null here, when no entity is wrapped, so a binding reads
			// null instead of hitting a null reference; every exposed property below follows the
			// same getter and setter pattern.
			get { return Entity != null ? Entity.MedId : default(System.String); }
			set 
            {
                if (Entity != null)
				{
					// Without an entity the whole setter is a no-op and raises nothing. The
					// Changing hook receives the value by reference, so whatever it leaves in
					// value is what gets compared and stored.
					OnMedIdChanging(ref value);
					if (!Object.Equals(Entity.MedId, value))
					{
						Entity.MedId = value;
						// Dirty marking and the Changed hook happen only inside this branch, so
						// assigning the MedId already stored leaves dirty state and the hook
						// untouched.
						AddConditionalIsDirty();
                        OnMedIdChanged();
                    }
					// Notification is raised even when nothing changed, so a bound control is
					// refreshed to the stored value after a no-op or a hook-coerced assignment.
					RaisePropertyChanged(() => MedId);
				}
			}
		}
		/// <summary>
		///  Gets or Sets the VesId
		///</summary>
		public System.String VesId
		{
			get { return Entity != null ? Entity.VesId : default(System.String); }
			set 
            {
                if (Entity != null)
				{
					OnVesIdChanging(ref value);
					if (!Object.Equals(Entity.VesId, value))
					{
						Entity.VesId = value;
						AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
					RaisePropertyChanged(() => VesId);
				}
			}
		}
		/// <summary>
		///  Gets or Sets the ModId
		///</summary>
		public System.String ModId
		{
			get { return Entity != null ? Entity.ModId : default(System.String); }
			set 
            {
                if (Entity != null)
				{
					OnModIdChanging(ref value);
					if (!Object.Equals(Entity.ModId, value))
					{
						Entity.ModId = value;
						AddConditionalIsDirty();
                        OnModIdChanged();
                    }
					RaisePropertyChanged(() => ModId);
				}
			}
		}
		/// <summary>
		///  Gets or Sets the MoaIdStatus
		///</summary>
		public System.String MoaIdStatus
		{
			get { return Entity != null ? Entity.MoaIdStatus : default(System.String); }
			set 
            {
                if (Entity != null)
				{
					OnMoaIdStatusChanging(ref value);
					// MoaIdStatus feeds all three validation rules and SetStatus. This setter
					// calls only its partial hooks, so StatusColor and StatusShortCode are not
					// recomputed here.
					if (!Object.Equals(Entity.MoaIdStatus, value))
					{
						Entity.MoaIdStatus = value;
						AddConditionalIsDirty();
                        OnMoaIdStatusChanged();
                    }
					RaisePropertyChanged(() => MoaIdStatus);
				}
			}
		}
		/// <summary>
		///  Gets or Sets the Status
		///</summary>
		public System.String Status
		{
			get { return Entity != null ? Entity.Status : default(System.String); }
			set 
            {
                if (Entity != null)
				{
					OnStatusChanging(ref value);
					if (!Object.Equals(Entity.Status, value))
					{
						Entity.Status = value;
						AddConditionalIsDirty();
                        OnStatusChanged();
                    }
					RaisePropertyChanged(() => Status);
				}
			}
		}
		/// <summary>
		///  Gets or Sets the RoleIdentifier
		///</summary>
		public System.String RoleIdentifier
		{
			get { return Entity != null ? Entity.RoleIdentifier : default(System.String); }
			set 
            {
                if (Entity != null)
				{
					OnRoleIdentifierChanging(ref value);
					// This value is also compared against RoleList with case-sensitive == equality
					// by the duplicate-role rule.
					if (!Object.Equals(Entity.RoleIdentifier, value))
					{
						Entity.RoleIdentifier = value;
						AddConditionalIsDirty();
                        OnRoleIdentifierChanged();
                    }
					RaisePropertyChanged(() => RoleIdentifier);
				}
			}
		}
		/// <summary>
		///  Gets or Sets the EscalateTo
		///</summary>
		public System.String EscalateTo
		{
			get { return Entity != null ? Entity.EscalateTo : default(System.String); }
			set 
            {
                if (Entity != null)
				{
					OnEscalateToChanging(ref value);
					if (!Object.Equals(Entity.EscalateTo, value))
					{
						Entity.EscalateTo = value;
						AddConditionalIsDirty();
                        OnEscalateToChanged();
                    }
					RaisePropertyChanged(() => EscalateTo);
				}
			}
		}
		/// <summary>
		///  Gets or Sets the EscalateReason
		///</summary>
		public System.String EscalateReason
		{
			get { return Entity != null ? Entity.EscalateReason : default(System.String); }
			set 
            {
                if (Entity != null)
				{
					OnEscalateReasonChanging(ref value);
					if (!Object.Equals(Entity.EscalateReason, value))
					{
						Entity.EscalateReason = value;
						AddConditionalIsDirty();
                        OnEscalateReasonChanged();
                    }
					RaisePropertyChanged(() => EscalateReason);
				}
			}
		}
		/// <summary>
		///  Gets or Sets the EscalateApproveRejectComment
		///</summary>
		public System.String EscalateApproveRejectComment
		{
			get { return Entity != null ? Entity.EscalateApproveRejectComment : default(System.String); }
			set 
            {
                if (Entity != null)
				{
					OnEscalateApproveRejectCommentChanging(ref value);
					if (!Object.Equals(Entity.EscalateApproveRejectComment, value))
					{
						Entity.EscalateApproveRejectComment = value;
						AddConditionalIsDirty();
                        OnEscalateApproveRejectCommentChanged();
                    }
					RaisePropertyChanged(() => EscalateApproveRejectComment);
				}
			}
		}
		/// <summary>
		///  Gets or Sets the EscalationApprovedOn
		///</summary>
		public System.Nullable<System.DateTime> EscalationApprovedOn
		{
			get { return Entity != null ? Entity.EscalationApprovedOn : default(System.Nullable<System.DateTime>); }
			set 
            {
                if (Entity != null)
				{
					OnEscalationApprovedOnChanging(ref value);
					// For the nullable date, object.Equals compares the boxed values: null to null
					// is no change, while null to a date is a change and marks dirty.
					if (!Object.Equals(Entity.EscalationApprovedOn, value))
					{
						Entity.EscalationApprovedOn = value;
						AddConditionalIsDirty();
                        OnEscalationApprovedOnChanged();
                    }
					RaisePropertyChanged(() => EscalationApprovedOn);
				}
			}
		}
		/// <summary>
		///  Gets or Sets the Med_Deleted
		///</summary>
		public System.Boolean Med_Deleted
		{
			get { return Entity != null ? Entity.Med_Deleted : default(System.Boolean); }
			set 
            {
                if (Entity != null)
				{
					OnMed_DeletedChanging(ref value);
					// The two bools are boxed and compared by value, so setting false over false
					// skips dirty marking.
					if (!Object.Equals(Entity.Med_Deleted, value))
					{
						Entity.Med_Deleted = value;
						AddConditionalIsDirty();
                        OnMed_DeletedChanged();
                    }
					RaisePropertyChanged(() => Med_Deleted);
				}
			}
		}
		/// <summary>
		///  Gets or Sets the RoleName
		///</summary>
		public System.String RoleName
		{
			get { return Entity != null ? Entity.RoleName : default(System.String); }
			set 
            {
                if (Entity != null)
				{
					OnRoleNameChanging(ref value);
					if (!Object.Equals(Entity.RoleName, value))
					{
						Entity.RoleName = value;
						AddConditionalIsDirty();
                        OnRoleNameChanged();
                    }
					RaisePropertyChanged(() => RoleName);
				}
			}
		}
		/// <summary>
		///  Gets or Sets the EscalateToName
		///</summary>
		public System.String EscalateToName
		{
			get { return Entity != null ? Entity.EscalateToName : default(System.String); }
			set 
            {
                if (Entity != null)
				{
					OnEscalateToNameChanging(ref value);
					if (!Object.Equals(Entity.EscalateToName, value))
					{
						Entity.EscalateToName = value;
						AddConditionalIsDirty();
                        OnEscalateToNameChanged();
                    }
					RaisePropertyChanged(() => EscalateToName);
				}
			}
		}
		/// <summary>
		///  Gets or Sets the EscalatedBy
		///</summary>
		public System.String EscalatedBy
		{
			get { return Entity != null ? Entity.EscalatedBy : default(System.String); }
			set 
            {
                if (Entity != null)
				{
					OnEscalatedByChanging(ref value);
					if (!Object.Equals(Entity.EscalatedBy, value))
					{
						Entity.EscalatedBy = value;
						AddConditionalIsDirty();
                        OnEscalatedByChanged();
                    }
					RaisePropertyChanged(() => EscalatedBy);
				}
			}
		}
		/// <summary>
		///  Gets or Sets the EscalatedDate
		///</summary>
		public System.DateTime EscalatedDate
		{
			// Because this date is non-nullable, a missing entity reads as DateTime.MinValue
			// rather than null.
			get { return Entity != null ? Entity.EscalatedDate : default(System.DateTime); }
			set 
            {
                if (Entity != null)
				{
					OnEscalatedDateChanging(ref value);
					if (!Object.Equals(Entity.EscalatedDate, value))
					{
						Entity.EscalatedDate = value;
						AddConditionalIsDirty();
                        OnEscalatedDateChanged();
                    }
					RaisePropertyChanged(() => EscalatedDate);
				}
			}
		}
		/// <summary>
		///  Gets or Sets the EscalationTypeId
		///</summary>
		public System.String EscalationTypeId
		{
			get { return Entity != null ? Entity.EscalationTypeId : default(System.String); }
			set 
            {
                if (Entity != null)
				{
					OnEscalationTypeIdChanging(ref value);
					if (!Object.Equals(Entity.EscalationTypeId, value))
					{
						Entity.EscalationTypeId = value;
						AddConditionalIsDirty();
                        OnEscalationTypeIdChanged();
                    }
					RaisePropertyChanged(() => EscalationTypeId);
				}
			}
		}
		#endregion

		#region Expose Context		
		/// <summary>
		/// Constructor accepts a Navigation Context marker to track and handle navigation
		/// </summary>
		/// <param name="context">Optional Navigation Context to enable panel navigation</param>
		public OfficeMOCTaskEscalationViewModel(INavigationContext context, bool isStartMarkingDirty)
            :base(new OfficeMOCTaskEscalation(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
		{
			//Custom code can be placed within OnCreated method
			OnCreated();
			// Runs after OnCreated, so task splitting, status mapping and rule registration all
			// see whatever OnCreated has left on the entity.
			OnInitialised();
			
		}
		#endregion

		#region Initialise
		private RelayCommand _viewEscalationCommand;

        public RelayCommand ViewEscalationCommand
        {
            get
            {
                // Created on the first get and then cached. Cleanup nulls the field, so a get
                // after Cleanup builds a new command.
                return _viewEscalationCommand ?? (_viewEscalationCommand = new RelayCommand(ViewEscalation));
            }
        }
        
		private List<string> _roleList;
        /// <summary>
        /// Roles already in use, read only by the RoleIdentifier rule when it is evaluated. While
        /// this is null, the duplicate check never fires.
        /// </summary>
        public List<string> RoleList { get { return _roleList; } set { Set(() => RoleList, ref _roleList, value); } }

		private bool _isEdited;
        public bool IsEdited { get { return _isEdited; } set { Set(() => IsEdited, ref _isEdited, value); } }
		
		private string _statusShortCode;
        /// <summary>
        /// Both this and StatusColor are written only by SetStatus in this class.
        /// </summary>
        public string StatusShortCode { get { return _statusShortCode; } set { Set(() => StatusShortCode, ref _statusShortCode, value); } }

        private KPI _statusColor;
        public KPI StatusColor { get { return _statusColor; } set { Set(() => StatusColor, ref _statusColor, value); } }

        /// <summary>
        /// Holds wrappers for top-level escalated tasks only; child tasks are not listed here.
        /// </summary>
        private List<ViewModelBase.OfficeMOCTaskBreakDownDetailViewModel> _tasksList;
        public List<ViewModelBase.OfficeMOCTaskBreakDownDetailViewModel> TasksList
        {
            get
            {
                return _tasksList;
            }
            set
            {
                Set(() => TasksList, ref _tasksList, value);
            }
        }
		
		/// <summary>
		/// Holds every escalated task and all of its descendants in one flat, depth-first list.
		/// </summary>
		private List<OfficeMOCTaskBreakDownDetail> _saveTaskList;
        public List<OfficeMOCTaskBreakDownDetail> SaveTaskList
        {
            get
            {
                return _saveTaskList;
            }
            set
            {
                Set(() => SaveTaskList, ref _saveTaskList, value);
            }
        }

		private string _vesselName;
        /// <summary>
        /// Supplies only the vessel display text passed when navigating; it is not read from or
        /// written to the entity.
        /// </summary>
        public string VesselName { get { return _vesselName; } set { Set(() => VesselName, ref _vesselName, value); } }
  		
		private void OnInitialised()
		{
			SetTaskList();
			SetStatus();
			CreateValidations();
		}
		/// <summary>
		/// Does nothing when the entity's task list is null or empty; otherwise it rebuilds both
		/// lists from that task list.
		/// </summary>
		public void SetTaskList()
        {
            if (Entity.EscalateTaskList != null && Entity.EscalateTaskList.Any())
            {
				// The List constructor enumerates the Select immediately, so the wrappers exist
				// before the entity list is cleared below. Every wrapper shares this view model's
				// navigation context.
				TasksList = new List<ViewModelBase.OfficeMOCTaskBreakDownDetailViewModel>(Entity.EscalateTaskList.Select(x => new ViewModelBase.OfficeMOCTaskBreakDownDetailViewModel(x, NavigationContext,false)));
				SaveTaskList = new List<OfficeMOCTaskBreakDownDetail>();
				// Example: task A has children B and C, and B has child D. TasksList becomes [A]
				// and SaveTaskList becomes [A, B, D, C].
				Entity.EscalateTaskList.ToList().ForEach(tsk=> 
					{
						GetChildIds(tsk);
					}
				);              
                // Emptying the entity's list means a second call finds nothing and keeps the
                // earlier TasksList and SaveTaskList unchanged.
                Entity.EscalateTaskList.Clear();
            }
        }
		
		private void GetChildIds(OfficeMOCTaskBreakDownDetail tsk)
        {
            // Pre-order walk: a task is added before its children, and the recursion goes as deep
            // as the task tree.
            SaveTaskList.Add(tsk);
			if (tsk.ChildDetail != null && tsk.ChildDetail.Any())
			{
				tsk.ChildDetail.ToList().ForEach(child => GetChildIds(child));
			}
        }
        #endregion //Initialise
		
		#region Validation
		/// <summary>
		/// Each rule is a lambda that is re-evaluated on validation, so it sees the current
		/// MoaIdStatus, RoleList and field values. An empty string means valid. The method is
		/// virtual, so a subclass can replace the rules.
		/// </summary>
		protected virtual void CreateValidations()
        {
            // Role is required only while MoaIdStatus equals the Requested key: Requested with a
            // blank role gives "Role cannot be blank.". The duplicate check applies for any
            // status, so with RoleList holding "R1", entering "R1" gives "Role already exists.".
            AddPropertyValidation(() => RoleIdentifier, () => !(string.IsNullOrWhiteSpace(MoaIdStatus) || MoaIdStatus != EnumsHelper.GetKeyValue(MocEscalationStatus.Requested)
                || (!string.IsNullOrWhiteSpace(this.RoleIdentifier))) ? "Role cannot be blank." :
                (_roleList != null && _roleList.Any(x => x == this.RoleIdentifier)) ? "Role already exists." : string.Empty);

            // Reason is required only in the Requested state; a blank or any other status accepts
            // a blank reason.
            AddPropertyValidation(() => EscalateReason, () => !(string.IsNullOrWhiteSpace(MoaIdStatus) || MoaIdStatus != EnumsHelper.GetKeyValue(MocEscalationStatus.Requested)
                || (!string.IsNullOrWhiteSpace(this.EscalateReason))) ? "Reason for Escalation cannot be blank." : string.Empty);

			// The inverse of the rules above: a comment is required once the status is non-blank
			// and not Requested. For example, the Approved key with a blank comment returns
			// CommentBlankMessage.
			AddPropertyValidation(() => EscalateApproveRejectComment, () => !(string.IsNullOrWhiteSpace(MoaIdStatus) || MoaIdStatus == EnumsHelper.GetKeyValue(MocEscalationStatus.Requested)
                || (!string.IsNullOrWhiteSpace(this.EscalateApproveRejectComment))) ? Messages.CommentBlankMessage : string.Empty);
        }
        #endregion //Validation

        /// <summary>
        /// Maps MoaIdStatus to a KPI colour and a short code by comparing it against the enum key
        /// values.
        /// </summary>
        private void SetStatus()
        {
            if (MoaIdStatus == EnumsHelper.GetKeyValue(MocEscalationStatus.Requested))
            {
                StatusColor = KPI.Pending;
                StatusShortCode = "P";
            }
            else if (MoaIdStatus == EnumsHelper.GetKeyValue(MocEscalationStatus.Approved))
            {
                StatusColor = KPI.NotOverdue;
                StatusShortCode = "A";
            }
            else if (MoaIdStatus == EnumsHelper.GetKeyValue(MocEscalationStatus.Rejected))
            {
                StatusColor = KPI.Overdue;
                StatusShortCode = "RJ";
            }
            else
            {
                // Any other value, including null or blank, falls back to the same Pending colour
                // and "P" code as Requested.
                StatusColor = KPI.Pending;
                StatusShortCode = "P";
            }
        }

        private void ViewEscalation()
        {
            // Without an entity or a non-blank ModId, the command silently does nothing.
            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.ModId))
            {
                // Opens the escalation read-only with the side detail hidden. It passes this
                // wrapper's ID as ParentId plus the entity's ModId, VesId and MedId; if VesselName
                // was never set, the display text is null.
                VMService.ModuleNavigationService.OfficeManagementOfChange.OfficeManagementOfChangeNavigationEscalate(NavigationContext,
                    new OfficeManagementOfChangeParameter { ModId = Entity.ModId, SelectedVessel = new UserMenuItem { Identifier = Entity.VesId, DisplayText = VesselName }, IsViewMode = true,ParentId=ID,IsHideEscalatioSideDetail=true,MedId = Entity.MedId });
            }
        }

        #region Events
        /// <summary>
        /// A single public callback slot that owners can assign. Cleanup drops it.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// Invokes the callback only when one is assigned; with none, the call is a no-op.
        /// </summary>
        protected void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }
        #endregion //Events

        #region Cleanup
        /// <summary>
        /// The lists are cleared in place, so any other holder of the same list instance, such as
        /// the caller that assigned RoleList, also sees it empty. Fields are set directly, so no
        /// change notifications fire. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            _viewEscalationCommand = null;
            if (_roleList != null)
            {
                _roleList.Clear();
                _roleList = null;
            }
            if (_tasksList != null)
            {
                _tasksList.Clear();
                _tasksList = null;
            }
            if (_saveTaskList != null)
            {
                _saveTaskList.Clear();
                _saveTaskList = null;
            }
            if (ExternalChanges != null)
            {
                ExternalChanges = null;
            }
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Each property's Changing hook can rewrite the incoming value by reference, and its
        /// Changed hook runs only after a real change is stored. If no other part of the class
        /// implements a hook, calls to it do nothing.
        /// </summary>
        partial void OnMedIdChanging(ref System.String value);
        partial void OnMedIdChanged();
        partial void OnVesIdChanging(ref System.String value);
        partial void OnVesIdChanged();
        partial void OnModIdChanging(ref System.String value);
        partial void OnModIdChanged();
        partial void OnMoaIdStatusChanging(ref System.String value);
        partial void OnMoaIdStatusChanged();
        partial void OnStatusChanging(ref System.String value);
        partial void OnStatusChanged();
        partial void OnRoleIdentifierChanging(ref System.String value);
        partial void OnRoleIdentifierChanged();
        partial void OnEscalateToChanging(ref System.String value);
        partial void OnEscalateToChanged();
        partial void OnEscalateReasonChanging(ref System.String value);
        partial void OnEscalateReasonChanged();
        partial void OnEscalateApproveRejectCommentChanging(ref System.String value);
        partial void OnEscalateApproveRejectCommentChanged();
        partial void OnEscalationApprovedOnChanging(ref System.Nullable<System.DateTime> value);
        partial void OnEscalationApprovedOnChanged();
        partial void OnMed_DeletedChanging(ref System.Boolean value);
        partial void OnMed_DeletedChanged();
        partial void OnRoleNameChanging(ref System.String value);
        partial void OnRoleNameChanged();
        partial void OnEscalateToNameChanging(ref System.String value);
        partial void OnEscalateToNameChanged();
        partial void OnEscalatedByChanging(ref System.String value);
        partial void OnEscalatedByChanged();
        partial void OnEscalatedDateChanging(ref System.DateTime value);
        partial void OnEscalatedDateChanged();
        partial void OnEscalationTypeIdChanging(ref System.String value);
        partial void OnEscalationTypeIdChanged();
    }
}
