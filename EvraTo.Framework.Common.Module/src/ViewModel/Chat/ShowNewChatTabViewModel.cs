/*
 * Shows the chat web page in a tab and loads a given notification request into it. RefreshAsync
 * takes the request, reads the page address from configuration and awaits OnWebBrowserInitialise.
 * That method sets up the browser, waits without blocking for it to initialise, and queues
 * LoadChat with the request as a JSON string. The page can call ViewRecordInApplication to open a
 * record's module or view, and the navigation is marshalled to the UI thread. Cleanup runs the
 * browser's cleanup command and clears the request.
 */
using CefSharp;
using CefSharp.Wpf;
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Notification;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.Chat
{
    public partial class ShowNewChatTabViewModel : BaseNavigationViewModel
    {
        #region Declarations
        /// <summary>
        /// Request passed to the page; RefreshAsync sets it and Cleanup clears it.
        /// </summary>
        NotificationSearchRequest _notificationSearchRequest = null;
        INavigationService _navigationService;
        private IWpfWebBrowser _webBrowser;
        private string _fileHtmlUrl;
        #endregion
        #region Public Constructor
        /// <summary>
        /// Sets the tab's fixed caption and the ChatGeometry icon resource.
        /// </summary>
        public ShowNewChatTabViewModel()
          : base("V. Chat", "V. Chat",
                new ResourceIcon("ChatGeometry"))
        {

        }

        #endregion
        #region Public Methods
        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override async Task RefreshAsync(object parameter)
        {
            // A null parameter leaves everything as it was and loads nothing.
            if (parameter == null)
                return;
            // A parameter of any other type leaves the request null, and the page then receives
            // the JSON text null.
            _notificationSearchRequest = parameter as NotificationSearchRequest;
            FileHtmlUrl = ConfigurationManager.AppSettings["ShipsureShowChatNotificationUrl"];
            // RefreshAsync completes only after LoadChat is queued or the browser has gone away
            // during the wait.
            await OnWebBrowserInitialise();
        }
        #endregion Public Methods
        #region Private 
        private async Task OnWebBrowserInitialise()
        {
            if (WebBrowser != null)
            {
                WebBrowser.DownloadHandler = new DownloadHandler();
                WebBrowser.LoadError += browser_LoadError;

                if (!WebBrowser.JavascriptObjectRepository.HasBoundObjects)
                {
                    // Exposes this instance to script as chatViewRecord, which makes
                    // ViewRecordInApplication callable from the page. Skipped when any object is
                    // already bound.
                    WebBrowser.JavascriptObjectRepository.Register("chatViewRecord", this, true);
                }
                // Waits in one-second steps until the browser is initialised.
                while (WebBrowser != null && !WebBrowser.IsBrowserInitialized)
                {
                    await Task.Delay(1000);
                }
                // Cleanup can null the browser while the loop waits; this check stops the script
                // call in that case.
                if (WebBrowser == null)
                    return;
                string notificationsJson = JsonConvert.SerializeObject(_notificationSearchRequest);

                // The double serialisation passes LoadChat a quoted JSON string; for example,
                // {"UserId":5} becomes "{\"UserId\":5}".
                WebBrowser.ExecuteScriptAsyncWhenPageLoaded("LoadChat(" + JsonConvert.SerializeObject(notificationsJson) + ")");
            }
        }

        public void ViewRecordInApplication(string navigationParameter, string context)
        {
            // Calls from the page's script arrive off the UI thread, so navigation is queued on
            // the dispatcher at background priority.
            Application.Current.Dispatcher.BeginInvoke(new Action(() => NavigateToRecord(navigationParameter, context)), DispatcherPriority.Background);
        }

        private void NavigateToRecord(string navigationParameterJson, string contextJson)
        {
            ChatNavigationParameter navigationParameter = new ChatNavigationParameter();
            ChatDataParameter context = new ChatDataParameter();
            // A blank navigation parameter does nothing.
            if (!string.IsNullOrWhiteSpace(navigationParameterJson))
            {
                navigationParameter = JsonConvert.DeserializeObject<ChatNavigationParameter>(navigationParameterJson);

                var isModule = false;
                var isView = false;

                // VGRP00000003 sets the module flag and VGRP00000002 sets the view flag; any other
                // type sends both flags as false.
                if (navigationParameter.NavigationType == "VGRP00000003")
                {
                    isModule = true;
                }
                else if (navigationParameter.NavigationType == "VGRP00000002")
                {
                    isView = true;
                }
                // contextJson goes to the navigation service as unparsed text.
                this.VMService.ModuleNavigationService.Common.NavigateToSelectedView(this.NavigationContext,
                    navigationParameter.ModuleName, navigationParameter.ViewName,
                    isModule, isView, contextJson);
            }
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            if (WebBrowser != null)
            {
                // The browser's cleanup command runs before the reference is dropped, and clearing
                // through the property notifies bindings.
                WebBrowser.CleanupCommand.Execute(null);
                WebBrowser = null;
            }
            _notificationSearchRequest = null;
            base.Cleanup();
        }
        private void browser_LoadError(object sender, LoadErrorEventArgs e)
        {
            // Transient loading errors will be reported with CefErrorCode.Aborted.
            // To check for this error, use the following code:
            if (e.ErrorCode != CefErrorCode.Aborted)
            {
                var ex = new Exception(e.ErrorText, new Exception("Error Code : " + e.ErrorCode.ToString() + " , Error Message : " + e.ErrorText));

                VMService.LoggerService.Error("Error occurred. Could not load URL", ex.Message, ex);
            }
        }
        #endregion

        public IWpfWebBrowser WebBrowser
        {
            get { return _webBrowser; }
            set
            {
                _webBrowser = value;
                RaisePropertyChanged(() => WebBrowser);
            }
        }

        public string FileHtmlUrl
        {
            get { return _fileHtmlUrl; }
            set
            {
                _fileHtmlUrl = value;
                RaisePropertyChanged(() => FileHtmlUrl);
            }
        }
    }
}
