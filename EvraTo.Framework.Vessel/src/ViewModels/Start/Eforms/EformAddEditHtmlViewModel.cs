/*
 * Shows a web-based eform in an embedded Chromium browser. The URL is an app-setting base address
 * followed by encrypted report, user and vessel identifiers, plus the history identifier and a
 * view-only flag when an existing form is opened. Refresh reads the navigation dictionary,
 * encrypts the identifiers, listens for the navigation context's Closed event and loads the page.
 * The view model is registered with the browser as "efrmActionPerformed", so page script can call
 * its public afterSave and AfterPrint, and both of those close it. Close runs the caller's refresh
 * action and disposes the browser, while a Closed event from the context runs the page's Cancel()
 * script instead.
 */
using CefSharp;
using CefSharp.Wpf;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Eforms
{
    public class EformAddEditHtmlViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Read once from the "ShipsureEFormAPi" app setting; every URL built below appends
        /// "?reportId=..." directly to it.
        /// </summary>
        private string _baseFileHtmlUrl;
        private string _userId;
        private EformTemplate _eformTemplate;
        private string _vesselId;
        private EformHistory _selectedEForm;

        /// <summary>
        /// Set only by EncryptIdentifiers; when its guard fails they keep their earlier values, and
        /// a null one adds nothing when concatenated into a URL.
        /// </summary>
        private string _encryptedVesselId;
        private string _encryptedReportId;
        private string _encryptedEfhId;
        private string _encryptedUserId;

        /// <summary>
        /// Supplied by the caller as "SelectedAction", invoked once when Close runs and cleared in
        /// CleanupWebBrowser so it cannot run twice.
        /// </summary>
        private Action _refreshAction;

        public UserMenuItem _selectedVessel;

        private IWpfWebBrowser _webBrowser;
        public IWpfWebBrowser WebBrowser
        {
            get { return _webBrowser; }
            set { Set(() => WebBrowser, ref _webBrowser, value); }
        }

        private string _fileHtmlUrl;
        public string FileHtmlUrl
        {
            get
            {
                return _fileHtmlUrl;
            }
            set
            {
                Set(() => FileHtmlUrl, ref _fileHtmlUrl, value);
            }
        }

        private bool _isInViewMode;
        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }
            set
            {
                Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }
        private RelayCommand _printCommand;

        public RelayCommand PrintCommand
        {
            get { return _printCommand ?? (_printCommand = new RelayCommand(Print)); }
        }

        /// <summary>
        /// The browser is created here, before any Refresh, so the view can bind to WebBrowser
        /// straight away.
        /// </summary>
        public EformAddEditHtmlViewModel() : base("EFormHtml", "EFormHtml", new ResourceIcon("DocumentGeometry"))
        {
            _baseFileHtmlUrl = ConfigurationManager.AppSettings["ShipsureEFormAPi"];
            _selectedVessel = new UserMenuItem();
            InitialiseWebBrowser();
        }

        /// <summary>
        /// Order matters: the identifiers must be extracted before they are encrypted, and both
        /// must be done before LoadUrl builds the query string from the encrypted fields.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            EncryptIdentifiers();

            if (NavigationContext != null)
            {
                NavigationContext.Closed += OnClosed;
            }
            LoadUrl();
        }
        /// <summary>
        /// Unsubscribing from Closed first keeps a later Closed event from reaching OnClosed. The
        /// refresh action then runs before the browser is disposed.
        /// </summary>
        public override void Close()
        {
            ClearIsDirty();

            if (NavigationContext != null)
            {
                NavigationContext.Closed -= OnClosed;
            }

            if (_refreshAction != null)
            {
                _refreshAction();
            }

            CleanupWebBrowser();
            base.Close();
        }

        /// <summary>
        /// Detaches itself, so each subscription runs at most once. UnlockEform is started without
        /// being awaited, so the page's Cancel() result is not waited for.
        /// </summary>
        private void OnClosed(object sender, EventArgs e)
        {
            if (sender != null)
            {
                if (sender is NavigationContext)
                {
                    (sender as NavigationContext).Closed -= OnClosed;
                }
            }

            //If user clicks cancel on LF Sheets, it releases form but doesn't remove lock
            //This is included here to make sure that no locked forms are left after closing
            UnlockEform();
        }
        /// <summary>
        /// Calls the page's global Cancel() function. It does nothing once CleanupWebBrowser has
        /// set WebBrowser to null.
        /// </summary>
        private async System.Threading.Tasks.Task UnlockEform()
        {
            if (WebBrowser != null)
            {
                await WebBrowser.EvaluateScriptAsync("Cancel();");
            }
        }

        /// <summary>
        /// Runs from the constructor and again before every load, so each step is guarded. The
        /// browser is created only when absent, and the download handler and LoadError subscription
        /// are added only while no download handler exists. The object is registered only while
        /// none is bound. The request handler factory is replaced on every call, so each load
        /// carries the JWT current at that moment, or a null token when there is none.
        /// </summary>
        private void InitialiseWebBrowser()
        {
            if (_webBrowser == null)
            {
                WebBrowser = new ChromiumWebBrowser();
            }

            //TRI-13085: Add jwt token to web request
            var jwt = VMService.SecurityService.GetCurrentJWTToken();
            WebBrowser.ResourceRequestHandlerFactory = new CustomResourceRequestHandlerFactory(jwt?.Token);

            if (_webBrowser.DownloadHandler == null)
            {
                _webBrowser.DownloadHandler = new Common.Chromium.DownloadHandler();
                WebBrowser.LoadError += browser_LoadError;
            }

            if (!WebBrowser.JavascriptObjectRepository.HasBoundObjects)
            {
                WebBrowser.JavascriptObjectRepository.Register("efrmActionPerformed", this, true);
            }
        }

        /// <summary>
        /// A parameter that is not a Dictionary&lt;string, object&gt; leaves all previous state
        /// untouched. A missing key throws KeyNotFoundException, and a wrong type throws on the
        /// cast or unboxing. A null vessel or user value becomes an empty string through
        /// Convert.ToString.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                var parameters = parameter as Dictionary<string, object>;
                if (parameters != null)
                {
                    _vesselId = Convert.ToString(parameters["VesselId"]);
                    _userId = Convert.ToString(parameters["UserName"]);
                    _selectedEForm = (EformHistory)parameters["EformHistory"];
                    _eformTemplate = (EformTemplate)parameters["EformTemplate"];
                    IsInViewMode = (bool)parameters["IsInViewMode"];
                    _refreshAction = (Action)parameters["SelectedAction"];
                }
            }
        }
        /// <summary>
        /// Encrypts only when user, vessel and template id are all non-blank. The history id is
        /// encrypted only when an existing form was passed, so a new form leaves _encryptedEfhId as
        /// it was.
        /// </summary>
        private void EncryptIdentifiers()
        {
            if (!string.IsNullOrWhiteSpace(_userId) && !string.IsNullOrWhiteSpace(_vesselId) && _eformTemplate != null && !string.IsNullOrWhiteSpace(_eformTemplate.EformTemplateId))
            {
                _encryptedUserId = SecurityDecryptor.Encrypt(_userId);
                _encryptedVesselId = SecurityDecryptor.Encrypt(_vesselId);
                _encryptedReportId = SecurityDecryptor.Encrypt(_eformTemplate.EformTemplateId);

                if (_selectedEForm != null)
                {
                    _encryptedEfhId = SecurityDecryptor.Encrypt(_selectedEForm.EformHistoryId);
                }
            }
        }
        private void EFormInitialiseAddMode()
        {
            FileHtmlUrl = (_baseFileHtmlUrl + "?reportId=" + _encryptedReportId + "&userId=" + _encryptedUserId + "&vesselId=" + _encryptedVesselId);
        }
        private void EFormInitialiseEditAndViewMode()
        {
            // IsInViewMode is concatenated as "True" or "False".
            FileHtmlUrl = (_baseFileHtmlUrl + "?reportId=" + _encryptedReportId + "&userId=" + _encryptedUserId + "&vesselId=" + _encryptedVesselId + "&EFH_Id=" + _encryptedEfhId + "&viewOnly=" + IsInViewMode);
        }
        private void UpdateURL()
        {
            var currentUrl = (_baseFileHtmlUrl + "?reportId=" + _encryptedReportId + "&userId=" + _encryptedUserId + "&vesselId=" + _encryptedVesselId);

            if (_selectedEForm != null)
            {
                currentUrl = currentUrl + "&EFH_Id=" + _encryptedEfhId + "&viewOnly=" + IsInViewMode;
            }

            FileHtmlUrl = currentUrl;
        }
        /// <summary>
        /// For a new form this gives BASE?reportId=R&amp;userId=U&amp;vesselId=V. When a history
        /// record exists it appends &amp;EFH_Id=H&amp;viewOnly=True or &amp;viewOnly=False.
        /// </summary>
        private string CreateUrl()
        {
            var currentUrl = (_baseFileHtmlUrl + "?reportId=" + _encryptedReportId + "&userId=" + _encryptedUserId + "&vesselId=" + _encryptedVesselId);

            if (_selectedEForm != null)
            {
                currentUrl = currentUrl + "&EFH_Id=" + _encryptedEfhId + "&viewOnly=" + IsInViewMode;
            }
            return currentUrl;
        }
        private void LoadUrl()
        {
            var currentUrl = CreateUrl();
            LoadUrl(currentUrl);
        }
        /// <summary>
        /// InitialiseWebBrowser runs again first, so a browser exists and the request handler holds
        /// a fresh token before Load uses the stored FileHtmlUrl.
        /// </summary>
        void LoadUrl(string url)
        {
            InitialiseWebBrowser();
            if (_webBrowser != null)
            {
                FileHtmlUrl = url;
                WebBrowser.Load(FileHtmlUrl);
            }
        }
		/// <summary>
		/// Public so that page script can reach it through the registered "efrmActionPerformed"
		/// object; closing also runs the caller's refresh action.
		/// </summary>
		public void afterSave()
        {
            Close();
        }
        public void AfterPrint()
        {
            Close();
        }

        private void LoadError(Exception ex)
        {
            VMService.LoggerService.Error("Error occurred. Could not load URL", ex.Message, ex);
        }

        /// <summary>
        /// Any other error is logged with an inner exception whose message carries both the
        /// CefErrorCode and the error text.
        /// </summary>
        private void browser_LoadError(object sender, LoadErrorEventArgs e)
        {
            // Don't display an error for downloaded files where the user aborted the download.
            if (e.ErrorCode == CefErrorCode.Aborted)
                return;

            LoadError(new Exception(e.ErrorText,
                new Exception("Error Code : " + e.ErrorCode.ToString() + " , Error Message : " + e.ErrorText)));
        }

        /// <summary>
        /// Does nothing for a new form, because the preview needs the history id and the form's
        /// TemplateDescription. It passes the encrypted identifiers, not the plain ones.
        /// </summary>
        private void Print()
        {
            if (_selectedEForm != null)
            {
                VMService.ModuleNavigationService.Vessel.NavigateToEformPrintPreviewDialogView(NavigationContext, new VesselListParameter()
                {
                    VesselId = _encryptedVesselId,
                    UserId = _encryptedUserId,
                    ReportId = _encryptedReportId,
                    EFormName = _selectedEForm.TemplateDescription,
                    ReportHistoryId = _encryptedEfhId
                });   
            }
        }

        /// <summary>
        /// Setting WebBrowser to null makes UnlockEform a no-op afterwards, and it makes
        /// InitialiseWebBrowser create a new browser if a load happens later.
        /// </summary>
        private void CleanupWebBrowser()
        {
            if (_webBrowser != null)
            {
                _webBrowser.LoadError -= browser_LoadError;
                _webBrowser.Dispose();
            }
            WebBrowser = null;
            _refreshAction = null;
        }

        /// <summary>
        /// Drops references only; the browser itself is disposed in Close through
        /// CleanupWebBrowser, not here.
        /// </summary>
        public override void Cleanup()
        {
            _eformTemplate = null;
            _selectedEForm = null;
            _selectedVessel = null;
            _printCommand = null;
            base.Cleanup();
        }

    }
}
