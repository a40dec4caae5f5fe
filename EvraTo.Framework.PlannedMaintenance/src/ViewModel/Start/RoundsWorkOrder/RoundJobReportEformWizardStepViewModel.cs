/*
 * Wizard step that shows the report e-form web page inside an embedded Chromium browser and saves
 * what the user enters. The constructor reads the base URL from app settings, creates a blank
 * warm-up browser, takes the template and history ids from the shared wizard data and starts
 * fetching the logged-in user. OnSelected decides whether to reload. LoadUrl then puts encrypted
 * ids into the query string and starts navigation. Main-frame load start and end flip
 * _isReportEformLoaded, which alone drives CanGoNext, and end the busy mark that LoadUrl begins.
 * SaveReportEformHistory reads the form through JavaScript, posts it, and stores the returned
 * history id in the shared data so later loads open that saved record.
 */
using CefSharp;
using CefSharp.Wpf;
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Eform;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource.Shared;
using Application = System.Windows.Application;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RoundsWorkOrder
{
    public class RoundJobReportEformWizardStepViewModel : WizardStepViewModel<RoundsReportWorkOrderViewModel>
    {

        private string _baseEformHtmlUrl;
        private string _eformTemplateId;
        private string _eformHistoryId;
        private string _encryptedVesselId;
        private string _encryptedReportId;
        private string _encryptedEfhId;
        private string _encryptedUserId;
        private DataServices.Shared.Contracts.Common.User _user;
        /// <summary>
        /// Cleared after the first main-frame load finishes (including its delay). OnSelected uses
        /// it to tell a back-navigation before any completed load from one after it.
        /// </summary>
        private bool _isInitialLoad = true;
        private bool _isEditReportWorkDone;
        /// <summary>
        /// False from main-frame load start until the delayed handler at load end; CanGoNext
        /// returns this flag.
        /// </summary>
        private bool _isReportEformLoaded;
        private string _formJsonData;
        /// <summary>
        /// Set by GoBack and cleared at the end of every OnSelected, so it affects only the one
        /// selection that follows a back step.
        /// </summary>
        private bool _isBackStepSelected;
        private ChromiumWebBrowser _warmupBrowser;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }
        private IWpfWebBrowser _webBrowser;
        public IWpfWebBrowser WebBrowser
        {
            get
            {
                return _webBrowser;
            }

            set
            {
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

        public bool IsInViewMode { get; set; }

        /// <summary>
        /// The warm-up browser exists from construction so LoadUrl has one even when the view has
        /// not supplied a browser.
        /// </summary>
        public RoundJobReportEformWizardStepViewModel(INavigationContext navigationContext, RoundsReportWorkOrderViewModel sharedData, Action raiseCommandChangesAction, int stepNumber) : base(navigationContext, "Report E-Form", raiseCommandChangesAction, sharedData, 6)
        {
            _baseEformHtmlUrl = ConfigurationManager.AppSettings["ShipsureReportEFormAPI"];
            _warmupBrowser = new ChromiumWebBrowser("about:blank");

            if (sharedData != null)
            {
                _eformTemplateId = sharedData.LatestReportEFormId;
                _eformHistoryId = sharedData.EfhId;
            }
            // Not awaited. If OnSelected runs before the user arrives, no user id is encrypted for
            // that load.
            Task getUserTask = GetLoggedInUser();
        }
        public RoundJobReportEformWizardStepViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "E-Form", null, null, 6)
        {
            if (IsInDesignMode)
            {

            }
        }

        protected override void OnSelected()
        {
            // Traces for the non-edit branch: first entry (not back) loads. Going back after a
            // finished load loads only when a history id exists. Going back while _isInitialLoad
            // is still true loads again. In the edit branch, every entry except a back step loads.
            bool doLoad = false;
            //Load url on selected step and if its the frst initial load only not on back step selection from next step
            //Exception: 
            //Always load the eform if report workDone exist, since we are not
            //saving the report record on eform step and latest report details are 
            //fetched only at the eform step on entering into this wizard
            if (_isEditReportWorkDone)
            {
                doLoad = true && !_isBackStepSelected;
            }
            else
            {
                doLoad = !(_isBackStepSelected && !_isInitialLoad) || (!string.IsNullOrWhiteSpace(_eformHistoryId)); 
            }
            if (doLoad)
            {
                EncryptIdentifiers();
                LoadUrl();
            }
            _isBackStepSelected = false;
        }
        /// <summary>
        /// Stays false while the page is loading, so the wizard cannot advance until the main frame
        /// plus its delay has completed.
        /// </summary>
        public override bool CanGoNext()
        {
            return _isReportEformLoaded;
        }

        public override void GoBack()
        {
            _isBackStepSelected = true;
            base.GoBack();
        }

        private async Task GetLoggedInUser()
        {
            _user = await VMService.UserSessionData.GetCurrentUser();
        }


        /// <summary>
        /// Each encrypted value is updated only when its source is present; otherwise it keeps what
        /// an earlier call stored, or null.
        /// </summary>
        private void EncryptIdentifiers()
        {
            if (_user != null)
            {
                _encryptedUserId = SecurityDecryptor.Encrypt(_user.UserId);
            }
            if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.VesselId))
            {
                _encryptedVesselId = SecurityDecryptor.Encrypt(SharedData.VesselId);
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
        /// <summary>
        /// A browser assigned here goes through the WebBrowser setter, which hooks the frame load
        /// events.
        /// </summary>
        private void LoadUrl()
        {
            if (WebBrowser == null)
            {
                WebBrowser = _warmupBrowser;
            }

            WebBrowser.LoadError += WebBrowser_LoadError;
                        var token = VMService.SecurityService.GetCurrentJWTToken();
            // The current JWT, or null when there is none, is handed to the request handler
            // factory for the page's requests. The download handler is set only once per browser.
            WebBrowser.ResourceRequestHandlerFactory = new CustomResourceRequestHandlerFactory(token?.Token);
            if (WebBrowser.DownloadHandler == null)
            {
                WebBrowser.DownloadHandler = new Common.Chromium.DownloadHandler();
            }
            if (WebBrowser != null)
            {
                // Builds base?reportId=R&userId=U&vesselId=V. "&EFH_Id=H" is added when a history
                // id exists and "&viewOnly=True" in view mode, since true.ToString() yields
                // "True".
                EformHtmlUrl = _baseEformHtmlUrl + "?reportId=" + _encryptedReportId + "&userId=" + _encryptedUserId + "&vesselId=" + _encryptedVesselId;
                if (!string.IsNullOrWhiteSpace(_eformHistoryId))
                {
                    EformHtmlUrl += "&EFH_Id=" + _encryptedEfhId;
                }
                if (IsInViewMode)
                {
                    EformHtmlUrl += "&viewOnly=" + true.ToString();
                }
                // This busy mark is removed only in the delayed main-frame load end handler.
                this.AddIsBusy();
                WebBrowser.Load(EformHtmlUrl);
            }
        }

        private void WebBrowser_LoadError(object sender, LoadErrorEventArgs e)
        {
            //Ignore if page request cancelled ErrorCode = -3
            //if e.ErrorCode is CefErrorCode.Aborted it means somehow the request was cancelled
            if (e.ErrorCode != CefErrorCode.Aborted)
                LoadError(new Exception(e.ErrorText, new Exception("Error Code : " + e.ErrorCode + " , Error Message : " + e.ErrorText)));
        }

        private void LoadError(Exception ex)
        {
            VMService.LoggerService.Error("Error occurred. Could not load URL", ex.Message, ex, false, "");
        }
        /// <summary>
        /// Hooks the incoming browser's frame events before it is stored; a null value is stored
        /// without hooks.
        /// </summary>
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
            if (e.Frame.IsMain)
            {
                // The flag and command refresh run through the UI dispatcher because CefSharp
                // raises these events on its own threads.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    _isReportEformLoaded = false;
                    RaiseCommandChanges();
                }));
            }
        }

        private void WebBrowser_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            //keeping spinner here will force browser to be re-created on every step 
            //change which is bad UX
            //5 seconds extra delay on load just for the browser and css rendering over
            //a poor internet(need not be a poor internet always)
            if (e.Frame.IsMain)
            {
                // Queued asynchronously on the dispatcher so the delay does not block the browser
                // thread or the UI; only after the delay is the step marked loaded and the busy
                // mark from LoadUrl removed.
                Application.Current.Dispatcher.InvokeAsync(async () =>
                {
                    await Task.Delay(5000);
                    _isReportEformLoaded = true;
                    _isInitialLoad = false;
                    this.RemoveIsBusy();
                    RaiseCommandChanges();
                });

            }
        }

        /// <summary>
        /// The default token never signals cancellation. The busy mark added here is removed on
        /// every exit path, both the early return and the finally block.
        /// </summary>
        public async Task SaveReportEformHistory()
        {
            this.AddIsBusy();
            CancellationToken cancelToken = new CancellationToken();

            // Form data is read from the page first. If the read fails, nothing is saved.
            await GetFormDataToSave();
            if (_formJsonData == null)
            {
                VMService.LoggerService.Error("Error occurred. Could not save report e-form", "Form data could not be read from the page.", new Exception("Form data could not be read from the page."), false, "");
                this.RemoveIsBusy();
                return;
            }
            UpdateResponse<PmsReportEformHistoryDetail> response = null;
            // Reads SharedData without a null check, so this method expects the step to have been
            // built with shared data.
            PmsReportEformHistoryDetail eformDetail = new PmsReportEformHistoryDetail()
            {
                EtpId = _eformTemplateId,
                VesId = SharedData.VesselId,
                EfhId = SharedData.EfhId,
                FormData = _formJsonData,
                DateCompleted = SharedData.WorkDoneDate
            };
            try
            {
                response = await VMService.DataService.EformVesselServiceCoreAPI.SavePmsReportEformHistory(eformDetail, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }
            // Success needs a result and at least one affected record. The returned history id is
            // kept here and in the shared data, so the next OnSelected loads the saved record with
            // EFH_Id.
            if (response != null && response.Result != null && response.RecordsAffected > 0)
            {
                _eformHistoryId = response.Result.EfhId;
                SharedData.EfhId = _eformHistoryId;
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Report Eform data saved successfully.");
            }
        }
        public async Task GetFormDataToSave()
        {
            JavascriptResponse response = null;
            // Reset first, so a missing browser, a script exception or an empty result all leave
            // null, which the caller treats as a failed read.
            _formJsonData = null;
            this.AddIsBusy();
            try
            {
                if (_webBrowser != null)
                {
                    // Runs the page's PMSRPTFormDataToObject function on the element with id
                    // "profile"; its result is converted to JSON text below.
                    response = await _webBrowser.EvaluateScriptAsync("PMSRPTFormDataToObject(document.getElementById('profile'))");
                }
            }
            catch (Exception ex)
            {
                VMService.LoggerService.Error("Error occurred. Could not read e-form data", ex.Message, ex, false, "");
            }
            finally
            {
                this.RemoveIsBusy();
            }
            if (response != null && response.Result != null)
            {
                _formJsonData = SharedFunctions.ConvertToJson(response.Result);
            }
        }

        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (WebBrowser != null)
            {
                // Setting WebBrowser to null goes through the setter, which adds no event hooks
                // for null.
                WebBrowser.Dispose();
                WebBrowser = null;
            }
            base.Cleanup();
        }
    }
}
