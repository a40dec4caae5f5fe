/*
 * Shows a report e-form web page inside an embedded Chromium browser, along with vessel, component
 * and work-order header details, and saves what the user enters as report e-form history.
 * RefreshAsync runs a fixed sequence: it reads the navigation parameter, loads the user and header
 * data, encrypts the identifiers, and then builds the page URL and loads it. A shared busy counter
 * is raised around each stage. The page-load stage is released by the main-frame FrameLoadEnd
 * handler after a delay, or by the load-error handler. Saving and completing both read the form's
 * data from the page through JavaScript, post it with a status, broadcast a messenger token and
 * close the view; Cleanup releases the child view models, the browser and the commands.
 */
using CefSharp;
using CefSharp.Wpf;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Eform;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Resx;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportEform
{
    /// <summary>
    /// Navigation view model opened with an EformNavigationParameter; the same screen serves both
    /// viewing and editing, chosen by IsViewMode.
    /// </summary>
    public class ViewReportEformViewModel : BaseNavigationViewModel
    {
        #region Local Variables

        /// <summary>
        /// Read from application settings on every refresh; LoadUrl appends the query string to it,
        /// so an empty setting leaves a URL made of the query string alone.
        /// </summary>
        private string _baseEformHtmlUrl;
        /// <summary>
        /// The template id may arrive empty and is then looked up by GetLatestReportEFormId; the
        /// history id is added to the URL as EFH_Id and sent as EfhId when saving.
        /// </summary>
        private string _eformTemplateId, _eformHistoryId;
        /// <summary>
        /// Copied from the navigation parameter; an empty component or work-order id skips the
        /// matching service call.
        /// </summary>
        private string _vesselId, _parentReportFormEtpId, _componentId, _workOrderId;

        /// <summary>
        /// Filled by EncryptIdentifiers only when the source value is present; a null value
        /// concatenated into the URL yields an empty parameter value such as
        /// "reportId=&amp;userId=...".
        /// </summary>
        private string _encryptedVesselId, _encryptedReportId, _encryptedEfhId, _encryptedUserId;

        /// <summary>
        /// _reportEformName names the printed PDF, _systemAreaId is required for component
        /// navigation and _pwhId is sent with each save.
        /// </summary>
        private User _user;
        private string _reportEformName, _systemAreaId, _pwhId;
        #endregion

        #region Public Properties

        /// <summary>
        /// Created once on the first refresh and refreshed again on later ones; cleaned up and
        /// cleared in Cleanup.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Set to null when the ids are missing or the service returns nothing, so bindings can
        /// hide the hierarchy.
        /// </summary>
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        /// <summary>
        /// Assigned only when the service returns a record, so a value from an earlier refresh is
        /// kept otherwise.
        /// </summary>
        private ComponentSearchResponseViewModel _componentDetails;
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        /// <summary>
        /// Same rule as ComponentDetails: replaced only when data comes back.
        /// </summary>
        private WorkOrderHeaderDetailViewModel _workOrderDetail;
        public WorkOrderHeaderDetailViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set { Set(() => WorkOrderDetail, ref _workOrderDetail, value); }
        }

        /// <summary>
        /// A fresh blank browser is created on every refresh and is used only when the view has not
        /// supplied WebBrowser.
        /// </summary>
        private CefSharp.Wpf.ChromiumWebBrowser _warmupBrowser;

        /// <summary>
        /// Gets the <see cref="Chromium" />.
        /// WebBrowser embedded in control.
        /// </summary>
        private IWpfWebBrowser _webBrowser;
        /// <summary>
        /// Every non-null browser assigned here gets the frame-load handlers attached before it is
        /// stored; those handlers are what clear the busy state after the page loads.
        /// </summary>
        public IWpfWebBrowser WebBrowser
        {
            get { return _webBrowser; }
            set
            {
                // Runs before Set so the handlers are in place before any load started through the
                // new browser.
                OnWebBrowserChanging(ref value);
                Set(() => WebBrowser, ref _webBrowser, value);
            }
        }

        /// <summary>
        /// FormAPI URL
        /// </summary>
        private string _eformHtmlUrl;
        /// <summary>
        /// Holds the full URL built in LoadUrl and loaded into the browser.
        /// </summary>
        public string EformHtmlUrl
        {
            get { return _eformHtmlUrl; }
            set { Set(() => EformHtmlUrl, ref _eformHtmlUrl, value); }
        }

        /// <summary>
        /// Property to enable/disable submit button.
        /// </summary>
        private bool _isViewMode;
        /// <summary>
        /// Taken from the navigation parameter; it selects the "View" or "Edit" title and adds
        /// viewOnly to the page URL.
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        #endregion

        #region Commands

        private RelayCommand _navigateComponentDetailCommand;
        /// <summary>
        /// Commands are created lazily on first access and cleared in Cleanup, so an access after
        /// Cleanup creates a new instance.
        /// </summary>
        public RelayCommand NavigateComponentDetailCommand => _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));

        private RelayCommand _printReportEformCommand;
        /// <summary>
        /// Prints the currently loaded page to a PDF in the user's Downloads folder.
        /// </summary>
        public RelayCommand PrintReportEformCommand => _printReportEformCommand ?? (_printReportEformCommand = new RelayCommand(PrintReportEform));

        private RelayCommand _saveAsDraftCommand;
        /// <summary>
        /// Saves the page data with draft status, without validation.
        /// </summary>
        public RelayCommand SaveAsDraftCommand => _saveAsDraftCommand ?? (_saveAsDraftCommand = new RelayCommand(SaveAsDraft));

        private RelayCommand _completeReportEformCommand;
        /// <summary>
        /// Validates the page, asks for confirmation and then saves with submitted status.
        /// </summary>
        public RelayCommand CompleteReportEformCommand => _completeReportEformCommand ?? (_completeReportEformCommand = new RelayCommand(CompleteReportEform));
        #endregion

        #region Constructor

        /// <summary>
        /// The base title and description are placeholders; ExtractNavigationParameter overwrites
        /// both on each refresh.
        /// </summary>
        public ViewReportEformViewModel(): base("View Report E-form", "View Report E-form", new ResourceIcon("ViewReportEformGeometry"))
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Asynchronous Methods

        /// <summary>
        /// The order matters: encryption needs _eformTemplateId, which may only be known after
        /// GetViewDataAsync, and LoadUrl needs the encrypted values.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            _baseEformHtmlUrl = ConfigurationManager.AppSettings["ShipsureReportEFormAPI"];
            // Created before loading so LoadUrl always has a browser to fall back on.
            _warmupBrowser = new ChromiumWebBrowser("about:blank");

            ExtractNavigationParameter(parameter);
            await GetViewDataAsync();
            EncryptIdentifiers();
            LoadUrl();
        }

        #endregion

        #region Private Methods

        private void ExtractNavigationParameter(object parameter)
        {
            // Any other parameter type leaves the fields and IsViewMode at their previous values,
            // but the title is still set below.
            var navigationModel = parameter as EformNavigationParameter;
            if (navigationModel != null)
            {
                _vesselId = navigationModel.VesselId;
                _parentReportFormEtpId = navigationModel.SelectedReportFormEtpId;
                _eformHistoryId = navigationModel.EfhId;
                _eformTemplateId = navigationModel.EtpId;
                _componentId = navigationModel.ComponentId;
                _workOrderId = navigationModel.WorkOrderId;
                _reportEformName = navigationModel.ReportEformTemplateName;
                _systemAreaId = navigationModel.SystemAreaId;
                _pwhId = navigationModel.PwhId;
                IsViewMode = navigationModel.IsViewMode;
            }

            if (IsViewMode)
            {
                Title = Description = "View Report E-form";
            }
            else
            {
                Title = Description = "Edit Report E-form";
            }
        }

        /// <summary>
        /// this method will fetch data to be displayed on the screen
        /// </summary>
        /// <returns></returns>
        private async Task GetViewDataAsync()
        {
            // The user and vessel header load one after the other before the parallel batch; the
            // user is needed later for the encrypted user id.
            await GetLoggedInUser();
            await GetVesselHeaderDetail();

            AddIsBusy();
            // The parallel loads share a single newly created current token.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // The three loads run concurrently; each one catches OperationCanceledException
                // itself, so cancellation does not make WhenAll throw.
                var tasks = new Task[] { GetComponentHierarchy(cancelToken), GetComponentDetails(cancelToken), GetWorkOrderDetails(cancelToken) };
                await Task.WhenAll(tasks);

                // Runs only after the batch and only when navigation supplied no template id.
                if (string.IsNullOrWhiteSpace(_eformTemplateId))
                {
                    await GetLatestReportEFormId();
                }
            }
            finally
            {
                // The finally block keeps the busy counter balanced even when a load throws.
                RemoveIsBusy();
            }
        }

        private async Task GetLoggedInUser()
        {
            _user = await VMService.UserSessionData.GetCurrentUser();
        }

        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                // The header view model is reused across refreshes; only its vessel id changes
                // before RefreshDetail.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            // The hierarchy is requested by vessel and component, with no system area.
            var request = new GetComponentHierarchyRequest
            {
                VesselId = _vesselId,
                ComponentId = _componentId,
                SystemAreaId = null,
            };

            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                // The service is called only when both ids are present; otherwise the empty list
                // leads to ComponentHierarchy being null.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(
                                        componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext))
                                     );

                // Reverses the order by Index; for example, entries with Index 0, 1 and 2 become
                // 2, 1, 0.
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                ComponentHierarchy = null;
            }
        }

        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
            ComponentSearchResponse componentDetail = null;
            try
            {
                // Without a component id no request is made and ComponentDetails is left
                // unchanged.
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        private async Task GetWorkOrderDetails(CancellationToken cancelToken)
        {
            WorkOrderHeaderDetail data = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    // The work-order header is fetched through the unplanned-work header call,
                    // using the work-order id.
                    data = await VMService.DataService.VesselPMSService.GetUnplannedWorkHeaderDetail(_workOrderId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (data != null)
            {
                WorkOrderDetail = new WorkOrderHeaderDetailViewModel(data, NavigationContext, _vesselId);
            }
        }

        private async Task GetLatestReportEFormId()
        {
            AddIsBusy();
            // A default CancellationToken can never be cancelled, so this lookup is not tied to
            // the batch token.
            var cancelToken = new CancellationToken();
            try
            {
                if (!string.IsNullOrEmpty(_parentReportFormEtpId))
                {
                    // The result replaces _eformTemplateId; if it comes back empty,
                    // _encryptedReportId stays unset and reportId is empty in the URL.
                    _eformTemplateId = await VMService.DataService.EformVesselServiceCoreAPI.GetLatestReportEFormId(_parentReportFormEtpId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// This method will be use to encrypt identifiers.
        /// </summary>
        private void EncryptIdentifiers()
        {
            // Each id is encrypted only when present, so a value from an earlier refresh stays
            // when the new source is empty.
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

        /// <summary>
        /// Method use to load form URL in web browser control
        /// </summary>
        private void LoadUrl()
        {
            //load webbrowser
            // check if warm-up BrowserUserControl is missing, then load chromium browser directly
            if (WebBrowser is null)
            {
                // Assigned through the property rather than the field so the frame-load handlers
                // get attached to the warm-up browser too.
                WebBrowser = _warmupBrowser;
            }

            // subscribe to load error event
            WebBrowser.LoadError += WebBrowser_LoadError;

            // When there is no current token, the null-conditional passes null to the handler
            // factory.
            var accessToken = this.VMService.SecurityService.GetCurrentJWTToken();
            // Installs a request handler factory built from the current JWT string on the browser
            // before loading.
            WebBrowser.ResourceRequestHandlerFactory = new CustomResourceRequestHandlerFactory(accessToken?.Token);

            // An existing download handler is kept; one is created only when the browser has none.
            if (WebBrowser.DownloadHandler is null)
            {
                WebBrowser.DownloadHandler = new Framework.Common.Chromium.DownloadHandler();
            }

            if (WebBrowser != null)
            {
                //set your url
                EformHtmlUrl = _baseEformHtmlUrl
                                    + "?reportId=" + _encryptedReportId
                                    + "&userId=" + _encryptedUserId
                                    + "&vesselId=" + _encryptedVesselId;

                // Example: with a history id and view mode the URL becomes
                // base?reportId=R&userId=U&vesselId=V&EFH_Id=H&viewOnly=True, because bool
                // concatenates as "True".
                if (!string.IsNullOrWhiteSpace(_eformHistoryId))
                {
                    EformHtmlUrl = EformHtmlUrl + "&EFH_Id=" + _encryptedEfhId;
                }

                // The viewOnly parameter is added only when true, never as viewOnly=False.
                if (_isViewMode)
                {
                    EformHtmlUrl = EformHtmlUrl + "&viewOnly=" + _isViewMode;
                }

                //loading  web url
                AddIsBusy();
                // This busy entry is released by the main-frame FrameLoadEnd handler or by
                // WebBrowser_LoadError.
                WebBrowser.Load(EformHtmlUrl);
            }
        }

        private void WebBrowser_LoadError(object sender, LoadErrorEventArgs e)
        {
            // Aborted loads are ignored here, so this handler neither releases busy nor logs them.
            if (e.ErrorCode != CefErrorCode.Aborted)
            {
                // Marshalled to the WPF dispatcher because the browser event may arrive on another
                // thread.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    RemoveIsBusy();
                }));

                // The inner exception carries the CEF error code and text for the log.
                LoadError(new Exception(e.ErrorText, new Exception("Error Code : " + e.ErrorCode + " , Error Message : " + e.ErrorText)));
            }
        }

        private void LoadError(Exception ex)
        {
            VMService.LoggerService.Error("Error occurred. Could not load URL", ex.Message, ex);
        }

        private void OnWebBrowserChanging(ref IWpfWebBrowser value)
        {
            if (value is not null)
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
            // Only the main frame counts; sub-frame loads are ignored so the single busy entry
            // from LoadUrl is released once per page.
            if (e.Frame.IsMain)
            {
                // Chromium reports load end before the form script finishes, so busy is cleared
                // 2000 ms later on the dispatcher.
                Application.Current.Dispatcher.InvokeAsync(async () =>
                {
                    //Using waiting time since in chromium, the LoadEnd control does not wait for the form to have been fully loaded.
                    //Refer to Chromium documentation for more details.
                    await Task.Delay(2000);

                    RemoveIsBusy();
                });
            }
        }

        private void NavigateComponentDetail()
        {
            var userMenu = new UserMenuItem
            {
                Identifier = _vesselId
            };

            // Navigation needs both a system area and a component id; otherwise the command does
            // nothing.
            if (!string.IsNullOrWhiteSpace(_systemAreaId) && !string.IsNullOrWhiteSpace(_componentId) && userMenu != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, _systemAreaId, _componentId, ID, userMenu);
            }
        }

        private void PrintReportEform()
        {
            // The task is discarded so the command can stay synchronous.
            _ = PrintReportEformAsync();
        }

        private async Task PrintReportEformAsync()
        {
            if (_webBrowser != null)
            {
                string savefilePath = " ";
                // Builds a path in the Windows Downloads folder from the template name plus ".pdf"
                // and passes it through SharedFunctions.GetNextFileName before printing.
                savefilePath = SharedFunctions.GetNextFileName(System.IO.Path.Combine(Directories.GetWindowsDefaultDownloadsDirectory(), _reportEformName + ".pdf"));

                bool result = await _webBrowser.PrintToPdfAsync(savefilePath);
                // A message is shown only when PrintToPdfAsync reports success; a false result
                // shows nothing.
                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Permit downloaded successfully. Kindly check download folder for the PDF.");
                }
            }
        }

        private void SaveAsDraft()
        {
            // The draft status key also makes GetFormDataToSave call the draft script.
            _ = SaveReportEformHistory(EnumsHelper.GetKeyValue(ReportEformStatus.Draft));
        }

        private void CompleteReportEform()
        {
            _ = CompleteReportEformAsync();
        }

        private async Task CompleteReportEformAsync()
        {
            // An unavailable browser, a script error or an empty result all count as valid, so the
            // confirmation still appears.
            bool isFormValid = await ValidateForm();

            if (isFormValid)
            {
                DialogParameters dialogParameters = new DialogParameters
                {
                    Content = "Are you sure you want to complete the Report E form? Upon completion, the WO will proceed to the next stage and no further changes will be allowed.",
                    CancelButtonContent = "Cancel",
                    OkButtonContent = "Submit",
                    Closed = (response) =>
                    {
                        // Only an explicit OK (true) saves; Cancel or a null response does
                        // nothing.
                        if (response is true)
                        {
                            _ = SaveReportEformHistory(EnumsHelper.GetKeyValue(ReportEformStatus.Submitted));
                        }
                    }
                };
                VMService.DialogService.Confirm(dialogParameters);
            }
        }

        /// <summary>
        /// Public so other code can save with any status key; the draft key selects the draft
        /// extraction script and any other key selects the complete one.
        /// </summary>
        public async Task SaveReportEformHistory(string statusId)
        {
            AddIsBusy();
            // The default token is never cancelled, so the save runs to completion or fails.
            var cancelToken = new CancellationToken();

            // May be null when the browser is missing or the script fails; the record is still
            // sent with that FormData.
            string formJsonData = await GetFormDataToSave(statusId == EnumsHelper.GetKeyValue(ReportEformStatus.Draft));
            UpdateResponse<PmsReportEformHistoryDetail> response = null;

            var eformDetail = new PmsReportEformHistoryDetail
            {
                VesId = _vesselId,
                EfhId = _eformHistoryId,
                FormData = formJsonData,
                MlaIdStatus = statusId,
                PwhId = _pwhId,
                WorkOrderId = _workOrderId,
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
                RemoveIsBusy();
            }

            // Success requires a result and at least one affected record; otherwise nothing is
            // shown and the view stays open.
            if (response != null && response.Result != null && response.RecordsAffected > 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Report Eform data saved successfully.");
                // Broadcasts true on "ReportEformSaveToken" so registered listeners can react to
                // the save before this view closes.
                Messenger.Default.Send(true, "ReportEformSaveToken");
                CloseAfterSave();
            }
        }

        public async Task<string> GetFormDataToSave(bool saveInDraft)
        {
            JavascriptResponse jsResponse = null;
            string jsonData = null;
            AddIsBusy();
            try
            {
                if (_webBrowser != null)
                {
                    if (saveInDraft)
                    {
                        // The draft and submit paths call different page functions, each given the
                        // element with id "profile".
                        jsResponse = await _webBrowser.EvaluateScriptAsync("SaveDraftFormDataToObject(document.getElementById('profile'))");
                    }
                    else
                    {
                        jsResponse = await _webBrowser.EvaluateScriptAsync("PMSRPTFormDataToObject(document.getElementById('profile'))");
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
            if (jsResponse != null && jsResponse.Result != null)
            {
                // The script result object is converted to a JSON string for FormData.
                jsonData = SharedFunctions.ConvertToJson(jsResponse.Result);
            }
            return jsonData;
        }

        private async Task<bool> ValidateForm()
        {
            JavascriptResponse jsResponse = null;
            bool isValidForm = true;

            AddIsBusy();
            try
            {
                if (_webBrowser != null)
                {
                    // Calls the page's validateRequiredFields function and uses its return value.
                    jsResponse = await _webBrowser.EvaluateScriptAsync("validateRequiredFields()");
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (jsResponse != null && jsResponse.Result != null)
            {
                // The script result is converted to bool; for example, a false return blocks the
                // confirmation dialog.
                isValidForm = Convert.ToBoolean(jsResponse.Result);
            }

            return isValidForm;
        }

        #endregion

        #region Overriden Methods
        /// <summary>
        /// Child view models are cleaned up and the browser is disposed before the base cleanup.
        /// </summary>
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

            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }

            if (_workOrderDetail != null)
            {
                _workOrderDetail.Cleanup();
                _workOrderDetail = null;
            }

            if (WebBrowser != null)
            {
                WebBrowser.Dispose();
                // Setting null through the property skips handler attachment, because
                // OnWebBrowserChanging acts only on non-null values.
                WebBrowser = null;
            }

            if (_warmupBrowser != null) 
            { 
                _warmupBrowser = null;
            }

            // Clearing the command fields means any later access creates fresh commands.
            _navigateComponentDetailCommand = null;
            _printReportEformCommand = null;
            _saveAsDraftCommand = null;
            _completeReportEformCommand = null;

            // Base cleanup runs last, after this view model's own resources are released.
            base.Cleanup();
        }
        #endregion
    }
}
