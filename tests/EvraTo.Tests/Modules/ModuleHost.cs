using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Framework.Common.Core.Application.Bootstrappers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Tests.Updater;
using Unity;
using Unity.Resolution;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// The start's services for a module's view models: the bootstrapper's registrations with a signed-in
    /// user, dialogs that are recorded instead of shown, and the web API on a listener on 127.0.0.1 that
    /// answers each route (the method name) with the JSON a test gives, and "null" otherwise.
    /// </summary>
    internal sealed class ModuleHost : IDisposable
    {
        private const string Address = "http://127.0.0.1:5392/";
        private readonly LoopbackServer _server = new LoopbackServer(Address);
        private readonly Dictionary<string, Func<string, string>> _answers = new Dictionary<string, Func<string, string>>(StringComparer.OrdinalIgnoreCase);

        public ModuleHost()
        {
            // Mono keeps the connection of a request cancelled in flight (a screen's refresh cancels its earlier
            // loads), so with the default two connections a screen's later requests can wait for good.
            ServicePointManager.FindServicePoint(new Uri(Address)).ConnectionLimit = 64;
            // The start's own bootstrapper, so that a part's view-model locator finds its container set up.
            Bootstrapper = Bootstrapper.Instance;
            var container = Bootstrapper.CreateContainer();
            container.RegisterInstance<IDialogService>(Dialogs);
            Bootstrapper.RegisterServices(container);
            ServiceLocator.Current.GetInstance<ISecurityService>().SetLogin("user", new AccessToken { Token = "t" }, null);
            _server.Serve(int.MaxValue, request =>
            {
                var path = request.PathAndQuery.Split('?')[0];
                var method = path.Substring(path.LastIndexOf('/') + 1);
                UiThread.Instance.AwaitTurn();
                return _answers.TryGetValue(method, out var answer) ? answer(request.Body) : "null";
            });

            // The signed-in user is asked for here, so that the screens find it kept (none, until SignIn); off the
            // tests' UI thread, which the wait holds.
            UiThread.Instance.Wait(Task.Run(() => ServiceLocator.Current.GetInstance<IUserSessionDataService>().GetCurrentUser()));
        }

        public Bootstrapper Bootstrapper { get; }

        public RecordingDialogs Dialogs { get; } = new RecordingDialogs();

        /// <summary>Gets the requests received, in order.</summary>
        public List<LoopbackServer.RecordedRequest> Requests => _server.Requests;

        /// <summary>Answers the web API method <paramref name="method"/> with <paramref name="json"/>.</summary>
        public ModuleHost Answer(string method, string json)
        {
            _answers[method] = body => json;
            return this;
        }

        /// <summary>Answers the web API method <paramref name="method"/> with what <paramref name="answer"/> makes of the request's body.</summary>
        public ModuleHost Answer(string method, Func<string, string> answer)
        {
            _answers[method] = answer;
            return this;
        }

        /// <summary>Signs in again as the login does, with the server answering <paramref name="userJson"/> for the signed-in user, and asks for it.</summary>
        public ModuleHost SignIn(string userJson)
        {
            Answer("GetCurrentUser", userJson);
            ServiceLocator.Current.GetInstance<ISecurityService>().SetLogin("user", new AccessToken { Token = "t" }, null);
            UiThread.Instance.Wait(Task.Run(() => ServiceLocator.Current.GetInstance<IUserSessionDataService>().GetCurrentUser()));
            return this;
        }

        /// <summary>Gets the body of the last request to <paramref name="method"/>.</summary>
        public string BodyOf(string method)
        {
            return Requests.LastOrDefault(r => r.PathAndQuery.Split('?')[0].EndsWith("/" + method, StringComparison.OrdinalIgnoreCase))?.Body;
        }

        /// <summary>Records, from now on, the views the shell opens (module/view) with the parameter each is opened with.</summary>
        public List<Tuple<string, object>> UseShell()
        {
            var shell = new RecordingShell();
            Bootstrapper.Container.RegisterInstance<IShellNavigation>(shell);
            return shell.Opened;
        }

        /// <summary>Waits (up to twenty seconds) for work the view model started without awaiting.</summary>
        public static async Task Until(Func<bool> condition)
        {
            for (var i = 0; i < 400 && !condition(); i++)
            {
                await Task.Delay(50);
            }
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        private sealed class RecordingShell : IShellNavigation
        {
            public List<Tuple<string, object>> Opened { get; } = new List<Tuple<string, object>>();

            public INavigationContext OpenView(string modulePath, string viewName, object parameter)
            {
                Opened.Add(Tuple.Create(modulePath + "/" + viewName, parameter));
                return new NavigationContext(modulePath, viewName);
            }
        }

        /// <summary>
        /// Records what the view models would show.
        /// </summary>
        internal sealed class RecordingDialogs : IDialogService
        {
            public List<string> Alerts { get; } = new List<string>();

            public List<string> Shown { get; } = new List<string>();

            /// <summary>Gets the parameter each view in <see cref="Shown"/> is opened with.</summary>
            public List<object> ShownParameters { get; } = new List<object>();

            /// <summary>Gets or sets the file the next open-file dialog picks; none cancels it.</summary>
            public string FileToOpen { get; set; }

            public Task AlertOnUI(MessageType type, string messagePrompt)
            {
                Alerts.Add(type + ": " + messagePrompt);
                return Task.FromResult(0);
            }

            public Task AlertOnUI(string messagePrompt) => AlertOnUI(MessageType.Information, messagePrompt);

            public MessageDialog QuestionOnUI(MessageType type, string messagePrompt)
            {
                Alerts.Add(type + ": " + messagePrompt);
                return MessageDialog.Yes;
            }

            public void Alert(string message) => Alerts.Add(message);

            public void Alert(DialogParameters parameters) => Alerts.Add(parameters?.ToString());

            public void Confirm(DialogParameters parameters) => Alerts.Add(parameters?.ToString());

            public void Confirm(string message, Action<bool?> closed)
            {
                Alerts.Add(message);
                closed?.Invoke(true);
            }

            public void Custom(DialogParametersExtended parameters) => Alerts.Add(parameters?.ToString());

            public void OpenFileDialog(FileDialogParameters parameters, Action<bool?, FileDialogParameters> callback)
            {
                parameters.FileName = FileToOpen;
                parameters.FileNames = FileToOpen == null ? null : new[] { FileToOpen };
                callback?.Invoke(FileToOpen != null, parameters);
            }

            public void SaveFileDialog(FileDialogParameters parameters, Action<bool?, FileDialogParameters> callback) => callback?.Invoke(false, parameters);

            public void FolderBrowserDialog(EvraTo.Framework.Common.Model.ShipsureMaintainer.VesselVersionMaintainer.Request.FolderDialogParameters parameters, Action<System.Windows.Forms.DialogResult, EvraTo.Framework.Common.Model.ShipsureMaintainer.VesselVersionMaintainer.Request.FolderDialogParameters> callback) => callback?.Invoke(System.Windows.Forms.DialogResult.Cancel, parameters);

            public void ShowInContext(string modulePath, string viewName, ResolverOverride overrides, INavigationContext navigationContext) => ShowInContext(modulePath, viewName, (object)null, navigationContext);

            public void ShowInContext(string modulePath, string viewName, object parameter, INavigationContext navigationContext)
            {
                Shown.Add(modulePath + "/" + viewName);
                ShownParameters.Add(parameter);
            }
        }
    }
}
