using System;
using EvraTo.Framework.Common.Model;
using Microsoft.Practices.Prism.Regions;
using Unity;

namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Base of every part's ModuleInit: names the module, registers its services and views, and
    /// attaches views to named regions.
    /// </summary>
    public abstract class BaseModuleInit
    {
        /// <summary>
        /// Gets the module's description, once <see cref="Initialize"/> has run.
        /// </summary>
        public ModuleInfo ModuleInfo { get; private set; }

        /// <summary>
        /// Registers the module, its services, views and region views.
        /// </summary>
        public void Initialize(IUnityContainer container, IModuleService moduleService, IRegionManager regionManager)
        {
            if (container == null)
            {
                throw new ArgumentNullException(nameof(container));
            }

            if (moduleService == null)
            {
                throw new ArgumentNullException(nameof(moduleService));
            }

            ModuleInfo = GetModuleInfo();
            if (ModuleInfo != null)
            {
                ModuleInfo.ModuleFilename = GetType().Assembly.ManifestModule.Name;
                moduleService.RegisterModule(ModuleInfo);
            }

            RegisterServices(container);
            RegisterViews(moduleService);
            if (regionManager != null)
            {
                RegisterHomeViews(regionManager);
            }
        }

        /// <summary>
        /// Registers the module's views with <paramref name="moduleService"/>.
        /// </summary>
        public abstract void RegisterViews(IModuleService moduleService);

        /// <summary>
        /// Describes the module; null for a part that adds views to other modules only.
        /// </summary>
        protected abstract ModuleInfo GetModuleInfo();

        /// <summary>
        /// Registers the module's own services; none by default.
        /// </summary>
        protected virtual void RegisterServices(IUnityContainer container)
        {
        }

        /// <summary>
        /// Attaches views to named regions; none by default.
        /// </summary>
        protected virtual void RegisterHomeViews(IRegionManager regionManager)
        {
        }
    }
}
