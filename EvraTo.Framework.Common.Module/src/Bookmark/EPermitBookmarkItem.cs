/*
 * Represents a bookmark entry that shows an e-permit page in an embedded Chromium browser. The
 * page URL is the base URL given at construction plus query parameters, and each parameter value
 * is passed through SecurityDecryptor.Encrypt. SetFileHtmlUrl must run after the id and flag
 * properties are set, and LoadHtmlUrl then loads FileHtmlUrl into WebBrowser once a browser is
 * assigned. InitialiseDownloadHandler attaches a download handler and a request handler factory
 * that carries the current JWT token, and GetJsonData reads form data back from the page by
 * script.
 */
using CefSharp;
using CefSharp.Wpf;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Helpers;

namespace EvraTo.Framework.Common.Module.Bookmark
{
    public partial class EPermitBookmarkItem : BookmarkItem
    {
        #region Fields
        /// <summary>
        /// Fixed at construction; SetFileHtmlUrl appends the query string to a copy each time it
        /// runs, so the base itself never changes.
        /// </summary>
        private string _baseFileHtmlUrl;
        /// <summary>
        /// Decides whether ephId is sent, is always sent as the viewOnly parameter, and stops
        /// GetJsonData from running script when true.
        /// </summary>
        private bool _isViewOnly;
        private string _vesselId;
        private string _epmId;
        private string _espId;
        private string _ephPermitNo;
        private string _mlaIdSection;
        private string _ephId;
        private string _esdId;
        #endregion

        /// <summary>
        /// Creates a bookmark entry whose page is the given base URL with this entry's parameters.
        /// </summary>
        public EPermitBookmarkItem(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string baseFileHtmlUrl)
            : base(navigationContext)
        {
            _baseFileHtmlUrl = baseFileHtmlUrl;
        }

        #region Public Methods

        /// <summary>
        /// Sets the page URL from the base URL and this entry's parameters.
        /// </summary>
        public void SetFileHtmlUrl()
        {
            // Rebuilds the URL from scratch, so later changes to the ids only reach the page after
            // this is called again.
            FileHtmlUrl = _baseFileHtmlUrl + GetParametersForHTML();
        }

        /// <summary>
        /// Loads the HTML url in the browser
        /// </summary>
        public void LoadHtmlUrl()
        {
            // Does nothing when no browser has been assigned; FileHtmlUrl is loaded as it stands,
            // which is empty if SetFileHtmlUrl has not run.
            if (WebBrowser != null)
            {
                // Load the mentioned url
                WebBrowser.Load(FileHtmlUrl);
            }
        }

        /// <summary>
        /// Get the URL paramters for HTML page following the security norms
        /// </summary>
        private string GetParametersForHTML()
        {
            // Each non-blank id adds one parameter, in a fixed order, and blank or null ids are
            // skipped; for example epmId "5", viewOnly false and every other id blank give
            // "?epmId=" + Encrypt("5") + "&viewOnly=" + Encrypt("False").
            string parameters = string.Empty;
            if (!string.IsNullOrWhiteSpace(_epmId))
                parameters += "?epmId=" + SecurityDecryptor.Encrypt(_epmId);

            if (!string.IsNullOrWhiteSpace(_espId))
                parameters += "&espId=" + SecurityDecryptor.Encrypt(_espId);

            if (!string.IsNullOrWhiteSpace(_esdId))
                parameters += "&esdId=" + SecurityDecryptor.Encrypt(_esdId);

            if (!string.IsNullOrWhiteSpace(_vesselId))
                parameters += "&vesselId=" + SecurityDecryptor.Encrypt(_vesselId);

            // ephId is only sent for view-only entries, even when it has a value.
            if (!string.IsNullOrWhiteSpace(_ephId) && _isViewOnly)
                parameters += "&ephId=" + SecurityDecryptor.Encrypt(_ephId);

            if (!string.IsNullOrWhiteSpace(EphPermitNo))
                parameters += "&ephPermitNo=" + SecurityDecryptor.Encrypt(EphPermitNo);

            if (!string.IsNullOrWhiteSpace(_ssmId))
                parameters += "&ssmId=" + SecurityDecryptor.Encrypt(_ssmId);

            // Appended whatever the other values are, using bool.ToString, so the text encrypted
            // is "True" or "False".
            parameters += "&viewOnly=" + SecurityDecryptor.Encrypt(_isViewOnly.ToString());          

            return parameters;
        }

        /// <summary>
        /// To Initialise which has JWT Token to place file download on server
        /// </summary>
        public void InitialiseDownloadHandler()
        {
            // Has no effect until a browser is assigned, so this must be called after WebBrowser
            // is set.
            if (_webBrowser != null)
            {
                _webBrowser.DownloadHandler = new DownloadHandler();

                // When no token details come back, the null-conditional passes a null token to the
                // factory.
                var tokenDet = VMService.SecurityService.GetCurrentJWTToken();

                WebBrowser.ResourceRequestHandlerFactory = new CustomResourceRequestHandlerFactory(tokenDet?.Token);

                if (_webBrowser.DownloadHandler == null)
                {
                    _webBrowser.DownloadHandler = new DownloadHandler();
                    WebBrowser.LoadError += WebBrowser_LoadError;
                }
            }
        }

        private void WebBrowser_LoadError(object sender, LoadErrorEventArgs e)
        {
            // Aborted loads are not logged; any other error is wrapped with its code and text and
            // passed to the logger service.
            if (e.ErrorCode != CefErrorCode.Aborted)
            {
                var ex = new Exception(e.ErrorText, new Exception("Error Code : " + e.ErrorCode.ToString() + " , Error Message : " + e.ErrorText));
                VMService.LoggerService.Error("Error occurred. Could not load URL", ex.Message, ex, false);
            }
        }
        #endregion

        /// <summary>
        /// Execute javascript in the browser and get Profile JSON data
        /// </summary>
        public async Task<JavascriptResponse> GetJsonData()
        {
            JavascriptResponse response = null;
            try
            {
                // No script runs for view-only entries or without a browser, and the result is
                // then null; an exception from the script call is caught and also gives null, so
                // callers must check for null as well as the response's own Success flag.
                if (_webBrowser != null && !_isViewOnly)
                {
                    response = await _webBrowser.EvaluateScriptAsync("formDataToObject(document.getElementById('profile'))");
                }
            }
            catch (Exception)
            {

            }

            return response;
        }

        /// <summary>
        /// Removes all events registered in the class
        /// </summary>
        public override void Cleanup()
        {
            // Clears the field directly, so no WebBrowser change notification is raised.
            if (_webBrowser != null)
                _webBrowser = null;

            base.Cleanup();
        }

        #region Private Members  
      
        /// <summary>
        /// Token to navigate to the HTML file download, It can either be Url Or Local file path
        /// </summary>
        private string _fileHtmlUrl = string.Empty;

        /// <summary>
        /// The Web Browser instance
        /// </summary>
        private IWpfWebBrowser _webBrowser;

        /// <summary>
        /// This is the key which is used to indentify lock or unlock
        /// </summary>
        private bool _isLocked;

        /// <summary>
        /// Unique ID of the Special Survey
        /// </summary>
        private string _ssmId;
        #endregion   

        public string EphPermitNo
        {
            get { return _ephPermitNo; }
            set
            {
                _ephPermitNo = value;
                RaisePropertyChanged(() => EphPermitNo);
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

        public IWpfWebBrowser WebBrowser
        {
            get { return _webBrowser; }
            set
            {
                _webBrowser = value;
                RaisePropertyChanged(() => WebBrowser);
            }
        }

        public string EphId
        {
            get { return _ephId; }
            set { Set(() => EphId, ref _ephId, value); }
        }

        public string EpmId
        {
            get { return _epmId; }
            set { Set(() => EpmId, ref _epmId, value); }
        }

        public string EsdId
        {
            get { return _esdId; }
            set { Set(() => EsdId, ref _esdId, value); }
        }

        public string EspId
        {
            get { return _espId; }
            set { Set(() => EspId, ref _espId, value); }
        }

        public bool IsLocked
        {
            get { return _isLocked; }
            set { Set(() => IsLocked, ref _isLocked, value); }
        }

        public bool IsViewOnly
        {
            get { return _isViewOnly; }
            set { Set(() => IsViewOnly, ref _isViewOnly, value); }
        }

        public string MlaIdSection
        {
            get { return _mlaIdSection; }
            set { Set(() => MlaIdSection, ref _mlaIdSection, value); }
        }

        public string SsmId
        {
            get { return _ssmId; }
            set { Set(() => SsmId, ref _ssmId, value); }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }
    }
}
