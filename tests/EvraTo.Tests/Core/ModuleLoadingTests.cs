/*
 * Tests start-up module loading and view registration as a module's init class drives them. Start
 * builds a bootstrapper, creates its container, registers the services and only then loads every
 * BaseModuleInit type found in this test assembly, so the services exist before any module
 * registers views. SampleModuleInit registers three views of one view type: without a view model,
 * with one, and with a constructor argument. BrokenModuleInit throws from RegisterViews to show
 * that its failure is recorded in ModuleErrors while other modules still load. The view tests
 * resolve those registrations through the module service that the service locator returns.
 */
using System;
using System.Linq;
using CommonServiceLocator;
using EvraTo.Framework.Common.Core.Application.Bootstrappers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using Unity.Injection;
using Xunit;

namespace EvraTo.Tests.Core
{
    /// <summary>
    /// The start's module loading and the module service's view registration, as a part's ModuleInit uses them.
    /// </summary>
    public class ModuleLoadingTests
    {
        public class SampleView
        {
        }

        /// <summary>
        /// Two constructors: the test shows the container picks the parameterless one, giving
        /// Source "container", while an injection constructor picks the string one.
        /// </summary>
        public class SampleViewModel
        {
            public SampleViewModel()
            {
                Source = "container";
            }

            public SampleViewModel(string source)
            {
                Source = source;
            }

            public string Source { get; }

            public object RefreshedWith { get; private set; }

            /// <summary>
            /// Records the parameter that CreateViewModel passes on, such as "vessel-1" in the view
            /// test.
            /// </summary>
            public void Refresh(object parameter)
            {
                RefreshedWith = parameter;
            }
        }

        public class SampleModuleInit : BaseModuleInit
        {
            public override void RegisterViews(IModuleService moduleService)
            {
                // Registered with only a view type; the view test still gets a SampleViewModel
                // back for it.
                moduleService.RegisterView<SampleView>("Sample", "SampleOverview");
                // The view test expects this registration to be reported as the module's start
                // view.
                moduleService.RegisterView<SampleView, SampleViewModel>("Sample", "SampleStartView");
                // InjectionConstructor makes Unity call SampleViewModel(string) with "configured"
                // instead of the parameterless constructor.
                moduleService.RegisterView<SampleView, SampleViewModel>("Sample", "SampleConfigured", new InjectionConstructor("configured"));
            }

            protected override ModuleInfo GetModuleInfo()
            {
                // The name "Sample" is what the loaded-modules check looks for, and it matches the
                // module name used in every registration above.
                return new ModuleInfo("Sample", null);
            }
        }

        public class BrokenModuleInit : BaseModuleInit
        {
            public override void RegisterViews(IModuleService moduleService)
            {
                // Throws during registration so the test can find both the type's full name and
                // this message in ModuleErrors.
                throw new InvalidOperationException("broken part");
            }

            protected override ModuleInfo GetModuleInfo()
            {
                return new ModuleInfo("Broken", null);
            }
        }

        private static Bootstrapper Start()
        {
            var bootstrapper = new Bootstrapper();
            bootstrapper.CreateContainer();
            bootstrapper.RegisterServices(bootstrapper.Container);
            // FindModuleInitTypes scans this test assembly, so every module init class in it is
            // loaded, the broken one included.
            bootstrapper.LoadModules(Bootstrapper.FindModuleInitTypes(new[] { typeof(ModuleLoadingTests).Assembly }));
            return bootstrapper;
        }

        [Fact]
        public void EveryModuleInitIsFoundAndABrokenOneDoesNotStopTheOthers()
        {
            var bootstrapper = Start();
            var moduleService = ServiceLocator.Current.GetInstance<IModuleService>();

            Assert.Contains(bootstrapper.ModuleInits, m => m is SampleModuleInit);
            Assert.Contains(moduleService.Modules, m => m.Name == "Sample");
            // The recorded error text carries both the failing type's full name and its exception
            // message.
            Assert.Contains(bootstrapper.ModuleErrors, e => e.Contains(typeof(BrokenModuleInit).FullName) && e.Contains("broken part"));
            // The container and the service locator hand out the same module service instance.
            Assert.Same(moduleService, bootstrapper.Container.Resolve(typeof(IModuleService), null));
        }

        [Fact]
        public void RegisteredViewsResolveByModuleAndName()
        {
            Start();
            var moduleService = ServiceLocator.Current.GetInstance<IModuleService>();

            Assert.Equal("SampleStartView", ((EvraTo.Framework.Common.Services.Default.ModuleService)moduleService).GetStartViewName("Sample"));
            // Lower-case names still match, so view lookup ignores case.
            Assert.True(moduleService.HasView("sample", "samplestartview"));
            // All three registrations of the Sample module are listed.
            Assert.Equal(3, moduleService.GetViewRegistrations("Sample").Count());

            // The last argument reaches Refresh, while the parameterless constructor has set
            // Source to "container".
            var viewModel = (SampleViewModel)moduleService.CreateViewModel("Sample", "SampleStartView", null, "vessel-1");
            Assert.Equal("container", viewModel.Source);
            Assert.Equal("vessel-1", viewModel.RefreshedWith);

            var configured = (SampleViewModel)moduleService.CreateViewModel("Sample", "SampleConfigured", null, null);
            Assert.Equal("configured", configured.Source);

            Assert.IsType<SampleViewModel>(moduleService.CreateViewModel("Sample", "SampleOverview", null, null));
            // An unregistered view name throws rather than returning null.
            Assert.Throws<InvalidOperationException>(() => moduleService.CreateViewModel("Sample", "Missing", null, null));
        }
    }
}
