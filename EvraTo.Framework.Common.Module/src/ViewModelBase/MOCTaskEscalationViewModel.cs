/*
 * Wraps a MOCTaskEscalation entity for data binding and navigation. Each entity-backed property
 * reads straight through to the entity, and its setter writes, marks the wrapper dirty and raises
 * PropertyChanged. SetTaskList turns the entity's escalated task tree into child view models plus
 * a flat list, then empties the entity's list. SetRiskAssessmentList wraps the risk assessments
 * the same way. The validation rules depend on the MoaIdStatus key: pending escalations need a
 * role and a reason, and decided ones need a comment. ViewEscalationCommand opens the related
 * change record in view mode, using VesselName for the vessel label.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.ManagementOfChange;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MOCTaskEscalationViewModel : BaseEntityWrapper<MOCTaskEscalation>
    {
        /// <summary>
        /// Wraps an existing entity and starts dirty tracking by default. It passes false as the
        /// third base flag, where the constructors that create a new entity pass true.
        /// </summary>
        public MOCTaskEscalationViewModel(MOCTaskEscalation entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        public MOCTaskEscalationViewModel(MOCTaskEscalation entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Creates a wrapper around a new, empty MOCTaskEscalation, with dirty tracking started by
        /// default.
        /// </summary>
        public MOCTaskEscalationViewModel(Services.INavigationContext context)
            : this(context, true)
        {
        }

        public MOCTaskEscalationViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new MOCTaskEscalation(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Optional callback fired by RaiseExternalChanges. It is a public field, so callers assign
        /// it directly rather than subscribing with +=.
        /// </summary>
        public Action ExternalChanges;

        #region Properties

        private RelayCommand _viewEscalationCommand;
        public RelayCommand ViewEscalationCommand
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards.
                return _viewEscalationCommand ?? (_viewEscalationCommand = new RelayCommand(ViewEscalation));
            }
        }

        /// <summary>
        /// Entity-backed property pattern: the getter returns the type default when there is no
        /// entity, and writes are ignored in that case. Object.Equals handles nulls on either side.
        /// Dirty marking happens only on a real change, but PropertyChanged is raised on every set
        /// while an entity exists.
        /// </summary>
        public string MedId { get { return Entity == null ? null : Entity.MedId; } set { if (Entity != null) { if (!Object.Equals(Entity.MedId, value)) { Entity.MedId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => MedId); } } }
        public string VesId { get { return Entity == null ? null : Entity.VesId; } set { if (Entity != null) { if (!Object.Equals(Entity.VesId, value)) { Entity.VesId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesId); } } }
        public string ModId { get { return Entity == null ? null : Entity.ModId; } set { if (Entity != null) { if (!Object.Equals(Entity.ModId, value)) { Entity.ModId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ModId); } } }
        public string MoaIdStatus { get { return Entity == null ? null : Entity.MoaIdStatus; } set { if (Entity != null) { if (!Object.Equals(Entity.MoaIdStatus, value)) { Entity.MoaIdStatus = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => MoaIdStatus); } } }
        public string Status { get { return Entity == null ? null : Entity.Status; } set { if (Entity != null) { if (!Object.Equals(Entity.Status, value)) { Entity.Status = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Status); } } }
        public string RoleIdentifier { get { return Entity == null ? null : Entity.RoleIdentifier; } set { if (Entity != null) { if (!Object.Equals(Entity.RoleIdentifier, value)) { Entity.RoleIdentifier = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RoleIdentifier); } } }
        public string EscalateTo { get { return Entity == null ? null : Entity.EscalateTo; } set { if (Entity != null) { if (!Object.Equals(Entity.EscalateTo, value)) { Entity.EscalateTo = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => EscalateTo); } } }
        public string EscalateReason { get { return Entity == null ? null : Entity.EscalateReason; } set { if (Entity != null) { if (!Object.Equals(Entity.EscalateReason, value)) { Entity.EscalateReason = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => EscalateReason); } } }
        public string EscalateApproveRejectComment { get { return Entity == null ? null : Entity.EscalateApproveRejectComment; } set { if (Entity != null) { if (!Object.Equals(Entity.EscalateApproveRejectComment, value)) { Entity.EscalateApproveRejectComment = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => EscalateApproveRejectComment); } } }
        public DateTime? EscalationApprovedOn { get { return Entity == null ? default(DateTime?) : Entity.EscalationApprovedOn; } set { if (Entity != null) { if (!Object.Equals(Entity.EscalationApprovedOn, value)) { Entity.EscalationApprovedOn = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => EscalationApprovedOn); } } }
        public bool Med_Deleted { get { return Entity == null ? default(bool) : Entity.Med_Deleted; } set { if (Entity != null) { if (!Object.Equals(Entity.Med_Deleted, value)) { Entity.Med_Deleted = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Med_Deleted); } } }
        public string RoleName { get { return Entity == null ? null : Entity.RoleName; } set { if (Entity != null) { if (!Object.Equals(Entity.RoleName, value)) { Entity.RoleName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RoleName); } } }
        public string EscalateToName { get { return Entity == null ? null : Entity.EscalateToName; } set { if (Entity != null) { if (!Object.Equals(Entity.EscalateToName, value)) { Entity.EscalateToName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => EscalateToName); } } }
        public string EscalatedBy { get { return Entity == null ? null : Entity.EscalatedBy; } set { if (Entity != null) { if (!Object.Equals(Entity.EscalatedBy, value)) { Entity.EscalatedBy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => EscalatedBy); } } }
        /// <summary>
        /// With no entity this returns DateTime.MinValue, because the property is not nullable.
        /// </summary>
        public DateTime EscalatedDate { get { return Entity == null ? default(DateTime) : Entity.EscalatedDate; } set { if (Entity != null) { if (!Object.Equals(Entity.EscalatedDate, value)) { Entity.EscalatedDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => EscalatedDate); } } }
        public string EscalationTypeId
        {
            get { return Entity == null ? null : Entity.EscalationTypeId; }
            set
            {
                if (Entity != null)
                {
                    // Only on a real change, the derived Type property is also notified.
                    if (!Object.Equals(Entity.EscalationTypeId, value)) { Entity.EscalationTypeId = value; AddConditionalIsDirty(); OnEscalationTypeIdChanged(); } RaisePropertyChanged(() => EscalationTypeId);
                }
            }
        }

        /// <summary>
        /// Lookups consulted by the role duplicate check. While this is null, that check is
        /// skipped.
        /// </summary>
        private List<Lookup> _escalatorList;
        private bool _isEdited;
        private string _statusShortCode;
        private KPI _statusColor;
        private List<MOCTaskBreakDownDetailViewModel> _tasksList;
        private List<MOCTaskBreakDownDetail> _saveTaskList;
        private string _vesselName;
        private List<MOCRiskAssessmentDetailViewModel> _riskAssessmentList;
        public string Type
        {
            get
            {
                // A blank id or the Level1 key gives the Level1 description. Any other non-blank
                // id, including an unrecognised one, gives the Level2 description.
                return !string.IsNullOrWhiteSpace(EscalationTypeId) && EscalationTypeId != EnumsHelper.GetKeyValue(EscalationType.MOCLevel1) ? EnumsHelper.GetDescription(EscalationType.MOCLevel2) : EnumsHelper.GetDescription(EscalationType.MOCLevel1);
            }
        }

        #endregion

        #region Methods

        public void SetTaskList()
        {
            // An empty or null task list leaves TasksList and SaveTaskList with whatever they held
            // before.
            if (Entity.EscalateTaskList != null && Entity.EscalateTaskList.Any())
            {
                // new List forces the Select to run now. A lazy projection would otherwise read
                // the entity list after the Clear below and come up empty.
                TasksList = new List<MOCTaskBreakDownDetailViewModel>(Entity.EscalateTaskList.Select(x => new MOCTaskBreakDownDetailViewModel(x, NavigationContext, false)));
                SaveTaskList = new List<MOCTaskBreakDownDetail>();
                // Iterates over a snapshot and flattens every task tree into SaveTaskList.
                Entity.EscalateTaskList.ToList().ForEach(tsk => { GetChildIds(tsk); });
                // After this the tasks live only in TasksList and SaveTaskList, so a second call
                // finds an empty list and changes nothing.
                Entity.EscalateTaskList.Clear();
            }
        }

        public void SetRiskAssessmentList()
        {
            if (Entity.EscalateRiskAssessmentList != null && Entity.EscalateRiskAssessmentList.Any())
            {
                // Unlike the task list, the entity's risk assessments are not cleared, so each
                // call rebuilds the view models.
                RiskAssessmentList = new List<MOCRiskAssessmentDetailViewModel>(Entity.EscalateRiskAssessmentList.Select(x => new MOCRiskAssessmentDetailViewModel(x, NavigationContext, false)));
            }
        }

        /// <summary>
        /// Adds a parent before its children, depth first. For example, A with children B (which
        /// has child C) and D is added as A, B, C, D.
        /// </summary>
        private void GetChildIds(MOCTaskBreakDownDetail tsk)
        {
            SaveTaskList.Add(tsk);
            if (tsk.ChildDetail != null && tsk.ChildDetail.Any())
            {
                tsk.ChildDetail.ToList().ForEach(child => GetChildIds(child));
            }
        }

        protected virtual void CreateValidations()
        {
            // When the status is pending and the role is blank, the error is "Role cannot be
            // blank.". Otherwise, regardless of status, a lookup with the same Identifier and a
            // Description equal to the pending key yields "Role already exists.". An empty string
            // means the value is valid.
            AddPropertyValidation(() => RoleIdentifier, () => !string.IsNullOrWhiteSpace(MoaIdStatus) && MoaIdStatus == EnumsHelper.GetKeyValue(MocEscalationStatus.Pending) && string.IsNullOrWhiteSpace(RoleIdentifier) ? "Role cannot be blank." : (_escalatorList != null && _escalatorList.Any(x => x.Identifier == RoleIdentifier && x.Description == EnumsHelper.GetKeyValue(MocEscalationStatus.Pending)) ? "Role already exists." : string.Empty));
            // The reason is required only while the escalation is pending.
            AddPropertyValidation(() => EscalateReason, () => !string.IsNullOrWhiteSpace(MoaIdStatus) && MoaIdStatus == EnumsHelper.GetKeyValue(MocEscalationStatus.Pending) && string.IsNullOrWhiteSpace(EscalateReason) ? "Reason for Escalation cannot be blank." : string.Empty);
            // A comment is required once the status is non-blank and not pending, for example
            // approved or rejected. A blank status requires none of these three fields.
            AddPropertyValidation(() => EscalateApproveRejectComment, () => !string.IsNullOrWhiteSpace(MoaIdStatus) && MoaIdStatus != EnumsHelper.GetKeyValue(MocEscalationStatus.Pending) && string.IsNullOrWhiteSpace(EscalateApproveRejectComment) ? Messages.CommentBlankMessage : string.Empty);
        }

        public void CreateValidationForEscalationUser()
        {
            // Fails if either the id or the display name is blank, so a name typed without a
            // selected user is still an error. A valid value returns null here rather than an
            // empty string.
            AddPropertyValidation(() => EscalateToName, () => string.IsNullOrWhiteSpace(EscalateTo) || string.IsNullOrWhiteSpace(EscalateToName) ? "Name cannot be blank." : null);

        }


        private void SetStatus()
        {
            // Maps the status key to a colour and short code. Approved is shown with KPI.Open, and
            // blank or unrecognised keys fall back to the pending display.
            if (MoaIdStatus == EnumsHelper.GetKeyValue(MocEscalationStatus.Pending))
            {
                StatusColor = KPI.Pending;
                StatusShortCode = "P";
            }
            else if (MoaIdStatus == EnumsHelper.GetKeyValue(MocEscalationStatus.Approved))
            {
                StatusColor = KPI.Open;
                StatusShortCode = "A";
            }
            else if (MoaIdStatus == EnumsHelper.GetKeyValue(MocEscalationStatus.Rejected))
            {
                StatusColor = KPI.Rejected;
                StatusShortCode = "RJ";
            }
            else
            {
                StatusColor = KPI.Pending;
                StatusShortCode = "P";
            }
        }

        private void ViewEscalation()
        {
            // Does nothing without an entity or a ModId.
            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.ModId))
            {
                // ParentId carries this wrapper's ID. The vessel label comes from VesselName, so
                // it is null unless VesselName was set first.
                var managementOfChangeParameter = new ManagementOfChangeParameter()
                {
                    ModId = Entity.ModId,
                    SelectedVessel = new UserMenuItem
                    {
                        Identifier = Entity.VesId,
                        DisplayText = VesselName
                    },
                    IsViewMode = true,
                    ParentId = ID,
                    IsHideEscalatioSideDetail = true,
                    MedId = Entity.MedId
                
                };
                VMService.ModuleNavigationService.ManagementOfChange.ManagementOfChangeNavigationEscalate(NavigationContext, managementOfChangeParameter);
            }
        }

        private void OnEscalationTypeIdChanged()
        {
            // Type is computed and has no setter, so bindings learn about its change only through
            // this notification.
            RaisePropertyChanged(() => Type);
        }

        protected void RaiseExternalChanges()
        {
            // The null check avoids calling the callback when nothing has been assigned.
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        #endregion

        /// <summary>
        /// View-only state: the setters below skip the equality check and do not mark the entity
        /// dirty.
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

        /// <summary>
        /// Filled by SetTaskList. Replacing the list notifies bindings, but changes to items inside
        /// it do not.
        /// </summary>
        public List<MOCTaskBreakDownDetailViewModel> TasksList
        {
            get { return _tasksList; }
            set
            {
                _tasksList = value;
                RaisePropertyChanged(() => TasksList);
            }
        }

        /// <summary>
        /// Flattened pre-order copy of the escalated task trees, parents followed by their
        /// descendants.
        /// </summary>
        public List<MOCTaskBreakDownDetail> SaveTaskList
        {
            get { return _saveTaskList; }
            set
            {
                _saveTaskList = value;
                RaisePropertyChanged(() => SaveTaskList);
            }
        }

        /// <summary>
        /// Shown as the vessel display text when ViewEscalation navigates.
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                _vesselName = value;
                RaisePropertyChanged(() => VesselName);
            }
        }

        /// <summary>
        /// Filled by SetRiskAssessmentList and replaced as a whole on each call.
        /// </summary>
        public List<MOCRiskAssessmentDetailViewModel> RiskAssessmentList
        {
            get { return _riskAssessmentList; }
            set
            {
                _riskAssessmentList = value;
                RaisePropertyChanged(() => RiskAssessmentList);
            }
        }
    }
}
