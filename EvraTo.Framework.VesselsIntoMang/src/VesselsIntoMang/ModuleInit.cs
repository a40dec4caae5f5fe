using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using Unity;
using EvraTo.Framework.Common.Services;
using Telerik.Windows.Controls;
using EvraTo.Framework.VesselsIntoMang.View;
using EvraTo.Framework.VesselsIntoMang.View.VesselListing;
using EvraTo.Framework.VesselsIntoMang.ViewModels;

namespace EvraTo.Framework.VesselsIntoMang
{
    /// <summary>
    /// Starting module
    /// </summary>
    public class ModuleInit : BaseModuleInit
    {
        #region Protected

        /// <summary>
        /// Module information, displayed in the repository
        /// </summary>
        /// <returns></returns>
        protected override ModuleInfo GetModuleInfo()
        {
            // The name passed here is the same one used as the first argument to RegisterView
            // below, so the two must stay equal.
            return new ModuleInfo("VesselsIntoMang", 
                new ResourceIcon("CertificatesGeometry"),false);
        }
        #endregion

        /// <summary>
        /// Held from constructor injection by Unity.
        /// </summary>
        private IUnityContainer _container;
        public ModuleInit(IUnityContainer container)
        {
            // Stored for later use; RegisterViews itself does not read it.
            _container = container;
        }

        /// <summary>
        /// IModule interface implementation, registers views, and pages in needed spots
        /// </summary>
        /// <param name="moduleService"></param>
        public override void RegisterViews(IModuleService moduleService)
        {
            
            // Start view shows up in menu, loads all aspects of the module
            moduleService.RegisterView<EvraTo.Framework.VesselsIntoMang.View.StartView, StartViewModel>("VesselsIntoMang", "VesselsIntoMangStartView"); 

            
        } 
    }
}
