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
            Navigate(nameof(ProcurementTOMNavigationAddCategory), navigationContext);
        }

        /// <inheritdoc />
        public void ProcurementTOMNavigationAddEditTOMRoleView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback)
        {
            Navigate(nameof(ProcurementTOMNavigationAddEditTOMRoleView), navigationContext, new Dictionary<string, object> { { "RoleId", text }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void ProcurementTOMNavigationAddEditType(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback)
        {
            Navigate(nameof(ProcurementTOMNavigationAddEditType), navigationContext, new Dictionary<string, object> { { "TypeId", text }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void ProcurementTOMNavigationEditCategory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(ProcurementTOMNavigationEditCategory), navigationContext, new Dictionary<string, object> { { "CategoryId", text } });
        }

        /// <inheritdoc />
        public void ProcurementTOMNavigationMapCategoriesToRoleView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(ProcurementTOMNavigationMapCategoriesToRoleView), navigationContext, new Dictionary<string, object> { { "RoleId", text } });
        }

        /// <inheritdoc />
        public void ProcurementTOMNavigationMapRolesToCategoryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Action<EvraTo.Contracts.DtoClasses.PtomcategoryDetailMain> callback)
        {
            Navigate(nameof(ProcurementTOMNavigationMapRolesToCategoryView), navigationContext, new Dictionary<string, object> { { "CategoryId", text }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void ProcurementTOMNavigationMapSystemAreasToTOMCategoryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(ProcurementTOMNavigationMapSystemAreasToTOMCategoryView), navigationContext, text);
        }

        /// <inheritdoc />
        public void ProcurementTOMNavigationMapSystemAreasToTOMTypeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(ProcurementTOMNavigationMapSystemAreasToTOMTypeView), navigationContext, text);
        }

        /// <inheritdoc />
        public void ProcurementTOMNavigationMapUsersToRoleView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(ProcurementTOMNavigationMapUsersToRoleView), navigationContext, new Dictionary<string, object> { { "RoleId", text } });
        }
    }
}
