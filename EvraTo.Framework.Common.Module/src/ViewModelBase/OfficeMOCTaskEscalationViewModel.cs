/*
 * Wraps an office change-management task escalation for binding. Its scalar properties write
 * through to the entity with dirty tracking, while the status display, task, risk-assessment and
 * vessel-name properties live only in the view model. SetTaskList turns the entity's escalated
 * tasks into row view models plus a flattened save list and then empties the entity's list,
 * whereas SetRiskAssessmentList wraps risk assessments without clearing them. The validation rules
 * depend on MoaIdStatus: a pending escalation needs a role and a reason, and any other non-blank
 * status needs an approve/reject comment. ViewEscalationCommand opens the linked change record in
 * view mode, and ExternalChanges is a callback slot that RaiseExternalChanges invokes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OfficeMOCTaskEscalationViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.OfficeManagementOfChange.OfficeMOCTaskEscalation>
    {
        #region Actions

        /// <summary>
        /// A single callback slot rather than an event: assigning it replaces any earlier handler,
        /// and RaiseExternalChanges invokes whatever is currently assigned.
        /// </summary>
        public Action ExternalChanges;

        #endregion Actions

        #region Variable

        /// <summary>
        /// Created lazily by ViewEscalationCommand and then reused, so bindings always receive the
        /// same command instance.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _viewEscalationCommand;
        private System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> _escalatorList;
        /// <summary>
        /// Role identifiers checked by the RoleIdentifier duplicate rule in CreateValidations;
        /// while this list is null, that rule never reports a duplicate.
        /// </summary>
        private System.Collections.Generic.List<string> _roleList;

        private bool _isEdited = false;
        private string _statusShortCode;
        private KPI _statusColor;
        private System.Collections.Generic.List<OfficeMOCTaskBreakDownDetailViewModel> _tasksList;
        /// <summary>
        /// A flat, depth-first list of every escalated task and its nested children, filled by
        /// SetTaskList through GetChildIds.
        /// </summary>
        private System.Collections.Generic.List<EvraTo.Contracts.Custom.OfficeManagementOfChange.OfficeMOCTaskBreakDownDetail> _saveTaskList;
        private string _vesselName;
        private System.Collections.Generic.List<OfficeMOCRiskAssessmentDetailViewModel> _riskAssessmentList;

        #endregion Variable

        #region Properties

        public string MedId
        {
            // Reads return null when no entity is wrapped; the other entity-backed properties fall
            // back in the same way to their type's default.
            get => Entity == null ? null : Entity.MedId;
            set
            {
                // Every entity-backed setter here follows this shape. With no entity the value is
                // dropped and nothing is notified. A differing value is written and marks the
                // wrapper dirty. The change notification fires on every assignment, even an
                // unchanged one.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MedId, value))
                    {
                        Entity.MedId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MedId);
                }
            }
        }

        public string VesId
        {
            get => Entity == null ? null : Entity.VesId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string ModId
        {
            get => Entity == null ? null : Entity.ModId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ModId, value))
                    {
                        Entity.ModId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ModId);
                }
            }
        }

        /// <summary>
        /// The escalation status key, compared against MocEscalationStatus keys; it decides which
        /// fields CreateValidations requires and which colour and short code SetStatus picks.
        /// </summary>
        public string MoaIdStatus
        {
            get => Entity == null ? null : Entity.MoaIdStatus;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MoaIdStatus, value))
                    {
                        Entity.MoaIdStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MoaIdStatus);
                }
            }
        }

        public string Status
        {
            get => Entity == null ? null : Entity.Status;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public string RoleIdentifier
        {
            get => Entity == null ? null : Entity.RoleIdentifier;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RoleIdentifier, value))
                    {
                        Entity.RoleIdentifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RoleIdentifier);
                }
            }
        }

        public string EscalateTo
        {
            get => Entity == null ? null : Entity.EscalateTo;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EscalateTo, value))
                    {
                        Entity.EscalateTo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EscalateTo);
                }
            }
        }

        public string EscalateReason
        {
            get => Entity == null ? null : Entity.EscalateReason;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EscalateReason, value))
                    {
                        Entity.EscalateReason = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EscalateReason);
                }
            }
        }

        public string EscalateApproveRejectComment
        {
            get => Entity == null ? null : Entity.EscalateApproveRejectComment;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EscalateApproveRejectComment, value))
                    {
                        Entity.EscalateApproveRejectComment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EscalateApproveRejectComment);
                }
            }
        }

        public DateTime? EscalationApprovedOn
        {
            // The null-conditional read yields null both when no entity exists and when no
            // approval date is set.
            get => Entity?.EscalationApprovedOn;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EscalationApprovedOn, value))
                    {
                        Entity.EscalationApprovedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EscalationApprovedOn);
                }
            }
        }

        public bool Med_Deleted
        {
            get => Entity == null ? false : Entity.Med_Deleted;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Med_Deleted, value))
                    {
                        Entity.Med_Deleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Med_Deleted);
                }
            }
        }

        public string RoleName
        {
            get => Entity == null ? null : Entity.RoleName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RoleName);
                }
            }
        }

        public string EscalateToName
        {
            get => Entity == null ? null : Entity.EscalateToName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EscalateToName, value))
                    {
                        Entity.EscalateToName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EscalateToName);
                }
            }
        }

        public string EscalatedBy
        {
            get => Entity == null ? null : Entity.EscalatedBy;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EscalatedBy, value))
                    {
                        Entity.EscalatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EscalatedBy);
                }
            }
        }

        public DateTime EscalatedDate
        {
            // Without an entity this reads as DateTime's default value rather than null, because
            // the property is not nullable.
            get => Entity == null ? new DateTime() : Entity.EscalatedDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EscalatedDate, value))
                    {
                        Entity.EscalatedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EscalatedDate);
                }
            }
        }

        public string EscalationTypeId
        {
            get => Entity == null ? null : Entity.EscalationTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EscalationTypeId, value))
                    {
                        Entity.EscalationTypeId = value;
                        AddConditionalIsDirty();
                        // Runs only for a real change and after the new id is stored, so the
                        // derived Type text is re-read from the updated value.
                        OnEscalationTypeIdChanged();
                    }

                    RaisePropertyChanged(() => EscalationTypeId);
                }
            }
        }

        private void OnEscalationTypeIdChanged()
        {
            RaisePropertyChanged(() => Type);
        }

        public GalaSoft.MvvmLight.Command.RelayCommand ViewEscalationCommand
        {
            get => _viewEscalationCommand ?? (_viewEscalationCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ViewEscalation));
        }

        public string Type
        {
            // A blank id, or one equal to the RaiseExternally key, shows the RaiseExternally
            // description; any other id, including one that matches no escalation type, shows the
            // Escalate description.
            get =>
                string.IsNullOrWhiteSpace(EscalationTypeId) || EscalationTypeId == EnumsHelper.GetKeyValue(EscalationType.RaiseExternally)
                ? EnumsHelper.GetDescription(EscalationType.RaiseExternally)
                : EnumsHelper.GetDescription(EscalationType.Escalate);
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Requires a wrapped entity, since Entity is dereferenced without a check. When the task
        /// list is null or empty nothing is touched, so TasksList and SaveTaskList keep whatever
        /// they held before.
        /// </summary>
        public void SetTaskList()
        {
            if (Entity.EscalateTaskList != null && Entity.EscalateTaskList.Any())
            {
                // Only top-level tasks become row view models. The List constructor enumerates the
                // Select at once, so the rows exist before the entity list is cleared below.
                TasksList = new System.Collections.Generic.List<OfficeMOCTaskBreakDownDetailViewModel>(Entity.EscalateTaskList.Select(x => new OfficeMOCTaskBreakDownDetailViewModel(x, NavigationContext, false)));
                // A fresh list on each call, so repeated calls do not pile up tasks from earlier
                // runs.
                SaveTaskList = new System.Collections.Generic.List<EvraTo.Contracts.Custom.OfficeManagementOfChange.OfficeMOCTaskBreakDownDetail>();

                // ToList takes a snapshot, so the walk does not depend on the Clear that follows.
                Entity.EscalateTaskList.ToList().ForEach(tsk =>
                {
                    GetChildIds(tsk);
                });

                // Empties the entity's task list only after its tasks have been taken into
                // TasksList and SaveTaskList.
                Entity.EscalateTaskList.Clear();
            }
        }

        /// <summary>
        /// Adds the task before recursing into its children, which gives pre-order. For example,
        /// task A with child B (whose own child is C) and a second child D yields A, B, C, D. A
        /// task whose ChildDetail is null or empty ends the recursion.
        /// </summary>
        private void GetChildIds(EvraTo.Contracts.Custom.OfficeManagementOfChange.OfficeMOCTaskBreakDownDetail tsk)
        {
            SaveTaskList.Add(tsk);

            if (tsk.ChildDetail != null && tsk.ChildDetail.Any())
            {
                tsk.ChildDetail.ToList().ForEach(child => GetChildIds(child));
            }
        }

        protected virtual void CreateValidations()
        {
            // Reports a blank role only when the status is non-blank, equals the pending key, and
            // the role is blank. Otherwise, in any status, a role already present in _roleList is
            // reported as a duplicate. For example, status pending with a blank role gives the
            // blank message, while status approve with a blank role skips that check.
            AddPropertyValidation(() => RoleIdentifier, () => !(string.IsNullOrWhiteSpace(MoaIdStatus) || MoaIdStatus != EnumsHelper.GetKeyValue(MocEscalationStatus.Pending) || !string.IsNullOrWhiteSpace(RoleIdentifier))
                ? "Role cannot be blank."
                : _roleList != null && _roleList.Any(x => x == RoleIdentifier)
                    ? "Role already exists."
                    : string.Empty);

            // The reason is required only when the status is non-blank and equals the pending key.
            AddPropertyValidation(() => EscalateReason, () => !(string.IsNullOrWhiteSpace(MoaIdStatus) || MoaIdStatus != EnumsHelper.GetKeyValue(MocEscalationStatus.Pending) || !string.IsNullOrWhiteSpace(EscalateReason))
                ? "Reason for Escalation cannot be blank."
                : string.Empty);

            // Mirrors the pending rules: the comment is required once the status is non-blank and
            // anything other than pending, such as approved or rejected.
            AddPropertyValidation(() => EscalateApproveRejectComment, () => !(string.IsNullOrWhiteSpace(MoaIdStatus) || MoaIdStatus == EnumsHelper.GetKeyValue(MocEscalationStatus.Pending) || !string.IsNullOrWhiteSpace(EscalateApproveRejectComment))
                ? Messages.CommentBlankMessage
                : string.Empty);
        }

        /// <summary>
        /// Maps the status key to display values: pending gives Pending and P, approve gives Pass
        /// and A, and reject gives Fail and RJ. Any other value, including null, falls back to the
        /// pending display.
        /// </summary>
        private void SetStatus()
        {
            if (MoaIdStatus == EnumsHelper.GetKeyValue(MocEscalationStatus.Pending))
            {
                StatusColor = KPI.Pending;
                StatusShortCode = "P";
            }
            else if (MoaIdStatus == EnumsHelper.GetKeyValue(MocEscalationStatus.Approve))
            {
                StatusColor = KPI.Pass;
                StatusShortCode = "A";
            }
            else if (MoaIdStatus == EnumsHelper.GetKeyValue(MocEscalationStatus.Reject))
            {
                StatusColor = KPI.Fail;
                StatusShortCode = "RJ";
            }
            else
            {
                StatusColor = KPI.Pending;
                StatusShortCode = "P";
            }
        }

        /// <summary>
        /// Requires a wrapped entity. Unlike SetTaskList, it leaves the entity's list in place, and
        /// it keeps any previous RiskAssessmentList when the source is null or empty.
        /// </summary>
        public void SetRiskAssessmentList()
        {
            if (Entity.EscalateRiskAssessmentList != null && Entity.EscalateRiskAssessmentList.Any())
            {
                RiskAssessmentList = new System.Collections.Generic.List<OfficeMOCRiskAssessmentDetailViewModel>(Entity.EscalateRiskAssessmentList.Select(x => new OfficeMOCRiskAssessmentDetailViewModel(x, NavigationContext, false)));
            }
        }

        private void ViewEscalation()
        {
            // Navigation needs the change id, so the command does nothing when there is no entity
            // or ModId is blank.
            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.ModId))
            {
                // Opens the record in view mode with the escalation side details hidden and passes
                // this escalation's ID as the parent. The vessel display text comes from
                // VesselName, so that must be set beforehand for a name to show.
                VMService.ModuleNavigationService.OfficeManagementOfChange.OfficeManagementOfChangeNavigationEscalate
                            (
                                NavigationContext,
                                new EvraTo.Framework.Common.ModuleNavigation.OfficeManagementOfChange.OfficeManagementOfChangeParameter
                                {
                                    ModId = Entity.ModId,
                                    SelectedVessel = new UserMenuItem { Identifier = Entity.VesId, DisplayText = VesselName },
                                    IsViewMode = true,
                                    ParentId = ID,
                                    IsHideEscalatioSideDetail = true,
                                    MedId = Entity.MedId,
                                }
                            );
            }
        }

        protected void RaiseExternalChanges()
        {
            // The null check stops an unassigned callback from throwing.
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        #endregion Methods

        /// <summary>
        /// The display-only properties from here on keep their value in the view model alone. They
        /// are not written to the entity, do not mark the wrapper dirty, and raise a change
        /// notification on every assignment, even an unchanged one.
        /// </summary>
        public string StatusShortCode
        {
            get { return _statusShortCode; }
            set
            {
                _statusShortCode = value;
                RaisePropertyChanged(() => StatusShortCode);
            }
        }

        public KPI StatusColor
        {
            get { return _statusColor; }
            set
            {
                _statusColor = value;
                RaisePropertyChanged(() => StatusColor);
            }
        }

        public System.Collections.Generic.List<OfficeMOCTaskBreakDownDetailViewModel> TasksList
        {
            get { return _tasksList; }
            set
            {
                _tasksList = value;
                RaisePropertyChanged(() => TasksList);
            }
        }

        public System.Collections.Generic.List<EvraTo.Contracts.Custom.OfficeManagementOfChange.OfficeMOCTaskBreakDownDetail> SaveTaskList
        {
            get { return _saveTaskList; }
            set
            {
                _saveTaskList = value;
                RaisePropertyChanged(() => SaveTaskList);
            }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                _vesselName = value;
                RaisePropertyChanged(() => VesselName);
            }
        }

        public System.Collections.Generic.List<OfficeMOCRiskAssessmentDetailViewModel> RiskAssessmentList
        {
            get { return _riskAssessmentList; }
            set
            {
                _riskAssessmentList = value;
                RaisePropertyChanged(() => RiskAssessmentList);
            }
        }

        /// <summary>
        /// Wraps a newly created entity and passes true to the base constructor, unlike the
        /// constructor that takes an existing entity.
        /// </summary>
        public OfficeMOCTaskEscalationViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new EvraTo.Contracts.Custom.OfficeManagementOfChange.OfficeMOCTaskEscalation(), context, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps the given entity instead of creating one, and runs the same OnInitialised step as
        /// the other entity constructor.
        /// </summary>
        public OfficeMOCTaskEscalationViewModel(EvraTo.Contracts.Custom.OfficeManagementOfChange.OfficeMOCTaskEscalation entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Leaves the base wrapper in its default state and skips OnInitialised, unlike the other
        /// two constructors.
        /// </summary>
        public OfficeMOCTaskEscalationViewModel()
        {
        }
    }
}
