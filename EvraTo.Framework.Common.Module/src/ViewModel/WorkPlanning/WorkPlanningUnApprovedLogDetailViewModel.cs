/*
 * Exposes one WorkPlanningUnApprovedLogDetail as a bindable object. Its status, comment, time and
 * creator fields pass straight through to the wrapped entity. The only constructor builds a new
 * empty entity and then runs the creation and initialisation hooks, so every instance starts from
 * a blank log detail. Setters write to the entity and mark it dirty only when a value actually
 * changes.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    public partial class WorkPlanningUnApprovedLogDetailViewModel : BaseEntityWrapper<WorkPlanningUnApprovedLogDetail>
    {
        /// <summary>
        /// Each property follows one pattern. With no entity, the setter does nothing and raises no
        /// notification. Otherwise the Changing hook may rewrite the value by ref, and the entity
        /// is updated, marked dirty and the Changed hook runs only when the value differs.
        /// PropertyChanged is raised even when nothing changed. Example: setting StatusId to its
        /// current value raises a notification but leaves the dirty state alone.
        /// </summary>
        public string StatusId
        {
            get
            { return Entity?.StatusId; }
            set
            { if (Entity != null) { OnStatusIdChanging(ref value); if (!object.Equals(Entity.StatusId, value)) { Entity.StatusId = value; AddConditionalIsDirty(); OnStatusIdChanged(); }; RaisePropertyChanged(() => this.StatusId); }
            }
        }

        public string AuditLogComment
        {
            get
            { return Entity?.AuditLogComment; }
            set
            { if (Entity != null) { OnAuditLogCommentChanging(ref value); if (!object.Equals(Entity.AuditLogComment, value)) { Entity.AuditLogComment = value; AddConditionalIsDirty(); OnAuditLogCommentChanged(); }; RaisePropertyChanged(() => this.AuditLogComment); }
            }
        }

        public DateTime? LogDateTime
        {
            get
            { return Entity?.LogDateTime; }
            set
            { if (Entity != null) { OnLogDateTimeChanging(ref value); if (!object.Equals(Entity.LogDateTime, value)) { Entity.LogDateTime = value; AddConditionalIsDirty(); OnLogDateTimeChanged(); }; RaisePropertyChanged(() => this.LogDateTime); }
            }
        }

        public string CreatedByUser
        {
            get
            { return Entity?.CreatedByUser; }
            set
            { if (Entity != null) { OnCreatedByUserChanging(ref value); if (!object.Equals(Entity.CreatedByUser, value)) { Entity.CreatedByUser = value; AddConditionalIsDirty(); OnCreatedByUserChanged(); }; RaisePropertyChanged(() => this.CreatedByUser); }
            }
        }

        public string CreatedByUserRoleName
        {
            get
            { return Entity?.CreatedByUserRoleName; }
            set
            { if (Entity != null) { OnCreatedByUserRoleNameChanging(ref value); if (!object.Equals(Entity.CreatedByUserRoleName, value)) { Entity.CreatedByUserRoleName = value; AddConditionalIsDirty(); OnCreatedByUserRoleNameChanged(); }; RaisePropertyChanged(() => this.CreatedByUserRoleName); }
            }
        }

        /// <summary>
        /// Always starts from a fresh entity. OnCreated runs before OnInitialised, so
        /// initialisation sees any values that creation filled in.
        /// </summary>
        public WorkPlanningUnApprovedLogDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
         : base(new WorkPlanningUnApprovedLogDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Optional partial hooks. If no other part of the class implements one, calls to it do
        /// nothing. Changing hooks can replace the incoming value before it is compared.
        /// </summary>
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnAuditLogCommentChanging(ref string value);
        partial void OnAuditLogCommentChanged();
        partial void OnLogDateTimeChanging(ref DateTime? value);
        partial void OnLogDateTimeChanged();
        partial void OnCreatedByUserChanging(ref string value);
        partial void OnCreatedByUserChanged();
        partial void OnCreatedByUserRoleNameChanging(ref string value);
        partial void OnCreatedByUserRoleNameChanged();
    }
}
