/*
 * Registers the Technical Director dashboard with the host framework. GetModuleInfo gives the
 * module key and icon, RegisterViews maps StartView to a view key under that module, and
 * RegisterHomeViews ties OverviewView to the overview region.
 */
using Microsoft.Practices.Prism.Regions;
using Unity;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.TechnicalDirector.View;
using EvraTo.Framework.Dashboard.TechnicalDirector.View.Overview;

namespace EvraTo.Framework.Dashboard.TechnicalDirector
{
    /// <summary>
    /// Module initialization instance.
    /// </summary>
    public class ModuleInit : BaseModuleInit
    {
        private IUnityContainer _container;
        public ModuleInit(IUnityContainer container)
        {
            _container = container;
        }

        protected override ModuleInfo GetModuleInfo()
        {
            // The key "TechnicalDirectorDashboard" also appears in RegisterViews, so changing it
            // here means changing it there too.
            return new ModuleInfo("TechnicalDirectorDashboard", new ResourceIcon("VesselGeometry"), false);
        }

        public override void RegisterViews(IModuleService moduleService)
        {
            // dashboard module
            moduleService.RegisterView<StartView>("TechnicalDirectorDashboard", "TechnicalDirectorDashboardStartView");
        }

        protected override void RegisterHomeViews(IRegionManager regionManager)
        {
            // Prism view discovery creates an OverviewView and adds it whenever a region with this
            // exact name is created.
            regionManager.RegisterViewWithRegion("Dashboard.TechnicalDirector.TDOverviewRegion", typeof(OverviewView));
        }
    }
}
