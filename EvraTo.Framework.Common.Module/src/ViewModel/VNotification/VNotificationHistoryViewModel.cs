namespace EvraTo.Framework.Common.Module.ViewModel.VNotification
{
    using CefSharp;
    using CefSharp.Wpf;
    using EvraTo.Framework.Common.Chromium;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Represents the view model of VNotification History view.
    /// </summary>
    public class VNotificationHistoryViewModel : BaseNavigationViewModel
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
                this.Set(() => this.WebBrowser, ref this._webBrowser, value);
            }
        }

        /// <summary>
        /// Gets or sets the url of the web browser.
        /// </summary>
        /// <value>The Url.</value>
        public string Url
        {
            get
            {
                return this._url;
            }

            set
            {
                this.Set(() => this.Url, ref this._url, value);
            }
        }

        /// <summary>
        /// Refreshes the view model with the passed parameter.
        /// </summary>
        /// <param name="parameter">The parameter to be used to load the model.</param>
        protected override void Refresh(object parameter)
        {
            // An empty or whitespace-only parameter leaves the current page and URL as they are;
            // ToString is called twice, once for the check and once for the value.
            if (!string.IsNullOrWhiteSpace(parameter.ToString()))
            {
                this.Url = parameter.ToString();
                // The page loads only after Url is set, because LoadURL reads the property.
                this.LoadURL();
            }
        }

        /// <summary>
        /// This Method initialises the browser with DownloadHandler.
        /// </summary>
        private void InitialiseWebBrowser()
        {
            // The browser is created once per view model and reused for every later URL; the
            // download handler is attached only when a new browser is made.
            if (this._webBrowser == null)
            {
                this.WebBrowser = new ChromiumWebBrowser();
                if (this._webBrowser.DownloadHandler == null)
                {
                    this._webBrowser.DownloadHandler = new DownloadHandler();
                }
            }
        }

        /// <summary>
        /// Sets URL gets called whenever new Url is updated.
        /// </summary>
        private void LoadURL()
        {
            // initialising the browser if not initialised yet
            this.InitialiseWebBrowser();

            // setting Browser URL
            if (this._webBrowser != null)
            {
                // The browser is not null here after InitialiseWebBrowser, so the check only
                // guards against a failed creation.
                this.WebBrowser.LoadUrl(this.Url);
            }
        }

        /// <summary>
        /// Cleanup the events and objects if any.
        /// </summary>
        public override void Cleanup()
        {
            // The browser is disposed before the property is cleared, so bindings release it only
            // after its native resources are gone.
            if (this._webBrowser != null)
            {
                this._webBrowser.Dispose();
                this.WebBrowser = null;
            }

            base.Cleanup();
        }
    }
}
