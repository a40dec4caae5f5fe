/*
 * Plugs the ProcurementTOM module into the framework's module base class. GetModuleInfo describes
 * the module with its name, a resource icon and a boolean set to false. RegisterViews records each
 * view type under the module name "ProcurementTOM" and a string key that is the view's own class
 * name. Some views are paired with a view model type and others are registered alone. The module
 * name is repeated as a literal in every call, so renaming it means changing each occurrence.
 */
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.ProcurementTOM.View.AddEditCategory;
using EvraTo.Framework.ProcurementTOM.View.CategoryMaintainer;
using EvraTo.Framework.ProcurementTOM.View.CategoryMaintainer.AddEditCategory;
using EvraTo.Framework.ProcurementTOM.View.CategoryMaintainer.MapRoleToCategory;
using EvraTo.Framework.ProcurementTOM.View.CategoryMaintainer.MapSystemArea;
using EvraTo.Framework.ProcurementTOM.View.InventoryMaintainer;
using EvraTo.Framework.ProcurementTOM.View.InventoryMaintainer.MapCategoryType;
using EvraTo.Framework.ProcurementTOM.View.RoleMaintainer;
using EvraTo.Framework.ProcurementTOM.View.RoleMaintainer.AddEditRole;
using EvraTo.Framework.ProcurementTOM.View.RoleMaintainer.MapCategoriesToRole;
using EvraTo.Framework.ProcurementTOM.View.RoleMaintainer.MappingUser;
using EvraTo.Framework.ProcurementTOM.View.TypeMaintainer;
using EvraTo.Framework.ProcurementTOM.View.TypeMaintainer.AddEditType;
using EvraTo.Framework.ProcurementTOM.View.TypeMaintainer.MapSystemArea;
using EvraTo.Framework.ProcurementTOM.ViewModel.AddEditCategory;
using EvraTo.Framework.ProcurementTOM.ViewModel.CategoryMaintainer.AddEditCategory;
using EvraTo.Framework.ProcurementTOM.ViewModel.CategoryMaintainer.MapRoleToCategory;
using EvraTo.Framework.ProcurementTOM.ViewModel.CategoryMaintainer.MapSystemArea;
using EvraTo.Framework.ProcurementTOM.ViewModel.InventoryMaintainer.MapCategoryType;
using EvraTo.Framework.ProcurementTOM.ViewModel.RoleMaintainer.AddEditRole;
using EvraTo.Framework.ProcurementTOM.ViewModel.RoleMaintainer.MapCategoriesToRole;
using EvraTo.Framework.ProcurementTOM.ViewModel.RoleMaintainer.MappingUser;
using EvraTo.Framework.ProcurementTOM.ViewModel.TypeMaintainer.AddEditType;
using EvraTo.Framework.ProcurementTOM.ViewModel.TypeMaintainer.MapSystemArea;

namespace EvraTo.Framework.ProcurementTOM
{
    /// <summary>
    /// Defines the <see cref="ModuleInit" />.
    /// </summary>
    public class ModuleInit : BaseModuleInit
    {
        /// <summary>
        /// The GetModuleInfo.
        /// </summary>
        /// <returns>The <see cref="ModuleInfo"/>.</returns>
        protected override ModuleInfo GetModuleInfo()
        {
            // The name here is the same string passed as the first argument to each RegisterView
            // call below, and the icon is built from the resource key "PurchasingGeometry".
            return new ModuleInfo("ProcurementTOM", new ResourceIcon("PurchasingGeometry"), false);
        }

        /// <summary>
        /// The RegisterViews.
        /// </summary>
        /// <param name="moduleService">The moduleService<see cref="IModuleService"/>.</param>
        public override void RegisterViews(IModuleService moduleService)
        {
            // A single type argument registers only the view, while the two-argument form also
            // names its view model. For example, the next line pairs AddEditCategoryView with
            // AddEditCategoryViewModel.
            moduleService.RegisterView<CategoryMaintainerView>("ProcurementTOM", "CategoryMaintainerView");
            moduleService.RegisterView<AddEditCategoryView, AddEditCategoryViewModel>("ProcurementTOM", "AddEditCategoryView");
            moduleService.RegisterView<RoleMaintainerView>("ProcurementTOM", "RoleMaintainerView");
            moduleService.RegisterView<AddEditTOMRoleView, AddEditTOMRoleViewModel>("ProcurementTOM", "AddEditTOMRoleView");
            moduleService.RegisterView<AddEditTypeView, AddEditTypeViewModel>("ProcurementTOM", "AddEditTypeView");
            moduleService.RegisterView<TypeMaintainerView>("ProcurementTOM", "TypeMaintainerView"); 
            moduleService.RegisterView<MapCategoriesToRoleView, MapCategoriesToRoleViewModel>("ProcurementTOM", "MapCategoriesToRoleView");
            moduleService.RegisterView<MapRolesToCategoryView, MapRolesToCategoryViewModel>("ProcurementTOM", "MapRolesToCategoryView");
            moduleService.RegisterView<MapUsersToRoleView, MapUsersToRoleViewModel>("ProcurementTOM", "MapUsersToRoleView");
            moduleService.RegisterView<MapSystemAreasToTOMTypeView, MapSystemAreasToTOMTypeViewModel>("ProcurementTOM", "MapSystemAreasToTOMTypeView");
            // AddCategoryView and its view model come from the View.AddEditCategory and
            // ViewModel.AddEditCategory namespaces. That makes it a separate registration from
            // AddEditCategoryView under CategoryMaintainer, with its own key.
            moduleService.RegisterView<AddCategoryView, AddCategoryViewModel>("ProcurementTOM", "AddCategoryView");
            moduleService.RegisterView<MapCategoryAndTypeToPartsView, MapCategoryAndTypeToPartsViewModel>("ProcurementTOM", "MapCategoryAndTypeToPartsView");
            moduleService.RegisterView<MapSystemAreasToTOMCategoryView, MapSystemAreasToTOMCategoryViewModel>("ProcurementTOM", "MapSystemAreasToTOMCategoryView");

            // The inventory views, like the three maintainer views, are registered without a view
            // model type.
            moduleService.RegisterView<InventorySystemAreaView>("ProcurementTOM", "InventorySystemAreaView");
            moduleService.RegisterView<InventoryPartsView>("ProcurementTOM", "InventoryPartsView");
        }
    }
}
