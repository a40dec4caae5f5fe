/*
 * Wraps a workflow role detail for binding, passing role id, name, status, deleted flag and
 * workflow id through to the entity with change tracking. Each setter first calls a Changing
 * partial hook that may rewrite the incoming value, then stores it only if it differs, marks the
 * row dirty and calls a Changed hook, and last raises PropertyChanged. A hook with no body
 * elsewhere in the class has no effect, and the setter then acts as a plain pass-through.
 */
using EvraTo.Contracts.Custom.WorkFlowMaintainer;
using EvraTo.Contracts.LL;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.PMSBuilder;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class WorkFlowRoleDetailViewModel : BaseEntityWrapper<WorkFlowRoleDetail>
    {
        /// <summary>
        /// Forwards isStartMarkingDirty to the base with the other two arguments fixed; nothing
        /// else runs while the object is built.
        /// </summary>
        public WorkFlowRoleDetailViewModel(WorkFlowRoleDetail entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Sets isStartMarkingDirty to true by chaining to the constructor above.
        /// </summary>
        public WorkFlowRoleDetailViewModel(WorkFlowRoleDetail entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        #region Entity
        public string RoleId
        {
            // Returns null with no Entity; the setter then skips both hooks, so a Changing hook
            // never runs without an Entity.
            get { return Entity != null ? Entity.RoleId : null; }
            set
            {
                if (Entity != null)
                {
                    // The changing hook takes the value by ref and may replace it before the
                    // comparison, so the dirty check and the stored value both use whatever the
                    // hook leaves.
                    OnRoleIdChanging(ref value);
                    if (!Equals(Entity.RoleId, value))
                    {
                        Entity.RoleId = value;
                        AddConditionalIsDirty();
                        // The changed hook runs only on a real change, after the new value is
                        // stored and the row marked dirty.
                        OnRoleIdChanged();
                    }
                    RaisePropertyChanged(() => RoleId);
                }
            }
        }
        public string RoleName
        {
            get { return Entity != null ? Entity.RoleName : null; }
            set
            {
                if (Entity != null)
                {
                    // Example: if the hook turns an incoming value into the one already stored,
                    // the row stays clean and OnRoleNameChanged is skipped, though PropertyChanged
                    // is still raised.
                    OnRoleNameChanging(ref value);
                    if (!Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty();
                        OnRoleNameChanged();
                    }
                    RaisePropertyChanged(() => RoleName);
                }
            }
        }
        public string StatusId
        {
            get { return Entity != null ? Entity.StatusId : null; }
            set
            {
                if (Entity != null)
                {
                    OnStatusIdChanging(ref value);
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                        OnStatusIdChanged();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }
        public bool IsDeleted
        {
            // Reads as false with no Entity, so a row with no entity shows as not deleted.
            get { return Entity != null ? Entity.IsDeleted : false; }
            set
            {
                if (Entity != null)
                {
                    // Same order as the string properties: the hook may adjust the flag first,
                    // then a real change is stored, marked dirty and reported.
                    OnIsDeletedChanging(ref value);
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public string WfaId
        {
            get { return Entity != null ? Entity.WfaId : null; }
            set
            {
                if (Entity != null)
                {
                    OnWfaIdChanging(ref value);
                    // The static Equals compares the strings by value and is case-sensitive, so a
                    // change in letter case alone counts as a change.
                    if (!Equals(Entity.WfaId, value))
                    {
                        Entity.WfaId = value;
                        AddConditionalIsDirty();
                        OnWfaIdChanged();
                    }
                    RaisePropertyChanged(() => WfaId);
                }
            }
        }
        #endregion

        /// <summary>
        /// Each property pairs a Changing hook that takes the value by ref with a Changed hook that
        /// takes nothing; with no body elsewhere, the ref value reaches the comparison untouched.
        /// </summary>
        partial void OnRoleIdChanging(ref string value);
        partial void OnRoleIdChanged();
        partial void OnRoleNameChanging(ref string value);
        partial void OnRoleNameChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnWfaIdChanging(ref string value);
        partial void OnWfaIdChanged();
    }
}
