/*
 * Registers the position list module with the host: it supplies the module's name and location
 * icon, and maps StartView under the view key PositionListStartView in PositionList.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PositionList.View;

namespace EvraTo.Framework.PositionList
{
    public class ModuleInit : BaseModuleInit
    {
        protected override ModuleInfo GetModuleInfo()
        {
            return new ModuleInfo("PositionList", new ResourceIcon("LocationGeometry"), false);
        }

        public override void RegisterViews(IModuleService moduleService)
        {
            moduleService.RegisterView<StartView>("PositionList", "PositionListStartView");
        }
    }
}
