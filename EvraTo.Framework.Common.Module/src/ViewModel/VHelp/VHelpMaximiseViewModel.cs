namespace EvraTo.Framework.Common.Module.ViewModel.VHelp
{
    using System.Threading.Tasks;
    using CefSharp;
    using CefSharp.Wpf;
    using EvraTo.Framework.Common.ViewModel;
    using VChatUtilities = EvraTo.Framework.Common.Module.ViewModel.Data.VChatUtilities;
    using Configuration = System.Configuration.ConfigurationManager;

    /// <summary>
    /// Represents the view model of the maximised VHelp view.
    /// </summary>
    public partial class VHelpMaximiseViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Hold the web browser backing.
        /// </summary>
        private IWpfWebBrowser _webBrowser;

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
                // Handlers are attached before the value is stored, so the first load of a new
                // browser is caught.
                this.OnWebBrowserChanging(ref value);
                // OnWebBrowserChanged runs only when Set reports a real change; assigning the same
                // browser does nothing.
                if (this.Set(() => this.WebBrowser, ref this._webBrowser, value))
                {
                    this.OnWebBrowserChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the Url of the web browser.
        /// </summary>
        /// <value>The Url.</value>
        public string Url 
        { 
            get => _url; 
            set => Set(() => Url, ref _url, value); 
        }

        /// <summary>
        /// The default comes from configuration at construction; a string passed to Refresh
        /// replaces it.
        /// </summary>
        private string _url = Configuration.AppSettings["VChatListURL"];

        /// <summary>
        /// Initializes a new instance of the <see cref="VHelpMaximiseViewModel"/> class.
        /// </summary>
        public VHelpMaximiseViewModel()
            : base("VHelp", "VHelp", new EvraTo.Framework.Common.Model.Icons.ResourceIcon("HelpGeometry"))
        {
            if (this.IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Refreshes the view model with the passed parameter.
        /// </summary>
        /// <param name="parameter">The parameter to be used to load the model.</param>
        protected override void Refresh(object parameter)
        {
            // A parameter that is not a string is ignored, and Url keeps its previous or
            // configured value.
            if(parameter != null && parameter is string)
            {
                // Setting Url alone does not navigate; loading happens only through
                // WebBrowserSetupAsync.
                Url = parameter as string;
            }
        }

        /// <summary>
        /// Loads the Url into the web browser.
        /// </summary>
        /// <returns>Flags task as complete once the Url is loaded.</returns>
        private async Task WebBrowserSetupAsync()
        {
            if (this.WebBrowser != null)
            {
                // This has no await, so it runs synchronously and the task is already complete
                // when it returns.
                this.WebBrowser.Load(Url);
            }
        }

        /// <summary>
        /// Activity made when the web browser is changing.
        /// </summary>
        /// <param name="value">The value.</param>
        private void OnWebBrowserChanging(ref IWpfWebBrowser value)
        {
            if (value != null)
            {
                // event fired when the loading state of the browser changes.
                value.LoadingStateChanged += this.OnLoadingStateChanged;

                // setting message redirection
                value.JavascriptMessageReceived += this.OnReceiveNotification;
            }
        }

        /// <summary>
        /// A link the help page asks to open is opened in the default browser; only absolute http and https
        /// addresses are started, and every other message is ignored.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event Parameters.</param>
        private void OnReceiveNotification(object sender, JavascriptMessageReceivedEventArgs e)
        {
            var messageRecieved = VChatUtilities.ExtractVChatChannelEvent(e.Message as string);

            if (messageRecieved != null && messageRecieved.Response != null &&
                messageRecieved.MessageType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VChatChannelEventType.URL) &&
                System.Uri.TryCreate(messageRecieved.Response.Url, System.UriKind.Absolute, out var uri) &&
                (uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps))
            {
                System.Diagnostics.Process.Start(uri.AbsoluteUri);
            }
        }

        /// <summary>
        /// Injects the main frame script when the loading state changes.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event Parameters.</param>
        private void OnLoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
            // A load event can arrive after Cleanup has cleared the browser, so the field is
            // checked first.
            if (this._webBrowser != null)
            {
                var frame = this.WebBrowser.GetMainFrame();
                if (frame != null)
                {
                    // The script is injected again after every loading state change, so it exists
                    // on each new page.
                    frame.ExecuteJavaScriptAsync(VChatUtilities.GetScriptForMainFrame());
                }
            }
        }

        /// <summary>
        /// Sets up the web browser.
        /// </summary>
        private void WebBrowserSetup()
        {
        }

        /// <summary>
        /// Cleanup the events and objects if any.
        /// </summary>
        public override void Cleanup()
        {
            if (this.WebBrowser != null)
            {
                // The browser is disposed before the property is cleared; setting null skips
                // handler attachment.
                this.WebBrowser.Dispose();
                this.WebBrowser = null;
            }

            base.Cleanup();
        }
        partial void OnWebBrowserChanged();
    }
}
