/*
 * Hosts a browser page for creating a chat channel inside a navigable view. RefreshAsync stores
 * the incoming CreateChannelParameters and copies its HTML address, title and icon onto the view.
 * WebBrowserSetup then attaches a request handler carrying a JWT, loads that address and binds
 * this instance to the page's script as "createChannelCloseWindow". Once the page has loaded, it
 * passes the parameters to the page as Base64-encoded JSON. ClosePopup, reachable from the page
 * through that binding, queues on the UI dispatcher a broadcast of the update type followed by
 * Close. Cleanup disposes the browser and drops the parameters.
 */
using CefSharp;
using Newtonsoft.Json;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Text;
using System.Windows;
using CefSharp.Wpf;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;
using Application = System.Windows.Application;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Threading;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.ViewModel;
using System.Windows.Controls.Primitives;

namespace EvraTo.Framework.Common.Module.ViewModel.Chat
{
    public partial class CreateChatChannelViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Parameters from the last RefreshAsync, read by WebBrowserSetup for the token and page
        /// payload and by ClosePopupAfterAction for the update type. Null before the first refresh
        /// and after Cleanup, which sends both of those paths to their fallbacks.
        /// </summary>
        private CreateChannelParameters _notificationChannelParameters;
        #region Declaration
        private IWpfWebBrowser _webBrowser;
        private string _fileHtmlUrl;
        #endregion

        #region Private Methods 
        public override async Task RefreshAsync(object parameter)
        {
            // A null parameter leaves the previous parameters, address, title and icon untouched.
            if (parameter == null)
                return;

            _notificationChannelParameters = parameter as CreateChannelParameters;
            FileHtmlUrl = _notificationChannelParameters.HtmlUrl;

            // Title and Description are overwritten only for a non-blank title, so an empty title
            // keeps the existing captions; the icon likewise changes only when one is given.
            if (!string.IsNullOrWhiteSpace(_notificationChannelParameters.Title))
                Title = Description = _notificationChannelParameters.Title;
            if (_notificationChannelParameters.Icon != null)
                Icon = _notificationChannelParameters.Icon;
        }
        #endregion


        #region Webbrowser Methods
        private void WebBrowserSetup()
        {
            if (WebBrowser != null)
            {
                // The token comes from the parameters whenever they exist, even when their
                // NotificationJwtToken is null. Only with no parameters does it fall back to the
                // current user's JWT, and to null when there is none.
                WebBrowser.ResourceRequestHandlerFactory = new CustomResourceRequestHandlerFactory(_notificationChannelParameters != null ? _notificationChannelParameters.NotificationJwtToken : VMService.SecurityService.GetCurrentJWTToken() != null ? VMService.SecurityService.GetCurrentJWTToken().Token : null);
                WebBrowser.Load(FileHtmlUrl);

                // A missing download handler marks a first-time setup, so the LoadError
                // subscription is added once per browser rather than again on every call.
                if (WebBrowser.DownloadHandler == null)
                {
                    WebBrowser.DownloadHandler = new DownloadHandler();
                    WebBrowser.LoadError += WebBrowser_LoadError;
                }

                // Registration is skipped when any object is already bound, so a repeated setup on
                // the same browser doesn't register the name twice.
                if (!WebBrowser.JavascriptObjectRepository.HasBoundObjects)
                {
                    WebBrowser.JavascriptObjectRepository.Register("createChannelCloseWindow", this, true);
                }


                // Polls once a second until the browser is initialised, but only while the view is
                // a dialog; otherwise it continues at once.
                while (!WebBrowser.IsBrowserInitialized && IsDialog)
                {
                    Thread.Sleep(1000);
                }

                if (_notificationChannelParameters != null)
                {
                    var plainTextBytes =
                        JsonConvert.SerializeObject(_notificationChannelParameters);
                    var stringMSG = Encoding.UTF8.GetBytes(plainTextBytes);
                    // The JSON is UTF-8 encoded and Base64-wrapped so that quotes in the data
                    // can't end the single-quoted script argument; for example, a title of O'Neil
                    // would otherwise close the string early. The call is deferred until the page
                    // has loaded.
                    WebBrowser.ExecuteScriptAsyncWhenPageLoaded("LoadCreateDicussion('" + Convert.ToBase64String(stringMSG) + "')");
                }

            }
        }

        private void WebBrowser_LoadError(object sender, LoadErrorEventArgs e)
        {
            // Transient loading errors will be reported with CefErrorCode.Aborted.
            // To check for this error, use the following code:
            if (e.ErrorCode != CefErrorCode.Aborted)
            {
                // The outer message keeps the raw error text and the inner exception adds the
                // error code, so the log gets both.
                Exception ex = new Exception(e.ErrorText, new Exception("Error Code : " + e.ErrorCode.ToString() + " , Error Message : " + e.ErrorText));

                VMService.LoggerService.Error("Error occurred. Could not load URL", ex.Message, ex);
            }
        }

        public void ClosePopup()
        {
            // Calls from the page's script arrive off the UI thread, so the broadcast and Close
            // are queued on the application dispatcher at background priority.
            Application.Current.Dispatcher.BeginInvoke(new Action(() => ClosePopupAfterAction()), DispatcherPriority.Background);
        }

        private void ClosePopupAfterAction()
        {
            // Broadcasts the update type under this token so listeners can refresh. It falls back
            // to SOLMELIX00000001 when no parameters are held.
            Messenger.Default.Send(_notificationChannelParameters != null ? _notificationChannelParameters.UpdatesType : UpdatesType.SOLMELIX00000001, "CreateRecordLevelVUpdate");
            Close();
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Cleans up resources before the page is unloaded.
        /// </summary>
        public override void Cleanup()
        {
            if (WebBrowser != null)
            {
                // Disposing first and then clearing through the property raises a change
                // notification, so bindings stop pointing at the disposed control.
                WebBrowser.Dispose();
                WebBrowser = null;
            }
            // After this, ClosePopupAfterAction falls back to SOLMELIX00000001 and WebBrowserSetup
            // falls back to the current user's token.
            _notificationChannelParameters = null;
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
