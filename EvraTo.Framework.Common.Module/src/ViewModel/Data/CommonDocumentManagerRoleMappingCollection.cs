/*
 * Keeps the list of role mappings for a document manager item and keeps RoleCount, the number of
 * rows not marked deleted, current. Every collection change refreshes that count and calls the
 * optional OnRolesCollectionChanged callback. UpdateRoles brings the list in line with a set of
 * security roles by adding missing ones, restoring deleted ones and removing the rest. SelectAll
 * reflects whether every row is checked.
 */
using Microsoft.Practices.ObjectBuilder2;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Maintainer;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModelBase.DocumentManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Resource.Statics;
using DocumentManagerRoleMappingDetail = EvraTo.Framework.Common.Model.Marine.VoyageReporting.DocumentManagerRoleMappingDetail;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class CommonDocumentManagerRoleMappingCollection : SpecialisedObservableCollection<DocumentManagerRoleMappingDetailViewModel>
    {
        /// <summary>
        /// Optional callbacks set by the owner; Cleanup clears both so the collection no longer
        /// holds on to them.
        /// </summary>
        public System.Action OnRolesCollectionChanged;
        public System.Action RaiseExternalChanges;

        private string _dmId;
        private int _roleCount;
        private bool _selectAll;

        public string DmId
        {
            get { return _dmId; }
        }

        public int RoleCount
        {
            get { return _roleCount; }
        }

        public bool SelectAll
        {
            get { return _selectAll; }
        }
        /// <summary>
        /// An empty role list in the given context.
        /// </summary>
        public CommonDocumentManagerRoleMappingCollection(INavigationContext context) : base(context)
        {
        }

        public CommonDocumentManagerRoleMappingCollection(INavigationContext context, List<DocumentManagerRoleMappingDetail> items, bool isEdit) : this(context)
        {
            // An edit of an item with no roles starts with one "Not Applicable" row, so the list
            // is never empty while editing.
            if (items != null && items.Any())
                AddRange(items.Select(r => new DocumentManagerRoleMappingDetailViewModel(r, NavigationContext)));
            else if (isEdit)
                Add(new DocumentManagerRoleMappingDetailViewModel(new DocumentManagerRoleMappingDetail() { RoleIdentifier = EnumsHelper.GetKeyValue(WorkFlowRoleType.NA), RoleName = "Not Applicable" }, NavigationContext));
            UpdateRoleCount();
        }

        public CommonDocumentManagerRoleMappingCollection() : base(Services.Default.NavigationContext.DesignContext())
        {
            UpdateRoleCount();

            if (IsInDesignMode)
            {
            }
        }
        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            RaiseOnRolesCollectionChanged();
            // The count is recomputed after the base raises the change, so handlers run before
            // RoleCount is updated.
            UpdateRoleCount();
        }
        private void UpdateRoleCount()
        {
            // Rows flagged as deleted stay in the list but do not count: three rows with one
            // deleted give 2.
            _roleCount = this.Count(r => !r.IsDeleted);

            RaisePropertyChanged(() => RoleCount);
        }

        public void UpdateRoles(List<SecRoleResponse> items)
        {
            List<DocumentManagerRoleMappingDetail> userView = new List<DocumentManagerRoleMappingDetail>();

            if (items != null)
            {
                foreach (var role in items)
                {
                    userView.Add(new DocumentManagerRoleMappingDetail() { RoleIdentifier = role.RoleId, RoleName = role.RoleName, DmId = DmId });
                }

                // Roles not yet in the list are added and mark the collection dirty; a role
                // already present but flagged deleted is restored.
                items.ForEach(x =>
                {
                    if (!this.Any(y => y.RoleIdentifier == x.RoleId))
                    {
                        Add(new DocumentManagerRoleMappingDetailViewModel(new DocumentManagerRoleMappingDetail()
                        {
                            RoleIdentifier = x.RoleId,
                            RoleName = x.RoleName,
                            DmId = DmId
                        }, NavigationContext));
                        AddIsDirty();
                    }

                    if (this.Any(y => y.RoleIdentifier == x.RoleId && y.IsDeleted))
                    {
                        var item = this.FirstOrDefault(y => y.RoleIdentifier == x.RoleId);
                        if (item != null)
                        {
                            item.IsDeleted = false;
                        }
                    }
                });

                // Rows whose role is missing from the new list are removed, not flagged. A null
                // list leaves the collection as it is.
                if (items != null && this.Any(r => !items.Any(y => y.RoleId == r.RoleIdentifier)))
                {
                    var removedItems = this.Where(r => !items.Any(y => y.RoleId == r.RoleIdentifier)).ToList();
                    RemoveRange(removedItems);
                }
            }
            // Needed even with no add or remove, because restoring a deleted row changes no
            // membership and so raises no collection change.
            UpdateRoleCount();
        }

        private void RaiseOnRolesCollectionChanged()
        {
            if (OnRolesCollectionChanged != null)
            {
                OnRolesCollectionChanged();
            }
        }

        private void OnIsSelectAllChanged(bool isSelectAllValue)
        {
            // Applies the value to every row, marks the collection dirty and notifies the owner;
            // an empty list does none of this.
            if (Items != null && Items.Any())
            {
                Items.ForEach(x => x.SetIsChecked(isSelectAllValue));
                AddIsDirty();

                if (RaiseExternalChanges != null)
                {
                    RaiseExternalChanges();
                }
            }
        }

        public void SetSelectAll()
        {
            if (Items != null && Items.Any())
            {
                // True only when every row is checked. With no rows the previous value and its
                // notification are left as they were.
                _selectAll = Items.All(x => x.IsChecked);

                RaisePropertyChanged(() => SelectAll);
            }
        }

        public override void Cleanup()
        {
            this.OnRolesCollectionChanged = null;
            this.RaiseExternalChanges = null;
            base.Cleanup();
        }
    }
}
