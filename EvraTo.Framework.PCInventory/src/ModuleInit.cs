/*
 * Plugs the module into the host framework. GetModuleInfo describes the module by the name and
 * icon key from Constants, and RegisterViews maps each view to its view model under that module
 * name.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PCInventory.View.Start;
using EvraTo.Framework.PCInventory.View.Start.AddPcInventory;
using EvraTo.Framework.PCInventory.ViewModel.AddPcInventory;
using EvraTo.Framework.PCInventory.ViewModel.Start;

namespace EvraTo.Framework.PCInventory
{
    public class ModuleInit : BaseModuleInit
    {
        protected override ModuleInfo GetModuleInfo()
        {
            return new ModuleInfo(Constants.ModuleName, new ResourceIcon(Constants.ModuleIcon), false);
        }

        public override void RegisterViews(IModuleService moduleService)
        {
            // The start view and the add/edit dialog each pair a view type with a view model,
            // keyed by the module name and a view key from Constants.
            moduleService.RegisterView<PcInventoryStartView, PcInventoryStartViewModel>(Constants.ModuleName,
                Constants.StartView);
            moduleService.RegisterView<AddEditPcInventoryDialogView, AddPcInventoryDialogViewModel>(Constants.ModuleName,
                Constants.AddEditPcInventoryDialogView);
        }
    }
}
