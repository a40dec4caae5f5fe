/*
 * Drives a wizard step that shows a report e-form web page in an embedded Chromium browser, reads
 * the filled-in form back through page script, and saves it as an e-form history record. When the
 * step is selected, OnSelected decides whether to load the page. If it does, identifiers are
 * encrypted, a URL is built from a configured base address, and the browser loads it with a
 * request handler carrying the current JWT. Main-frame load events toggle a loaded flag, which
 * together with the draft Yes/No choice gates CanGoNext. SaveReportEformHistory reads the form
 * data first and, on success, writes the returned history id into the shared wizard data.
 */
using CefSharp;
using CefSharp.Wpf;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.Messages;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Eform;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    /// <summary>
    /// Step of the report work wizard that works on the shared ReportWorkOrderViewModel passed to
    /// the base class.
    /// </summary>
    public class ReportEformWizardStepViewModel : WizardStepViewModel<ReportWorkOrderViewModel>
    {
        #region Fields

        /// <summary>
        /// Read from app settings in the constructor; every e-form URL starts with it.
        /// </summary>
        private string _baseEformHtmlUrl;
        private string _eformTemplateId;
        /// <summary>
        /// Taken from SharedData.EfhId at construction and replaced by the id returned from a
        /// successful save; when set, it adds EFH_Id to the URL and forces a reload in the non-edit
        /// case.
        /// </summary>
        private string _eformHistoryId;
        /// <summary>
        /// The encrypted fields hold SecurityDecryptor.Encrypt output. Each is refreshed only when
        /// its source is present, so an earlier value stays if the source is later empty.
        /// </summary>
        private string _encryptedVesselId;
        private string _encryptedReportId;
        private string _encryptedEfhId;
        private string _encryptedUserId;
        private User _user;
        private bool _isEditReportWorkDone;
        /// <summary>
        /// False from a main-frame load start until five seconds after the main-frame load end.
        /// </summary>
        private bool _isReportEformLoaded;
        /// <summary>
        /// Null means the last read from the page failed or returned no result.
        /// </summary>
        private string _formJsonData;
        /// <summary>
        /// Set by GoBack and cleared at the end of OnSelected.
        /// </summary>
        private bool _isBackStepSelected;

        /// <summary>
        /// Created in the constructor with about:blank and used only when no browser has been bound
        /// through WebBrowser.
        /// </summary>
        private ChromiumWebBrowser _warmupBrowser;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentSearchResponseViewModel _componentDetail;
        private IWpfWebBrowser _webBrowser;
        private string _eformHtmlUrl;

        private bool _saveInDraftYes;
        private bool _saveInDraftNo;
        /// <summary>
        /// Null until the user picks Yes or No; validation and CanGoNext treat null as "no choice
        /// made".
        /// </summary>
        private bool? _isReportEformSaveInDraft;

        /// <summary>
        /// Computed once in the constructor from the shared data.
        /// </summary>
        private bool _showSaveReportEformInDraftOption;
        #endregion

        #region Properties

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        public ComponentSearchResponseViewModel ComponentDetail
        {
            get { return _componentDetail; }
            set { Set(() => ComponentDetail, ref _componentDetail, value); }
        }

        public IWpfWebBrowser WebBrowser
        {
            get { return _webBrowser; }
            set
            {
                // Load start and end handlers are attached before the browser is stored, so the
                // new browser reports its page state; a null value attaches nothing.
                OnWebBrowserChanging(ref value);
                Set(() => WebBrowser, ref _webBrowser, value);
            }
        }

        public string EformHtmlUrl
        {
            get { return _eformHtmlUrl; }
            set { Set(() => EformHtmlUrl, ref _eformHtmlUrl, value); }
        }

        public bool SaveInDraftYes
        {
            get { return _saveInDraftYes; }
            set
            {
                // Set returns true only when the value changed, and only then does the nullable
                // choice follow it: Yes = true makes the draft choice true.
                if (Set(() => SaveInDraftYes, ref _saveInDraftYes, value))
                {
                    _isReportEformSaveInDraft = value;
                    RaisePropertyChanged(() => IsReportEformSaveInDraft);
                    RaiseCommandChanges();
                }
            }
        }

        public bool SaveInDraftNo
        {
            get { return _saveInDraftNo; }
            set
            {
                if (Set(() => SaveInDraftNo, ref _saveInDraftNo, value))
                {
                    // Inverted: No = true makes the draft choice false. The two flags are separate
                    // fields, so whichever setter last changed decides the choice.
                    _isReportEformSaveInDraft = !value;
                    RaisePropertyChanged(() => IsReportEformSaveInDraft);
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Read-only; only the SaveInDraftYes and SaveInDraftNo setters write it.
        /// </summary>
        public bool? IsReportEformSaveInDraft
        {
            get { return _isReportEformSaveInDraft; }
        }

        public bool ShowSaveReportEformInDraftOption
        {
            get { return _showSaveReportEformInDraftOption;}
        }
        #endregion

        private bool _isInitialLoad = true;

        public ReportEformWizardStepViewModel(INavigationContext navigationContext, ReportWorkOrderViewModel sharedData, 
            Action raiseCommandChangesAction, bool isEditReportWorkDone)
            : base(navigationContext, "Report E-Form", raiseCommandChangesAction, sharedData, 6)
        {
            _baseEformHtmlUrl = ConfigurationManager.AppSettings["ShipsureReportEFormAPI"];
            _isEditReportWorkDone = isEditReportWorkDone;

            // Gives LoadUrl a browser to use even if the view never binds one.
            _warmupBrowser = new ChromiumWebBrowser("about:blank");
            if (sharedData != null)
            {
                _eformTemplateId = sharedData.LatestReportEFormId;
                _eformHistoryId = sharedData.EfhId;
                // Example: the option shows when PwhId is empty, or when PwhId is set and the
                // status is neither NotCompleted nor NotReceived. With PwhId set and status
                // NotCompleted, it is hidden, and CanGoNext no longer needs a Yes/No choice.
                _showSaveReportEformInDraftOption = string.IsNullOrWhiteSpace(sharedData.PwhId) || 
                    (!string.IsNullOrWhiteSpace(sharedData.PwhId) && sharedData.HistoryStatusId != EnumsHelper.GetKeyValue(JobStatus.NotCompleted) && sharedData.HistoryStatusId != EnumsHelper.GetKeyValue(JobStatus.NotReceived)) ;
                RaisePropertyChanged(() => ShowSaveReportEformInDraftOption);
            }

            AddPropertyValidation(() => IsReportEformSaveInDraft, () =>
            {
                // An empty string means valid; the message is returned while no choice is made.
                if (!IsReportEformSaveInDraft.HasValue)
                    return "Select Yes/No to save Report Eform in Draft.";

                return string.Empty;
            });
            // The task is started but not awaited, so _user is filled in later; until then
            // EncryptIdentifiers leaves the user id unset.
            var getUser = GetLoggedInUser();
        }

        /// <summary>
        /// Design-time constructor with no shared data and no command callback.
        /// </summary>
        public ReportEformWizardStepViewModel()
            : base(NavigationContext.DesignContext(), "E-Form", null, null, 6)
        {
        }

        protected override void OnSelected()
        {

            bool loadUrl = false;
            // In edit mode the page reloads on every selection except a return after GoBack.
            if (_isEditReportWorkDone)// edit the done report
            {
                // In this case we want to load the Url if 
                // => first time user selects this step
                // => user is not selecting the back step from the review step 
                //    if he selects back from the review step
                //    we just need to select this step and data will already be in the DB
                // => hence we don't load url
                loadUrl = !_isBackStepSelected;
            }
            else
            {
                // Example, non-edit: with back = true, initial load = false and no history id,
                // this gives !(true && true) || false = false, so no reload. Before any load has
                // finished, or once a history id exists, the page is loaded again.
                loadUrl = !(_isBackStepSelected && !_isInitialLoad) || !string.IsNullOrWhiteSpace(_eformHistoryId);
            }


            if (loadUrl)
            {
                EncryptIdentifiers();
                LoadUrl();
            }

            // Cleared so the next selection is treated as a forward one.
            _isBackStepSelected = false; // reset
        }

        public override bool CanGoNext()
        {
            // Example: the page is loaded, the option is shown and no choice is made, so this
            // returns false.
            return _isReportEformLoaded && (!_showSaveReportEformInDraftOption 
                || (_showSaveReportEformInDraftOption && _isReportEformSaveInDraft.HasValue));
        }

        public override void GoBack()
        {
            // Recorded before leaving; this step's next OnSelected reads the flag and then clears
            // it.
            _isBackStepSelected = true;
            base.GoBack();
        }

        //select logged user
        private async Task GetLoggedInUser()
        {
            _user = await VMService.UserSessionData.GetCurrentUser();
        }

        /// <summary>
        /// Must run before LoadUrl, whose URL uses these encrypted values.
        /// </summary>
        private void EncryptIdentifiers()
        {
            if (_user != null)
            {
                _encryptedUserId = SecurityDecryptor.Encrypt(_user.UserId);
            }
            if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.VesId))
            {
               _encryptedVesselId = SecurityDecryptor.Encrypt(SharedData.VesId);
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
                // Falls back to the browser created in the constructor.
                WebBrowser = _warmupBrowser;
            }

            WebBrowser.LoadError += WebBrowser_LoadError;
            var token = VMService.SecurityService.GetCurrentJWTToken();
            // Every request from the page gets the current token; with no token, null is passed.
            WebBrowser.ResourceRequestHandlerFactory = new CustomResourceRequestHandlerFactory(token?.Token);
            if (WebBrowser.DownloadHandler == null)
            {
                // A download handler is set only when none exists, so a handler set earlier is
                // kept.
                WebBrowser.DownloadHandler = new EvraTo.Framework.Common.Chromium.DownloadHandler();
            }

            if (WebBrowser != null)
            {
                // Example shape: base?reportId=R&userId=U&vesselId=V, with &EFH_Id=H added when a
                // history id is known.
                EformHtmlUrl = $"{_baseEformHtmlUrl}?reportId={_encryptedReportId}&userId={_encryptedUserId}&vesselId={_encryptedVesselId}";
                if (!string.IsNullOrWhiteSpace(_eformHistoryId))
                {
                    EformHtmlUrl = $"{EformHtmlUrl}&EFH_Id={_encryptedEfhId}";
                }

                // The busy indicator raised here is removed in WebBrowser_FrameLoadEnd.
                AddIsBusy();
                WebBrowser.Load(EformHtmlUrl);
            }
        }

        private void WebBrowser_LoadError(object sender, LoadErrorEventArgs e)
        {
            // Aborted loads, such as one replaced by a new Load, are not logged.
            if (e.ErrorCode != CefErrorCode.Aborted)
            {
                // The inner exception carries both the CEF error code and the error text.
                LoadError(new Exception(e.ErrorText, new Exception("Error Code : " + e.ErrorCode + " , Error Message : " + e.ErrorText)));
            }
        }

        private void LoadError(Exception ex)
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
            // Only the main frame counts; subframe events are ignored. Work is marshalled to the
            // UI dispatcher because the handler can run on another thread.
            if (e.Frame.IsMain)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    _isReportEformLoaded = false;
                    RaiseCommandChanges();
                }));
            }
        }

        private void WebBrowser_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            if (e.Frame.IsMain)
            {
                Application.Current.Dispatcher.InvokeAsync(async () =>
                {
                    // A fixed five-second wait runs before the step counts as loaded and Next can
                    // be enabled.
                    await Task.Delay(5000);//5 seconds delay

                    _isReportEformLoaded = true;
                    // Cleared only after a finished load, which changes the reload rule in
                    // OnSelected.
                    _isInitialLoad = false;
                    RemoveIsBusy();
                    RaiseCommandChanges();
                });
            }
        }

        public async Task SaveReportEformHistory()
        {
            AddIsBusy();
            // A default token, so this call is never cancelled from here.
            CancellationToken cancelToken = default(CancellationToken);

            // The form data is read from the page before the record is built. If script evaluation
            // fails, nothing is saved.
            await GetFormDataToSave();
            // Null means the page data could not be read, so no record is sent.
            if (_formJsonData == null)
            {
                RemoveIsBusy();
                return;
            }
            UpdateResponse<PmsReportEformHistoryDetail> response = null;
            // The status is Draft when Yes was chosen and Done otherwise, including when No is
            // chosen.
            PmsReportEformHistoryDetail eformDetail = new PmsReportEformHistoryDetail()
            {
                EtpId = _eformTemplateId,
                VesId = SharedData.VesId,
                EfhId = SharedData.EfhId,
                FormData = _formJsonData,
                DateCompleted = SharedData.WorkDoneDate,
                MlaIdStatus = SaveInDraftYes ? EnumsHelper.GetKeyValue(ReportEformStatus.Draft) : EnumsHelper.GetKeyValue(ReportEformStatus.Done)
            };

            try
            {
                // Only cancellation is caught here; other exceptions reach the caller after the
                // finally block removes the busy indicator.
                response = await VMService.DataService.EformVesselServiceCoreAPI.SavePmsReportEformHistory(eformDetail, cancelToken);
            }
            catch(OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Success needs a result and at least one affected row. The returned EfhId is kept so
            // later URLs carry EFH_Id and later saves send it.
            if (response != null && response.Result != null && response.RecordsAffected > 0)
            {
                _eformHistoryId = response.Result.EfhId;
                SharedData.EfhId = _eformHistoryId;
                SharedData.ReportEformInDraft = IsReportEformSaveInDraft;
                VMService.DialogService.AlertOnUI(MessageType.Saved, "Report Eform data saved successfully.");
            }
        }

        public async Task GetFormDataToSave()
        {
            JavascriptResponse response =null;
            // Reset first so a failed or empty read leaves null.
            _formJsonData = null;
            AddIsBusy();
            try
            {
                if (_webBrowser != null)
                {
                    // Drafts use SaveDraftFormDataToObject and finished reports use
                    // PMSRPTFormDataToObject, both on the 'profile' element.
                    if (SaveInDraftYes)
                    {
                        response = await _webBrowser.EvaluateScriptAsync("SaveDraftFormDataToObject(document.getElementById('profile'))");
                    }
                    else
                    {
                        response = await _webBrowser.EvaluateScriptAsync("PMSRPTFormDataToObject(document.getElementById('profile'))");
                    }
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Result != null)
            {
                _formJsonData = response.Result.ConvertToJson();
            }
        }

        public async Task<bool> ValidateForm()
        {
            JavascriptResponse response = null;
            // Stays true when No is not selected, when there is no browser, when the script
            // throws, or when it returns no result.
            bool isValidForm = true;
            AddIsBusy();
            try
            {
                if (_webBrowser != null && SaveInDraftNo)
                {
                    response = await _webBrowser.EvaluateScriptAsync("validateRequiredFields()");
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Result != null)
            {
                // The script result is converted to bool.
                isValidForm = Convert.ToBoolean(response.Result);
            }

            return isValidForm;
        }

        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_componentHierarchy != null)
            {
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }
            if (_componentDetail != null)
            {
                _componentDetail.Cleanup();
                _componentDetail = null;
            }
            if (WebBrowser != null)
            {
                // Setting null through the property attaches no handlers, because
                // OnWebBrowserChanging skips null.
                WebBrowser.Dispose();
                WebBrowser = null;
            }

            base.Cleanup();
        }
    }
}
