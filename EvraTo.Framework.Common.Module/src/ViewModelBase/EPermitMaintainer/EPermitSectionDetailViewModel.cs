/*
 * Wraps one EPermitSectionDetail step and manages the roles mapped to it. It builds a role
 * collection, loads the entity's mapped roles into it, and exposes the names of non-deleted roles
 * as one comma-joined string. It checks that a step marked applicable has at least one role, and
 * on save writes back only the role entities that changed. InitialiseRoleList must run before
 * MapRoleList, which otherwise adds nothing, and before UpdateRoles, which uses the collection
 * directly.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EPermitMaintainer
{
    public partial class EPermitSectionDetailViewModel : BaseEntityWrapper<EPermitSectionDetail>
    {
        /// <summary>
        /// Invoked each time RaiseCommandChanges runs, before the base command refresh.
        /// </summary>
        public Action ExternalChanges;
        private CommonEPermitRoleMappingCollection _roleList;
        private bool _isInViewMode;
        private bool _isApplicableYes;
        private bool _isApplicableNo;

        /// <summary>
        /// Writes are ignored without an entity. The changing hook may alter the value. Dirty
        /// marking and the changed hook run only on a real change, while PropertyChanged is raised
        /// on every write.
        /// </summary>
        public int? EspSequenceNo
        {
            get
            {
                return Entity == null ? null : Entity.EspSequenceNo;
            }
            set
            {
                if (Entity != null)
                {
                    OnEspSequenceNoChanging(ref value);
                    if (!Equals(Entity.EspSequenceNo, value))
                    {
                        Entity.EspSequenceNo = value;
                        AddConditionalIsDirty();
                        OnEspSequenceNoChanged();
                    }
                    RaisePropertyChanged(() => EspSequenceNo);
                }
            }
        }

        /// <summary>
        /// Example: roles A, B (deleted) and C give "A, C"; the result is null when there is no
        /// collection or every role is deleted.
        /// </summary>
        public string RoleNamesList => RoleList?.Any(x => !x.IsDeleted) == true ? string.Join(", ", RoleList?.Where(x => x.IsDeleted == false).Select(x => x.RoleName).ToList()) : null;

        /// <summary>
        /// The role-name text is refreshed here too, so bindings and validation see the current
        /// roles whenever commands are re-evaluated.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            ExternalChanges?.Invoke();
            RaisePropertyChanged(() => RoleNamesList);
            base.RaiseCommandChanges();
        }

        private void CreateValidations()
        {
            // Fails only when IsApplicableYes is set and no undeleted role name exists; null means
            // valid.
            AddPropertyValidation(() => RoleNamesList, () =>
                                     {
                                         if (string.IsNullOrWhiteSpace(RoleNamesList) && IsApplicableYes)
                                         {
                                             return "Atleast one role should be mapped against the step";
                                         }
                                         return null;
                                     });
        }

        private void InitialiseRoleList()
        {
            if (_roleList == null)
            {
                // EspId is copied into the collection once, when it is created.
                RoleList = new CommonEPermitRoleMappingCollection(NavigationContext)
                {
                    EspId = EspId
                };
                // Keeps RoleNamesList current as roles are added or removed; the handler is
                // detached in Cleanup.
                RoleList.CollectionChanged += RolesCollectionChanged;
            }
        }

        private void RolesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged(() => RoleNamesList);
        }

        private void AddRoleList()
        {
            if (_roleList != null && Entity != null && Entity.MappedRoleList != null && Entity.MappedRoleList.Any())
            {
                // Each mapped role entity is wrapped in its own view model and appended.
                _roleList.AddRange(Entity.MappedRoleList.Select(mr => new EPermitRoleDetailViewModel(mr, NavigationContext)));
            }
        }

        public void MapRoleList()
        {
            AddRoleList();
            RaisePropertyChanged(() => RoleNamesList);
        }

        /// <summary>
        /// Replaces the entity's mapped list with only the roles that need persisting: new roles
        /// (not deleted, no EsrId) and removals of saved roles (deleted, with EsrId). Unchanged
        /// saved roles, and new roles deleted before saving, are left out.
        /// </summary>
        public void SetSave()
        {
            if (Entity != null)
            {
                Entity.MappedRoleList = new List<EPermitRoleDetail>();
            }
            if (_roleList != null && _roleList.Any(r => (!r.IsDeleted && string.IsNullOrWhiteSpace(r.EsrId)) || (r.IsDeleted && !string.IsNullOrWhiteSpace(r.EsrId))))
            {
                Entity.MappedRoleList.AddRange(_roleList.Where(r => (!r.IsDeleted && string.IsNullOrWhiteSpace(r.EsrId)) || (r.IsDeleted && !string.IsNullOrWhiteSpace(r.EsrId)))
                                                              .Select(r => r.Entity));
            }
        }

        /// <summary>
        /// Hands the role choice to the collection, then marks the step dirty even if nothing
        /// changed, and raises command changes, which also fires ExternalChanges.
        /// </summary>
        public void UpdateRoles(List<SecRoleResponse> roles)
        {
            _roleList.UpdateRoles(roles);
            RaisePropertyChanged(() => RoleNamesList);
            AddIsDirty();
            RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            // The callback is dropped first, so teardown does not notify the owner.
            ExternalChanges = null;
            if (_roleList != null)
            {
                // The handler is detached before the collection is cleaned up and released.
                RoleList.CollectionChanged -= RolesCollectionChanged;
                _roleList.Cleanup();
                _roleList = null;
            }

            base.Cleanup();
        }
    }
}
