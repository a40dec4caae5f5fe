using System.Windows;
using System.Windows.Threading;
using EvraTo.Framework.Common.Core.Application.Bootstrappers;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.View;
using Unity;

namespace EvraTo
{
    /// <summary>
    /// The start of the program: runs the bootstrapper (container, service locator, services, every
    /// part's ModuleInit) and shows the shell, whose module list opens each module's start view.
    /// </summary>
    public partial class App : Application
    {
        private void OnStartup(object sender, StartupEventArgs e)
        {
            var bootstrapper = Bootstrapper.Instance;
            bootstrapper.Run();
            var container = bootstrapper.Container;

            var shellViewModel = container.Resolve<ShellViewModel>();
            container.RegisterInstance<IShellNavigation>(shellViewModel);
            var shell = new Shell(shellViewModel);
            MainWindow = shell;
            shell.Show();

            foreach (var error in bootstrapper.ModuleErrors)
            {
                container.Resolve<ILoggerService>().ErrorWithoutAlert("Module not loaded: " + error);
            }
        }

        private void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            var container = Bootstrapper.Instance.Container;
            if (container != null && container.IsRegistered<ILoggerService>())
            {
                container.Resolve<ILoggerService>().Error("Application", e.Exception.Message, e.Exception);
                e.Handled = true;
            }
        }
    }
}
