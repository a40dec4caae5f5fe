/*
 * Routes ProcurementTOM navigation requests to the inherited NavigateToView under the
 * "ProcurementTOM" area. Most methods pack their arguments into a new dictionary keyed by fixed
 * strings ("RoleId", "TypeId", "CategoryId" and "Action"), so the key names, not the argument
 * order, carry the values to the view. The two system-area mappings pass their string argument
 * bare instead. Each call builds its own dictionary, so nothing is shared between navigations.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.ProcurementTOM
{
    /// <summary>
    /// The navigation of the ProcurementTOM area: each method opens the registered view its name stands for.
    /// </summary>
    public class ProcurementTOMNavigation : BaseModuleNavigation, IProcurementTOMNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public ProcurementTOMNavigation(IModuleService moduleService)
            : base("ProcurementTOM", moduleService)
        {
        }

        /// <inheritdoc />
        public void ProcurementTOMNavigationAddCategory(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Only the context is passed and no id goes to the view, unlike the edit path below,
            // which opens AddEditCategoryView.
            NavigateToView("ProcurementTOM", "AddCategoryView", navigationContext);
        }

        /// <inheritdoc />
        public void ProcurementTOMNavigationAddEditTOMRoleView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string roleId, System.Delegate callback)
        {
            // A null roleId is stored as a null value, which a Dictionary allows. The callback is
            // stored as object under "Action", so the receiver has to cast it back to a delegate
            // type to invoke it.
            NavigateToView("ProcurementTOM", "AddEditTOMRoleView", navigationContext, new Dictionary<string, object> { { "RoleId", roleId }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void ProcurementTOMNavigationAddEditType(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string typeId, System.Delegate callback)
        {
            // Same shape as the role call above but with a "TypeId" key, so a reader of this
            // dictionary looks for TypeId, not RoleId.
            NavigateToView("ProcurementTOM", "AddEditTypeView", navigationContext, new Dictionary<string, object> { { "TypeId", typeId }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void ProcurementTOMNavigationEditCategory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string categoryId)
        {
            // Editing opens the shared add/edit category view with a single CategoryId entry,
            // while adding a category opens AddCategoryView with no dictionary at all.
            NavigateToView("ProcurementTOM", "AddEditCategoryView", navigationContext, new Dictionary<string, object> { { "CategoryId", categoryId } });
        }

        /// <inheritdoc />
        public void ProcurementTOMNavigationMapCategoriesToRoleView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string roleId)
        {
            NavigateToView("ProcurementTOM", "MapCategoriesToRoleView", navigationContext, new Dictionary<string, object> { { "RoleId", roleId } });
        }

        /// <inheritdoc />
        public void ProcurementTOMNavigationMapRolesToCategoryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string categoryId, System.Action<EvraTo.Contracts.DtoClasses.PtomcategoryDetailMain> callback)
        {
            // The callback is typed Action<PtomcategoryDetailMain> only in this signature. In the
            // dictionary it is an object, so a cast to any other delegate type on the receiving
            // side throws InvalidCastException.
            NavigateToView("ProcurementTOM", "MapRolesToCategoryView", navigationContext, new Dictionary<string, object> { { "CategoryId", categoryId }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void ProcurementTOMNavigationMapSystemAreasToTOMCategoryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string catId)
        {
            // The id is passed as a plain string, not a dictionary, so this view gets a different
            // argument shape from the mapping views that take RoleId or CategoryId entries.
            NavigateToView("ProcurementTOM", "MapSystemAreasToTOMCategoryView", navigationContext, catId);
        }

        /// <inheritdoc />
        public void ProcurementTOMNavigationMapSystemAreasToTOMTypeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string parameter)
        {
            // Like the category mapping above, the string goes through bare, with no key.
            NavigateToView("ProcurementTOM", "MapSystemAreasToTOMTypeView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void ProcurementTOMNavigationMapUsersToRoleView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string roleId)
        {
            // This uses the same "RoleId" key as the role views above, so the spelling must stay
            // identical across all of them for any shared reader.
            NavigateToView("ProcurementTOM", "MapUsersToRoleView", navigationContext, new Dictionary<string, object> { { "RoleId", roleId } });
        }
    }
}
