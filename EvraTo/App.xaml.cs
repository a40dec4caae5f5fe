using System.Windows;
using System.Windows.Threading;
using EvraTo.Framework.Common.Core.Application.Bootstrappers;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.View;
using GalaSoft.MvvmLight.Messaging;
using Unity;

namespace EvraTo
{
    /// <summary>
    /// The start of the program: runs the bootstrapper (container, service locator, services, every
    /// part's ModuleInit), signs the user in on the login view and then shows the shell, whose module
    /// list opens each module's start view.
    /// </summary>
    public partial class App : Application
    {
        private void OnStartup(object sender, StartupEventArgs e)
        {
            var bootstrapper = Bootstrapper.Instance;
            bootstrapper.Run();
            var container = bootstrapper.Container;

            // The login dialog closes before the shell opens, so until then only Shutdown ends the program.
            ShutdownMode = ShutdownMode.OnExplicitShutdown;
            Messenger.Default.Register<bool>(this, "LoginSuccessfulToken", loggedIn => ShowShell(container));
            container.Resolve<IDialogService>().ShowInContext("Common", "TransferFilesLoginView", (object)null, null);
            if (!(MainWindow is Shell))
            {
                // The login was closed without signing in.
                Shutdown();
            }

            foreach (var error in bootstrapper.ModuleErrors)
            {
                container.Resolve<ILoggerService>().ErrorWithoutAlert("Module not loaded: " + error);
            }
        }

        private void ShowShell(IUnityContainer container)
        {
            Messenger.Default.Unregister<bool>(this, "LoginSuccessfulToken");
            var shellViewModel = container.Resolve<ShellViewModel>();
            container.RegisterInstance<IShellNavigation>(shellViewModel);
            var shell = new Shell(shellViewModel);
            MainWindow = shell;
            ShutdownMode = ShutdownMode.OnMainWindowClose;
            shell.Show();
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
