using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CommonServiceLocator;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;

namespace EvraTo.Framework.Common.Core.Application.Bootstrappers
{
    /// <summary>
    /// Starts the framework: creates the Unity container, points the service locator at it, registers
    /// the services the view models resolve, and creates the ModuleInit of every part so that each
    /// registers its module and views.
    /// </summary>
    public class Bootstrapper
    {
        private static readonly object InstanceLock = new object();
        private static Bootstrapper _instance;
        private readonly List<BaseModuleInit> _moduleInits = new List<BaseModuleInit>();
        private readonly List<string> _moduleErrors = new List<string>();

        /// <summary>
        /// Gets the bootstrapper of the running application.
        /// </summary>
        public static Bootstrapper Instance
        {
            get
            {
                lock (InstanceLock)
                {
                    return _instance ?? (_instance = new Bootstrapper());
                }
            }
        }

        /// <summary>
        /// Gets the container, once <see cref="Run(IEnumerable{Assembly})"/> (or <see cref="CreateContainer"/>) has run.
        /// </summary>
        public IUnityContainer Container { get; private set; }

        /// <summary>
        /// Gets the ModuleInit of every part that was loaded, in load order.
        /// </summary>
        public IReadOnlyList<BaseModuleInit> ModuleInits
        {
            get { return _moduleInits; }
        }

        /// <summary>
        /// Gets the errors of parts whose ModuleInit could not be created or failed.
        /// </summary>
        public IReadOnlyList<string> ModuleErrors
        {
            get { return _moduleErrors; }
        }

        /// <summary>
        /// Runs the bootstrapper over the part assemblies beside the application (and those already
        /// loaded): the files matching the "ModuleAssemblyPattern" setting, by default "EvraTo.*.dll".
        /// </summary>
        public void Run()
        {
            var pattern = System.Configuration.ConfigurationManager.AppSettings["ModuleAssemblyPattern"];
            Run(FindFrameworkAssemblies(AppDomain.CurrentDomain.BaseDirectory, string.IsNullOrWhiteSpace(pattern) ? "EvraTo.*.dll" : pattern));
        }

        /// <summary>
        /// Runs the bootstrapper: container, service locator, services, then the ModuleInit of every
        /// part found in <paramref name="moduleAssemblies"/>.
        /// </summary>
        public void Run(IEnumerable<Assembly> moduleAssemblies)
        {
            CreateContainer();
            RegisterServices(Container);
            LoadModules(FindModuleInitTypes(moduleAssemblies));
        }

        /// <summary>
        /// Creates the container and makes the service locator resolve from it.
        /// </summary>
        public IUnityContainer CreateContainer()
        {
            Container = new UnityContainer();
            Container.RegisterInstance<IUnityContainer>(Container, new ExternallyControlledLifetimeManager());
            var locator = new UnityServiceLocator(Container);
            ServiceLocator.SetLocatorProvider(() => locator);
            return Container;
        }

        /// <summary>
        /// Registers the framework's services as singletons; an earlier registration is kept, so a
        /// caller (or a test) may register its own implementation first. The notification service
        /// is created at once.
        /// </summary>
        public virtual void RegisterServices(IUnityContainer container)
        {
            RegisterSingleton<IEventAggregator, EventAggregator>(container);
            RegisterSingleton<IRegionManager, RegionManager>(container);
            RegisterSingleton<IModuleService, ModuleService>(container);
            RegisterSingleton<INavigationService, NavigationService>(container);
            RegisterSingleton<ILoggerService, LoggerService>(container);
            RegisterSingleton<IDialogService, DialogService>(container);
            RegisterSingleton<INotificationService, NotificationService>(container);
            if (!container.IsRegistered<ISecurityService>())
            {
                // The login view's check signs in at the sign-in service; the clients then carry its token.
                container.RegisterInstance<ISecurityService>(new SecurityService { Authenticate = (userName, password) => new DataServices.WebApiServices.SignInService(container.Resolve<EvraTo.Framework.AppUpdater.Helpers.LogMonitoring>()).SignIn(userName, password) });
            }

            RegisterSingleton<IUserSessionDataService, UserSessionDataService>(container);
            RegisterSingleton<IThumbnailService, ThumbnailService>(container);
            RegisterSingleton<IConfigurationService, ConfigurationService>(container);
            RegisterSingleton<IVesselInfoService, VesselInfoService>(container);
            RegisterSingleton<IAnalysisInfoService, AnalysisInfoService>(container);
            RegisterSingleton<IFlagService, FlagService>(container);
            DataServices.DataServiceClients.Register(container);
            RegisterSingleton<DataServices.IDataService, DataServices.DataService>(container);
            RegisterSingleton<ModuleNavigation.IModuleNavigationService, ModuleNavigation.ModuleNavigationService>(container);
            RegisterSingleton<IViewModelService, ViewModelService>(container);
            if (!container.IsRegistered<GalaSoft.MvvmLight.Messaging.IMessenger>())
            {
                container.RegisterInstance(GalaSoft.MvvmLight.Messaging.Messenger.Default);
            }

            // It follows the requests that any screen queues, from the start.
            container.Resolve<INotificationService>();
        }

        /// <summary>
        /// Finds the types deriving from <see cref="BaseModuleInit"/> in <paramref name="assemblies"/>.
        /// </summary>
        public static IEnumerable<Type> FindModuleInitTypes(IEnumerable<Assembly> assemblies)
        {
            var result = new List<Type>();
            foreach (var assembly in assemblies.Distinct())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types.Where(t => t != null).ToArray();
                }

                result.AddRange(types.Where(t => typeof(BaseModuleInit).IsAssignableFrom(t) && !t.IsAbstract && t.IsClass));
            }

            return result;
        }

        /// <summary>
        /// Gets the EvraTo assemblies already loaded and loads those in <paramref name="directory"/>
        /// whose file name matches <paramref name="searchPattern"/>.
        /// </summary>
        public static IEnumerable<Assembly> FindFrameworkAssemblies(string directory, string searchPattern = "EvraTo.*.dll")
        {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies().Where(IsFrameworkAssembly).ToList();
            if (!string.IsNullOrEmpty(directory) && Directory.Exists(directory))
            {
                foreach (var file in Directory.GetFiles(directory, searchPattern))
                {
                    var name = AssemblyName.GetAssemblyName(file);
                    if (assemblies.Any(a => a.GetName().Name == name.Name))
                    {
                        continue;
                    }

                    try
                    {
                        assemblies.Add(Assembly.Load(name));
                    }
                    catch (Exception ex) when (ex is IOException || ex is BadImageFormatException)
                    {
                        Instance._moduleErrors.Add(name.Name + ": " + ex.Message);
                    }
                }
            }

            return assemblies;
        }

        /// <summary>
        /// Creates each ModuleInit through the container and lets it register its module, services
        /// and views; a part that fails is recorded in <see cref="ModuleErrors"/> and the others go on.
        /// </summary>
        public void LoadModules(IEnumerable<Type> moduleInitTypes)
        {
            if (Container == null)
            {
                throw new InvalidOperationException("The container has not been created.");
            }

            var moduleService = Container.Resolve<IModuleService>();
            var regionManager = Container.IsRegistered<IRegionManager>() ? Container.Resolve<IRegionManager>() : null;
            foreach (var type in moduleInitTypes)
            {
                try
                {
                    var moduleInit = (BaseModuleInit)Container.Resolve(type);
                    moduleInit.Initialize(Container, moduleService, regionManager);
                    _moduleInits.Add(moduleInit);
                }
                catch (Exception ex)
                {
                    _moduleErrors.Add(type.FullName + ": " + ex.Message);
                    if (Container.IsRegistered<ILoggerService>())
                    {
                        Container.Resolve<ILoggerService>().ErrorWithoutAlert("Loading module " + type.FullName, ex);
                    }
                }
            }
        }

        private static bool IsFrameworkAssembly(Assembly assembly)
        {
            var name = assembly.GetName().Name;
            return name.StartsWith("EvraTo.", StringComparison.Ordinal);
        }

        private static void RegisterSingleton<TFrom, TTo>(IUnityContainer container)
            where TTo : TFrom
        {
            if (!container.IsRegistered<TFrom>())
            {
                container.RegisterType<TFrom, TTo>(new ContainerControlledLifetimeManager());
            }
        }
    }
}
