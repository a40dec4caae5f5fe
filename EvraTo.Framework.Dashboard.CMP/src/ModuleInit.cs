/*
 * Registers the CMP dashboard module with the host by giving the module name "CMPDashboard" and
 * its icon resource. It then registers the start view under that same module name.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.CMP.ViewModel;

namespace EvraTo.Framework.Dashboard.CMP
{
    public class ModuleInit : BaseModuleInit
    {
        protected override ModuleInfo GetModuleInfo()
		{
            return new ModuleInfo("CMPDashboard", new ResourceIcon("CMPDashboardGeometry"), false);
        }

       

        public override void RegisterViews(IModuleService moduleService)
        {
            // The first argument is the same "CMPDashboard" name used in GetModuleInfo, which ties
            // the view to this module; the second argument repeats the view's class name.
            moduleService.RegisterView<View.CMPDashboardStartView>("CMPDashboard", "CMPDashboardStartView");        
        }
    }
}
