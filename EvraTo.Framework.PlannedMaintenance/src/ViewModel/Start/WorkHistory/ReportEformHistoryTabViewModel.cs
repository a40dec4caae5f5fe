/*
 * Shows a saved report e-form in an embedded Chromium browser in view-only mode and can print it
 * to PDF. The constructor reads the base URL from app settings, creates a blank warm-up browser,
 * copies the vessel, template and history ids from the work order, and starts fetching the current
 * user. Refresh encrypts those ids and loads a URL built from them. A busy count is added before
 * each load and removed after the main frame finishes or after a load error that is not an abort.
 * Cleanup disposes the browser.
 */
using CefSharp;
using CefSharp.Wpf;
using GalaSoft.MvvmLight.Command;
using System.Configuration;
using System.IO;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory
{
    public class ReportEformHistoryTabViewModel : TabItemViewModel
    {
        public ReportEformHistoryTabViewModel(INavigationContext context, bool changeTabOnDirty, ReportWorkOrder workOrderHistoryDetail)
            : base(context, "REPORT E-FORM", changeTabOnDirty, false)
        {
            _baseEformHtmlUrl = ConfigurationManager.AppSettings["ShipsureReportEFormAPI"];
            // Created up front so that LoadUrl has a browser when the view has not supplied one.
            _warmupBrowser = new ChromiumWebBrowser("about:blank");

            if (workOrderHistoryDetail != null)
            {
                _vesselId = workOrderHistoryDetail.VesId;
                _eformHistoryId = workOrderHistoryDetail.EfhId;
                _eformTemplateId = workOrderHistoryDetail.EtpId;
                _reportEformName = workOrderHistoryDetail.ReportEformName;
            }

            // Not awaited: _user is filled in only when the fetch completes, so the user id is
            // encrypted only if that happens before Refresh.
            _ = GetLoggedInUser();
            Parameter = workOrderHistoryDetail;
        }

        public ReportEformHistoryTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "REPORT E-FORM", true, false)
        {
            if (IsInDesignMode)
            {
            }
        }

        private string _baseEformHtmlUrl;
        private string _eformTemplateId;
        private string _eformHistoryId;
        private string _vesselId;
        /// <summary>
        /// Filled by EncryptIdentifiers; each one keeps its earlier value, or null, when its source
        /// is blank.
        /// </summary>
        private string _encryptedVesselId;
        private string _encryptedReportId;
        private string _encryptedEfhId;
        private string _encryptedUserId;
        private User _user;
        private ChromiumWebBrowser _warmupBrowser;
        private string _reportEformName;

        private IWpfWebBrowser _webBrowser;
        public IWpfWebBrowser WebBrowser
        {
            get
            {
                return _webBrowser;
            }
            set
            {
                // Frame load handlers are attached to the incoming browser before it is stored; a
                // null value skips this.
                OnWebBrowserChanging(ref value);
                Set(() => WebBrowser, ref _webBrowser, value);
            }
        }

        private string _eformHtmlUrl;
        public string EformHtmlUrl
        {
            get
            {
                return _eformHtmlUrl;
            }
            set
            {
                Set(() => EformHtmlUrl, ref _eformHtmlUrl, value);
            }
        }

        private RelayCommand _printReportEformCommand;
        public RelayCommand PrintReportEformCommand
        {
            get { return _printReportEformCommand ?? (_printReportEformCommand = new RelayCommand(PrintReportEform)); }
        }

        public override void Refresh(object parameter)
        {
            // Encryption has to come first because the URL is built from the encrypted fields, and
            // the parameter is not used.
            EncryptIdentifiers();
            LoadUrl();
        }

        private async System.Threading.Tasks.Task GetLoggedInUser()
        {
            _user = await VMService.UserSessionData.GetCurrentUser();
        }

        private void EncryptIdentifiers()
        {
            if (_user != null)
            {
                _encryptedUserId = SecurityDecryptor.Encrypt(_user.UserId);
            }            
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                _encryptedVesselId = SecurityDecryptor.Encrypt(_vesselId);
            }
            if (!string.IsNullOrWhiteSpace(_eformTemplateId))
            {
                _encryptedReportId = SecurityDecryptor.Encrypt(_eformTemplateId);
            }
            if (!string.IsNullOrWhiteSpace(_eformHistoryId))
            {
                _encryptedEfhId = SecurityDecryptor.Encrypt(_eformHistoryId);
            }
        }

        private void LoadUrl()
        {
            if (WebBrowser == null)
            {
                WebBrowser = _warmupBrowser;
            }
            WebBrowser.LoadError += WebBrowser_LoadError;
            EvraTo.Framework.Common.Model.AccessToken token = VMService.SecurityService.GetCurrentJWTToken();
            // On every load, the current JWT token string (null when there is no token) goes to a
            // new request handler factory.
            WebBrowser.ResourceRequestHandlerFactory = new CustomResourceRequestHandlerFactory(token?.Token);
            // A download handler is assigned only when the browser has none.
            if (WebBrowser.DownloadHandler == null)
            {
                WebBrowser.DownloadHandler = new DownloadHandler();
            }
            if (WebBrowser != null)
            {
                // Example: with encrypted ids R, U, V and history id H, the URL becomes
                // base?reportId=R&userId=U&vesselId=V&EFH_Id=H&viewOnly=True, since
                // true.ToString() yields "True". Without a history id it ends at &viewOnly=True.
                EformHtmlUrl = _baseEformHtmlUrl + "?reportId=" + _encryptedReportId + "&userId=" + _encryptedUserId + "&vesselId=" + _encryptedVesselId;
                if (!string.IsNullOrWhiteSpace(_eformHistoryId))
                {
                    EformHtmlUrl += "&EFH_Id=" + _encryptedEfhId + "&viewOnly=" + true.ToString();
                }
                else
                {
                    EformHtmlUrl += "&viewOnly=" + true.ToString();
                }                
                // Each load adds one busy count, which the main frame end or a non-aborted load
                // error removes.
                AddIsBusy();
                WebBrowser.Load(EformHtmlUrl);
            }
        }

        private void WebBrowser_LoadError(object sender, LoadErrorEventArgs e)
        {
            // Aborted loads are ignored here. The busy count is removed on the UI dispatcher,
            // because the event can be raised off the UI thread.
            if (e.ErrorCode != CefErrorCode.Aborted)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    RemoveIsBusy();
                });
                // The error code and text are wrapped in an inner exception, but the logger
                // receives only the outer message and the exception.
                LoadError(new System.Exception(e.ErrorText, new System.Exception("Error Code : " + e.ErrorCode.ToString() + " , Error Message : " + e.ErrorText)));
            }
        }

        private void LoadError(System.Exception ex)
        {
            VMService.LoggerService.Error("Error occurred. Could not load URL", ex.Message, ex, false, "");
        }

        private void OnWebBrowserChanging(ref IWpfWebBrowser value)
        {
            if (value != null)
            {
                value.FrameLoadStart += WebBrowser_FrameLoadStart;
                value.FrameLoadEnd += WebBrowser_FrameLoadEnd;
            }
        }


        private void WebBrowser_FrameLoadStart(object sender, FrameLoadStartEventArgs e)
        {
            
        }

        private void WebBrowser_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            // Only the main frame clears the busy count, and it does so two seconds after the load
            // ends.
            if (e.Frame.IsMain)
            {
                Application.Current.Dispatcher.InvokeAsync(async () =>
                {
                    await System.Threading.Tasks.Task.Delay(2000);

                    RemoveIsBusy();
                });
            }
        }

        private void PrintReportEform()
        {
            // Starts the async print without awaiting it, since the command takes a synchronous
            // action.
            _ = PrintReportEformAsync();
        }

        private async System.Threading.Tasks.Task PrintReportEformAsync()
        {
            if (_webBrowser != null)
            {
                // The PDF takes its name from the e-form name, sits in the Windows default
                // Downloads folder, and passes through GetNextFileName.
                var savefilePath = SharedFunctions.GetNextFileName(Path.Combine(Directories.GetWindowsDefaultDownloadsDirectory(), _reportEformName + ".pdf"));
                var result = await _webBrowser.PrintToPdfAsync(savefilePath);
                // A false result shows no message.
                if (result)
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Success, "Permit downloaded successfully. Kindly check download folder for the PDF.");
                }
            }
        }

        public override void Cleanup()
        {
            // Disposes whichever browser is current, including the warm-up one, then clears it
            // through the setter so the change is raised.
            if (WebBrowser != null)
            {
                WebBrowser.Dispose();
                WebBrowser = null;
            }
            _printReportEformCommand = null;

            base.Cleanup();
        }
    }
}
