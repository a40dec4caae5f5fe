namespace EvraTo.Framework.Common.ModuleNavigation.ProcurementTOM
{
    /// <summary>
    /// Opens the views of the ProcurementTOM area.
    /// </summary>
    public interface IProcurementTOMNavigation
    {
        /// <summary>
        /// Opens the view ProcurementTOMNavigationAddCategory stands for.
        /// </summary>
        void ProcurementTOMNavigationAddCategory(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view ProcurementTOMNavigationAddEditTOMRoleView stands for.
        /// </summary>
        void ProcurementTOMNavigationAddEditTOMRoleView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string roleId, System.Delegate callback);

        /// <summary>
        /// Opens the view ProcurementTOMNavigationAddEditType stands for.
        /// </summary>
        void ProcurementTOMNavigationAddEditType(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string typeId, System.Delegate callback);

        /// <summary>
        /// Opens the view ProcurementTOMNavigationEditCategory stands for.
        /// </summary>
        void ProcurementTOMNavigationEditCategory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string categoryId);

        /// <summary>
        /// Opens the view ProcurementTOMNavigationMapCategoriesToRoleView stands for.
        /// </summary>
        void ProcurementTOMNavigationMapCategoriesToRoleView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string roleId);

        /// <summary>
        /// Opens the view ProcurementTOMNavigationMapRolesToCategoryView stands for.
        /// </summary>
        void ProcurementTOMNavigationMapRolesToCategoryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string categoryId, System.Action<EvraTo.Contracts.DtoClasses.PtomcategoryDetailMain> callback);

        /// <summary>
        /// Opens the view ProcurementTOMNavigationMapSystemAreasToTOMCategoryView stands for.
        /// </summary>
        void ProcurementTOMNavigationMapSystemAreasToTOMCategoryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string catId);

        /// <summary>
        /// Opens the view ProcurementTOMNavigationMapSystemAreasToTOMTypeView stands for.
        /// </summary>
        void ProcurementTOMNavigationMapSystemAreasToTOMTypeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string parameter);

        /// <summary>
        /// Opens the view ProcurementTOMNavigationMapUsersToRoleView stands for.
        /// </summary>
        void ProcurementTOMNavigationMapUsersToRoleView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string roleId);
    }
}
