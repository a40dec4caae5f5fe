/*
 * Hosts a web page inside a navigation view. The URL is read once from the module's manifest
 * configuration when the view model is built. The page is loaded whenever a browser control is
 * attached through WebBrowser, and again on every refresh. Each load installs a fresh
 * DownloadHandler first. Cleanup detaches the browser before running the base cleanup.
 */
using CefSharp.Wpf;
using System;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.PurposeCodeMaintainer
{
    public class PurposeCodeMaintainerViewModel : BaseNavigationViewModel
    {
        #region Property
        private string _baseUrl;
        /// <summary>
        /// The setter calls LoadURL after storing the control, so attaching a control loads the
        /// page straight away. Assigning null stores it and then skips the load.
        /// </summary>
        public IWpfWebBrowser WebBrowser
        {
            get { return _webBrowser; }
            set
            {
                Set(() => WebBrowser, ref _webBrowser, value);
                LoadURL();
            }
        }

        private IWpfWebBrowser _webBrowser;

        private string _url;

        public string Url
        {
            get { return _url; }
            set { Set(() => Url, ref _url, value); }
        }


        #endregion

        #region Constructor
        /// <summary>
        /// Url is set only here. Changing it later has no effect until RefreshAsync runs or a new
        /// browser is assigned.
        /// </summary>
        public PurposeCodeMaintainerViewModel()
            : base("PurposeCode Maintainer", "PurposeCode Maintainer", new ResourceIcon("VChatIconGeometry"))
        {
            Url = VMService.ModuleService.ManifestConfiguration.PurposeCodeMaintainerUrl;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reloads the page before the base refresh runs.
        /// </summary>
        public async override System.Threading.Tasks.Task RefreshAsync(object parameter)
        {
            LoadURL();
            await base.RefreshAsync(parameter);
        }
        /// <summary>
        /// Does nothing while no browser is attached. Otherwise it replaces the download handler on
        /// every call, so each load starts with a new handler instance.
        /// </summary>
        private void LoadURL()
        {
            if (WebBrowser != null)
            {
                WebBrowser.DownloadHandler = new DownloadHandler();
                WebBrowser.Load(Url);
            }
        }
        #endregion
        #region BrowserCache

        /// <summary>
        /// Setting WebBrowser to null goes through the setter and so calls LoadURL. LoadURL then
        /// returns at once, because the browser is already null.
        /// </summary>
        public override void Cleanup()
        {
            if (WebBrowser != null)
            {
                WebBrowser = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
