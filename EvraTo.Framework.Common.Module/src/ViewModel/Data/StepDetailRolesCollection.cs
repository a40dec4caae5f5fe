/*
 * Holds the roles attached to a workflow step as wrapped view models and keeps them in step with a
 * role list loaded from the service. Removal is soft: a role missing from the incoming list stays
 * in the collection and only has IsDeleted set, and reappearing roles are restored. The
 * constructors fill the collection from saved roles or, when editing a step with none, from a
 * single "Not Applicable" placeholder.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.WorkFlowMaintainer;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Maintainer;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class StepDetailRolesCollection : SpecialisedObservableCollection<WorkFlowRoleDetailViewModel>
    {
        /// <summary>
        /// An empty role list in the given context.
        /// </summary>
        public StepDetailRolesCollection(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// A null or empty list gives an empty collection when viewing, but a single "Not
        /// Applicable" placeholder role when isEdit is true.
        /// </summary>
        public StepDetailRolesCollection(INavigationContext context, List<WorkFlowRoleDetail> items, bool isEdit)
            : this(context)
        {

            if (items != null && items.Any())
            {
                this.AddRange(items.Select(r => new WorkFlowRoleDetailViewModel(r, this.NavigationContext)));
            }
            else if (isEdit)
            {
                this.Add(new WorkFlowRoleDetailViewModel(new WorkFlowRoleDetail
                {
                    RoleId = EnumsHelper.GetKeyValue(WorkFlowRoleType.NotApplicable),
                    RoleName = "Not Applicable"

                }, this.NavigationContext));
            }
        }

        /// <summary>
        /// Parameterless form backed by a design-time navigation context.
        /// </summary>
        public StepDetailRolesCollection()
            : base(Services.Default.NavigationContext.DesignContext())
        {
        }

        public void AddRoles(List<WorkFlowRoleDetail> items)
        {

            // Appends every given role without checking for RoleIds already present, so calling it
            // twice duplicates rows.
            if (items != null && items.Any())
            {
                this.AddRange(items.Select(r => new WorkFlowRoleDetailViewModel(r, this.NavigationContext)));
            }
        }

        /// <summary>
        /// Same as the other overload, but first copies only RoleId and RoleName from each response
        /// into a new role detail.
        /// </summary>
        public void AddRoles(List<WorkFlowMaintainerRoleResponse> items)
        {

            if (items != null && items.Any())
            {
                this.AddRange(items.Select(r => new WorkFlowRoleDetailViewModel(
                                                     new WorkFlowRoleDetail
                                                     {
                                                         RoleId = r.RoleId,
                                                         RoleName = r.RoleName
                                                     }, this.NavigationContext)));
            }
        }

        public void UpdateRoles(List<WorkFlowMaintainerRoleResponse> items)
        {
            // A null list changes nothing, while a non-null empty list marks every existing role
            // as deleted in the final step.
            if (items != null)
            {
                items.ForEach(x =>
                {
                    // Example: the collection holds A and B (deleted), the list holds B and C; C
                    // is added here and the collection becomes dirty.
                    if (!this.Any(y => y.RoleId == x.RoleId))
                    {
                        this.Add(new WorkFlowRoleDetailViewModel(
                                                     new WorkFlowRoleDetail
                                                     {
                                                         RoleId = x.RoleId,
                                                         RoleName = x.RoleName
                                                     }, this.NavigationContext));
                        AddIsDirty();
                    }
                    // Continuing the example, B is in the list again, so its deleted flag is
                    // cleared.
                    if (this.Any(y => y.RoleId == x.RoleId && y.IsDeleted))
                    {
                        var role = this.FirstOrDefault(y => y.RoleId == x.RoleId);
                        if (role != null)
                        {
                            role.IsDeleted = false;
                        }
                    }

                });
                // Finally A, absent from the list, is flagged deleted rather than removed, so its
                // row remains in the collection.
                this.Where(r => !items.Any(y => y.RoleId == r.RoleId))
                    .ToList()
                    .ForEach(x => x.IsDeleted = true);
            }
        }
    }
}
