/*
 * Shows the chat web page for a notification request in a navigable view. Refresh only stores the
 * request and reads the page address from configuration. When OnWebBrowserInitialise runs with a
 * browser attached, it binds this instance to the page, blocks until the browser initialises, and
 * queues LoadChat with the request as a JSON string. The page can call ViewRecordInApplication to
 * navigate to a record's module or view, and that navigation runs on the UI thread. Cleanup clears
 * the browser reference and the request.
 */
using CefSharp;
using CefSharp.Wpf;
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Threading;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Notification;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.Chat
{
    public partial class ShowNewChatViewModel : BaseNavigationViewModel
    {
        #region Declarations
        /// <summary>
        /// Request handed to the page; Refresh sets it and Cleanup clears it.
        /// </summary>
        NotificationSearchRequest _notificationSearchRequest = null;
        INavigationService _navigationService;
        private IWpfWebBrowser _webBrowser;
        private string _fileHtmlUrl;
        #endregion


        #region Public Methods


        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void Refresh(object parameter)
        {
            // A null parameter keeps the previous request and address.
            if (parameter == null)
                return;
            // A parameter of any other type leaves the request null, which reaches the page as the
            // JSON text null.
            _notificationSearchRequest = parameter as NotificationSearchRequest;

            // Only the address is set here; nothing is sent to the page until
            // OnWebBrowserInitialise runs.
            FileHtmlUrl = ConfigurationManager.AppSettings["ShipsureShowChatNotificationUrl"];
        }
        #endregion Public Methods



        #region Webbrowser Methods
        private void OnWebBrowserInitialise()
        {
            if (WebBrowser != null)
            {

                // Replaces any download handler already set on the browser.
                WebBrowser.DownloadHandler = new DownloadHandler();
                WebBrowser.LoadError += browser_LoadError;


                if (!WebBrowser.JavascriptObjectRepository.HasBoundObjects)
                {
                    // Exposes this instance to script as chatViewRecord, which makes
                    // ViewRecordInApplication callable from the page. Skipped when any object is
                    // already bound.
                    WebBrowser.JavascriptObjectRepository.Register("chatViewRecord", this, true);
                }

                // Blocks the calling thread, checking once a second, until the browser is
                // initialised; there is no time limit.
                while (!WebBrowser.IsBrowserInitialized)
                {
                    Thread.Sleep(1000);
                }

                // Serialised twice, so LoadChat gets a quoted JSON string; for example,
                // {"UserId":5} becomes "{\"UserId\":5}".
                string notificationsJson = JsonConvert.SerializeObject(_notificationSearchRequest);

                // Queued until the page has loaded.
                WebBrowser.ExecuteScriptAsyncWhenPageLoaded("LoadChat(" + JsonConvert.SerializeObject(notificationsJson) + ")");
            }
        }

        public void ViewRecordInApplication(string navigationParameter, string context)
        {
            // Calls from the page's script arrive off the UI thread, so navigation is queued on
            // the application dispatcher at background priority.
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

                // VGRP00000003 sets the module flag and VGRP00000002 sets the view flag; other
                // types pass both as false, and contextJson is passed on unparsed.
                if (navigationParameter.NavigationType == "VGRP00000003")
                {
                    isModule = true;
                }
                else if (navigationParameter.NavigationType == "VGRP00000002")
                {
                    isView = true;
                }
                this.VMService.ModuleNavigationService.Common.NavigateToSelectedView(this.NavigationContext,
                    navigationParameter.ModuleName, navigationParameter.ViewName,
                    isModule, isView, contextJson);
            }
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

        #region Cleanup
        /// <summary>
        /// Cleans up resources before the page is unloaded.
        /// </summary>
        public override void Cleanup()
        {
            // Only the reference is cleared, through the property so bindings are notified; the
            // browser itself is not disposed here.
            WebBrowser = null;

            _notificationSearchRequest = null;
            base.Cleanup();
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
