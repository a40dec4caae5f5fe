namespace EvraTo.Framework.Common.Module.ViewModel.VNotification
{
    using System;
    using System.Diagnostics;
    using CefSharp;
    using CefSharp.Wpf;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Chromium;
    using EvraTo.Framework.Common.Helpers;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.ViewModel;
    using CefSharpHelper = EvraTo.Framework.Common.Helpers.CefSharpHelper;
    using WebviewUtilities = EvraTo.Framework.Common.Module.ViewModel.Data.WebviewUtilities;
    using Configuration = System.Configuration.ConfigurationManager;

    /// <summary>
    /// Represents the view model of VNotification view.
    /// </summary>
    public partial class VNotificationViewModel : BaseViewModel
    {
        /// <summary>
        /// The web browser.
        /// </summary>
        private IWpfWebBrowser _webBrowser;

        /// <summary>
        /// The URL to link to.
        /// </summary>
        private string _url;

        /// <summary>
        /// To determine whether the "VNotificationDialog" is open or close.
        /// </summary>
        private bool _isVNotificationVisible;

        /// <summary>
        /// The refresh data command.
        /// </summary>
        private RelayCommand _refreshNotificationsCommand;

        private RelayCommand _closeNotificationsDialog;

        /// <summary>
        /// Gets or sets the web browser.
        /// </summary>
        /// <value>The web browser.</value>
        public IWpfWebBrowser WebBrowser
        {
            get
            {
                return this._webBrowser;
            }

            set
            {
                // Handlers are hooked before the value is stored, so a newly assigned browser
                // reports its first load and its script messages.
                this.OnWebBrowserChanging(ref value);
                this.Set(() => this.WebBrowser, ref this._webBrowser, value);
            }
        }

        /// <summary>
        /// Gets or sets the web browser url.
        /// </summary>
        /// <value>The web browser URL.</value>
        public string URL
        {
            get
            {
                return this._url;
            }

            set
            {
                this.Set(() => this.URL, ref this._url, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is VNotification visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is VNotification visible]; otherwise, <c>false</c>.
        /// </value>
        public bool IsVnotificationVisible
        {
            get
            {
                return this._isVNotificationVisible;
            }

            set
            {
                this.Set(() => this.IsVnotificationVisible, ref this._isVNotificationVisible, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VNotificationViewModel"/> class.
        /// </summary>
        public VNotificationViewModel()
        {
            // The browser is created in the constructor so the view can bind to it before the
            // dialog is first opened.
            this.InitialiseWebBrowser();

            // setting login changed event
            this.VMService.SecurityService.LoginChanged += this.LoginChangeEvent;

            // initialising visibility of the NotificationDialog
            this.IsVnotificationVisible = false;
        }

        /// <summary>
        /// Hides the notification dialog.
        /// </summary>
        private void CloseNotification()
        {
            this.IsVnotificationVisible = false;
        }

        /// <summary>
        /// Gets the refresh data command.
        /// </summary>
        public RelayCommand RefreshNotificationsCommand
        {
            get
            {
                return this._refreshNotificationsCommand ?? (this._refreshNotificationsCommand = new RelayCommand(this.LoadURL));
            }
        }

        /// <summary>
        /// Gets the close notification window command.
        /// </summary>
        public RelayCommand CloseNotificationsDialog
        {
            get
            {
                return this._closeNotificationsDialog ?? (this._closeNotificationsDialog = new RelayCommand(this.CloseNotification));
            }
        }

        /// <summary>
        /// This Method initialises the browser with DownloadHandler.
        /// </summary>
        private void InitialiseWebBrowser()
        {
            // The download handler check runs even when a browser already exists, so a browser
            // assigned from outside also gets one.
            if (this._webBrowser == null)
            {
                this.WebBrowser = new ChromiumWebBrowser();
            }

            if (this._webBrowser.DownloadHandler == null)
            {
                this._webBrowser.DownloadHandler = new DownloadHandler();
            }
        }

        /// <summary>
        /// Activity made when when the web browser is changing.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        private void OnWebBrowserChanging(ref IWpfWebBrowser value)
        {
            // A null value is still stored by the setter; only non-null browsers get handlers.
            // Handlers on the previous browser are not removed here.
            if (value != null)
            {
                // event fired when the loading state of the browser changes.
                value.LoadingStateChanged += this.OnLoadingStateChanged;

                // setting message redirection
                value.JavascriptMessageReceived += this.OnReceiveNotification;
            }
        }

        /// <summary>
        /// The login change event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void LoginChangeEvent(object sender, EventArgs e)
        {
            // Session storage is cleared only on logout, so the next user does not reuse the
            // page's stored session.
            if (this._webBrowser != null && !this.VMService.SecurityService.IsLoggedIn)
            {
                try
                {
                    // Script errors are swallowed so a browser that is not ready cannot break the
                    // login change.
                    this._webBrowser.ExecuteScriptAsync(CefSharpHelper.CleanSessionStorage());
                }
                catch
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Handles the LoadError event of the WebBrowser control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event Parameters.</param>
        private void WebBrowser_LoadError(object sender, LoadErrorEventArgs e)
        {
            // Don't display an error for downloaded files where the user aborted the download.
            if (e.ErrorCode == CefErrorCode.Aborted)
            {
                return;
            }

            var exception = new Exception(e.ErrorText, new Exception("Error Code : " + e.ErrorCode + " , Error Message : " + e.ErrorText));

            this.VMService.LoggerService.Error("Error occurred. Could not load URL", exception.Message, exception, false, "");
        }

        /// <summary>
        /// Injects the notification scripts into the main frame when the loading state changes.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event Parameters.</param>
        private void OnLoadingStateChanged(object sender, EventArgs e)
        {
            // This runs on every loading state change, so the three scripts are injected again
            // after each navigation or reload.
            var frame = this.WebBrowser.GetMainFrame();
            if (frame != null)
            {
                frame.ExecuteJavaScriptAsync(WebviewUtilities.GetScriptForVNotification_NavigateToHistoryDialog());
                frame.ExecuteJavaScriptAsync(WebviewUtilities.GetScriptForVNotification_RedirectShipsure());
                frame.ExecuteJavaScriptAsync(WebviewUtilities.GetScriptForVNotification_ClosePopup());
            }
        }

        /// <summary>
        /// Activity made when receive notification from the web browser.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="JavascriptMessageReceivedEventArgs" /> instance containing the event data.</param>
        private void OnReceiveNotification(object sender, JavascriptMessageReceivedEventArgs e)
        {
            // The message is cast straight to string; a non-string payload from the page throws
            // here.
            var vChatResponse = VChatUtilities.ExtractVChatChannelEvent((string)e.Message);

            // if the response is redirect to Url of History
            // NavigateToVNotificationHistoryDialog
            if (vChatResponse != null && vChatResponse.MessageType == EnumsHelper.GetKeyValue<VChatChannelEventType>(VChatChannelEventType.URL))
            {
                // closing vNotification dialog upon opening VNotificationHistoryDialog
                this.IsVnotificationVisible = false;
                // The dialog is hidden first so the history page opens in its place.
                this.VMService.ModuleNavigationService.Common.NavigateToVNotificationHistoryDialog(this.NavigationContext, vChatResponse.Response.Url);
            }
            else if (vChatResponse != null && vChatResponse.MessageType == "RedirectShipsure")
            {
                Uri redirectUri;
                // Only absolute URLs that are neither file nor UNC paths are passed to the shell,
                // which opens them in the default handler.
                if (Uri.TryCreate(vChatResponse.Response.Url, UriKind.Absolute, out redirectUri) && !redirectUri.IsFile && !redirectUri.IsUnc)
                {
                    Process.Start(redirectUri.AbsoluteUri);
                }
            }
            else if (vChatResponse != null && vChatResponse.MessageType == "CloseVNotification")
            {
                this.IsVnotificationVisible = false;
            }
        }

        /// <summary>
        /// Sets URL and Loads URL.
        /// </summary>
        public void LoadURL()
        {
            // toggling notification dialog
            this.IsVnotificationVisible = !this.IsVnotificationVisible;

            // re-initialising the browser if toggling
            if (this.IsVnotificationVisible)
            {
                // The configured base must end with a slash, because the page path is appended to
                // it directly.
                this.URL = Configuration.AppSettings["VNotificationList"] + "homepage?fullpage=true";

                // initialising the browser if not initialised yet
                this.InitialiseWebBrowser();

                // setting Browser URL
                if (this._webBrowser != null)
                {
                    this.WebBrowser.LoadUrl(this.URL);
                }
            }
        }

        /// <summary>
        /// Cleanup the events and objects if any.
        /// </summary>
        public override void Cleanup()
        {
            // The browser is disposed before the property is cleared; the login handler stays
            // subscribed.
            if (this._webBrowser != null)
            {
                this._webBrowser.Dispose();
                this.WebBrowser = null;
            }

            base.Cleanup();
        }
    }
}
