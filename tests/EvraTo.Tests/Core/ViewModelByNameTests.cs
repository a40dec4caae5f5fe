/*
 * Tests how the module service creates view models for registered views. NoticeModuleInit
 * registers four views in the Notices module, three of them by view type only; for those the view
 * model is found from the view's name, so NoticeView gives NoticeViewModel, NoticeBoard gives
 * NoticeBoardViewModel, and PlainPanelView, with no class named for it, gives null. A created
 * navigation view model gets the given context and is navigated with the parameter, which reaches
 * its Refresh or NavigateTo override. The tests wait for IsDataLoaded because that completes after
 * CreateViewModel returns.
 */
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Framework.Common.Core.Application.Bootstrappers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Tests.Modules;
using Xunit;

namespace EvraTo.Tests.Core
{
    /// <summary>
    /// Opening a registered view through the module service: a view registered without a view model gets
    /// the one its name stands for, and the view model is navigated to with the parameter.
    /// </summary>
    public class ViewModelByNameTests
    {
        public class NoticeView
        {
        }

        public class NoticeViewModel : BaseNavigationViewModel
        {
            public object ShownWith { get; private set; }

            /// <summary>
            /// Records the parameter that the base's navigation passes to Refresh.
            /// </summary>
            protected override void Refresh(object parameter)
            {
                ShownWith = parameter;
            }
        }

        public class NoticeBoard
        {
        }

        public class NoticeBoardViewModel
        {
        }

        public class PlainPanelView
        {
        }

        public class BasketViewModel : BaseNavigationViewModel
        {
            public object NavigatedWith { get; private set; }

            /// <summary>
            /// Records the parameter that the module service navigates this view model with.
            /// </summary>
            public override void NavigateTo(object parameter)
            {
                NavigatedWith = parameter;
            }
        }

        public class NoticeModuleInit : BaseModuleInit
        {
            public override void RegisterViews(IModuleService moduleService)
            {
                moduleService.RegisterView<NoticeView>("Notices", "NoticeStartView");
                moduleService.RegisterView<NoticeBoard>("Notices", "NoticeBoardView");
                moduleService.RegisterView<PlainPanelView>("Notices", "PlainPanelView");
                // Registered with object as the view type and an explicit view model, so no name
                // lookup is involved.
                moduleService.RegisterView<object, BasketViewModel>("Notices", "BasketView");
            }

            protected override ModuleInfo GetModuleInfo()
            {
                return new ModuleInfo("Notices", null);
            }
        }

        [Fact]
        public async Task AViewRegisteredWithoutAViewModelOpensWithTheOneItsNameStandsFor()
        {
            using (var host = new ModuleHost())
            {
                // Loads only this module into the host's bootstrapper.
                host.Bootstrapper.LoadModules(new[] { typeof(NoticeModuleInit) });
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                var context = new NavigationContext("Notices", "NoticeStartView");

                var notice = (NoticeViewModel)views.CreateViewModel("Notices", "NoticeStartView", context, "N1");
                // Navigation completes after CreateViewModel returns, so the test waits for the
                // data-loaded flag.
                await ModuleHost.Until(() => notice.IsDataLoaded);

                Assert.Same(context, notice.NavigationContext);
                Assert.Equal("N1", notice.ShownWith);
                // NoticeBoardViewModel is a plain class, not a navigation view model, yet it is
                // still created.
                Assert.IsType<NoticeBoardViewModel>(views.CreateViewModel("Notices", "NoticeBoardView", context, null));
                // No class is named for PlainPanelView, so null comes back rather than an
                // exception.
                Assert.Null(views.CreateViewModel("Notices", "PlainPanelView", context, null));
            }
        }

        [Fact]
        public async Task AnOpenedViewModelIsNavigatedToWithItsParameter()
        {
            using (var host = new ModuleHost())
            {
                host.Bootstrapper.LoadModules(new[] { typeof(NoticeModuleInit) });
                var views = ServiceLocator.Current.GetInstance<IModuleService>();

                var basket = (BasketViewModel)views.CreateViewModel("Notices", "BasketView", new NavigationContext("Notices", "BasketView"), "V1");
                await ModuleHost.Until(() => basket.IsDataLoaded);

                Assert.Equal("V1", basket.NavigatedWith);
            }
        }
    }
}
