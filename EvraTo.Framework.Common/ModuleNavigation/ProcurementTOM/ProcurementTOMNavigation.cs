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
            NavigateToView("ProcurementTOM", "AddCategoryView", navigationContext);
        }

        /// <inheritdoc />
        public void ProcurementTOMNavigationAddEditTOMRoleView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback)
        {
            NavigateToView("ProcurementTOM", "AddEditTOMRoleView", navigationContext, new Dictionary<string, object> { { "RoleId", text }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void ProcurementTOMNavigationAddEditType(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback)
        {
            NavigateToView("ProcurementTOM", "AddEditTypeView", navigationContext, new Dictionary<string, object> { { "TypeId", text }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void ProcurementTOMNavigationEditCategory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("ProcurementTOM", "AddEditCategoryView", navigationContext, new Dictionary<string, object> { { "CategoryId", text } });
        }

        /// <inheritdoc />
        public void ProcurementTOMNavigationMapCategoriesToRoleView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("ProcurementTOM", "MapCategoriesToRoleView", navigationContext, new Dictionary<string, object> { { "RoleId", text } });
        }

        /// <inheritdoc />
        public void ProcurementTOMNavigationMapRolesToCategoryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Action<EvraTo.Contracts.DtoClasses.PtomcategoryDetailMain> callback)
        {
            NavigateToView("ProcurementTOM", "MapRolesToCategoryView", navigationContext, new Dictionary<string, object> { { "CategoryId", text }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void ProcurementTOMNavigationMapSystemAreasToTOMCategoryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("ProcurementTOM", "MapSystemAreasToTOMCategoryView", navigationContext, text);
        }

        /// <inheritdoc />
        public void ProcurementTOMNavigationMapSystemAreasToTOMTypeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("ProcurementTOM", "MapSystemAreasToTOMTypeView", navigationContext, text);
        }

        /// <inheritdoc />
        public void ProcurementTOMNavigationMapUsersToRoleView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("ProcurementTOM", "MapUsersToRoleView", navigationContext, new Dictionary<string, object> { { "RoleId", text } });
        }
    }
}
