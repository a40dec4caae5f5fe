/*
 * Lists a client's allotment bank-file rows filtered by one fund request status (pending, failed
 * or done), and lets the user generate, preview or download bank files for the selected rows.
 * Refresh reads a navigation dictionary, stores the header, request and vessel id, and then sets
 * one of three status flags; each flag's setter clears the other two and reloads BankFileDetails
 * for its status. Generate and preview send batch requests and store the returned ids in _response
 * and _responseList. When the notification service later reports a queued response with a matching
 * id, the handler reloads the list or opens the produced file. Download searches cloud documents
 * by the selected rows' PbfId and opens each downloaded file.
 */
#region Using Namespaces

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
#endregion

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class GenerateBankFileSubTabViewModel : EvraTo.Framework.Common.Module.Patterns.Tabs.TabItemViewModel
    {
        #region Service Request

        /// <summary>
        /// Crew detail from the navigation parameter: ClientCurr becomes HeaderCurrency, PayId is
        /// sent after a finished generation, and AccountingCompanyId fills CoyId on each request.
        /// </summary>
        private CrewAllotmentDetailsResponse _header;
        /// <summary>
        /// Supplies the ClientId used for every list load, so Refresh assigns it before anything
        /// can trigger a load.
        /// </summary>
        private AllotmentSummaryRequest _fetchHeaderRequest;

        /// <summary>
        /// Vessel id copied into every generate or preview request.
        /// </summary>
        private string _vesselId;

        #endregion

        #region Menu

        private List<MenuItem> _contextMenuActions;
        /// <summary>
        /// The getter builds a new menu list on each read, and its items reuse the command
        /// properties, so menu enabled state follows the CanExecute checks.
        /// </summary>
        public List<MenuItem> ContextMenuActions { get { return _contextMenuActions = GetContextMenuActions(); } }

        #endregion

        #region Tabs

        private bool _isGenerationFailed;
        /// <summary>
        /// One of three radio-style status filters; true clears the other two and reloads FAIL
        /// rows, false only stores the value. Set returns false for an unchanged value, so setting
        /// an already-true flag again does not reload.
        /// </summary>
        public bool IsGenerationFailed
        {
            get { return _isGenerationFailed; }
            set
            {
                if (Set(() => IsGenerationFailed, ref _isGenerationFailed, value))
                {
                    if (value)
                    {
                        // The cleared flags run their setters with false, which never reload, so
                        // switching status causes exactly one load.
                        IsPendingSelected = IsGenerated = false;
                        GetBankFileDetailsByClientIdAndStatus(EnumsHelper.GetKeyValue(FundRequestStatuses.FAIL));
                    }
                }
            }
        }

        private bool _isPendingSelected;
        /// <summary>
        /// Same pattern as IsGenerationFailed, loading PENDING rows.
        /// </summary>
        public bool IsPendingSelected
        {
            get { return _isPendingSelected; }
            set
            {
                if (Set(() => IsPendingSelected, ref _isPendingSelected, value))
                {
                    if (value)
                    {
                        IsGenerated = IsGenerationFailed = false;
                        GetBankFileDetailsByClientIdAndStatus(EnumsHelper.GetKeyValue(FundRequestStatuses.PENDING));
                    }
                }
            }
        }

        private bool _isGenerated;
        /// <summary>
        /// Same pattern, loading DONE rows; only in this state can the download command run.
        /// </summary>
        public bool IsGenerated
        {
            get { return _isGenerated; }
            set
            {
                if (Set(() => IsGenerated, ref _isGenerated, value))
                {
                    if (value)
                    {
                        IsPendingSelected = IsGenerationFailed = false;
                        GetBankFileDetailsByClientIdAndStatus(EnumsHelper.GetKeyValue(FundRequestStatuses.DONE));
                    }
                }
            }
        }

        #endregion

        #region Properties

        private string _headerCurrency;
        /// <summary>
        /// Client currency taken from the header, copied into each request's ClientCurrency.
        /// </summary>
        public string HeaderCurrency
        {
            get { return _headerCurrency; }
            set { Set(() => HeaderCurrency, ref _headerCurrency, value); }
        }

        /// <summary>
        /// Created in Initialise; its SelectedItems drive all command checks and request building.
        /// </summary>
        private AllotmentDetailsForBankFileCollection _bankFileDetails;
        public AllotmentDetailsForBankFileCollection BankFileDetails
        {
            get { return _bankFileDetails; }
            set
            {
                Set(() => BankFileDetails, ref _bankFileDetails, value);
            }
        }

        #endregion Properties

        #region Commands

        private RelayCommand _generateBankFileCommand;
        /// <summary>
        /// Created lazily on first read, which is why RaiseCommandChanges null-checks the backing
        /// fields.
        /// </summary>
        public RelayCommand GenerateBankFileCommand
        {
            get { return _generateBankFileCommand ?? (_generateBankFileCommand = new RelayCommand(() => GenerateBankFile(), () => CanGenerateBankFile())); }
        }

        private RelayCommand _previewBankFileCommand;
        public RelayCommand PreviewBankFileCommand
        {
            get { return _previewBankFileCommand ?? (_previewBankFileCommand = new RelayCommand(() => PreviewBankFile(), () => CanPreviewBankFile())); }
        }

        private RelayCommand _viewBankFileCommand;
        public RelayCommand ViewBankFileCommand
        {
            get { return _viewBankFileCommand ?? (_viewBankFileCommand = new RelayCommand(() => ViewBankFile(), () => CanViewBankFile())); }
        }

        private RelayCommand _refreshBankFileCommand;
        /// <summary>
        /// No CanExecute, so refresh is always enabled; it reloads with whatever status was last
        /// chosen.
        /// </summary>
        public RelayCommand RefreshBankFileCommand
        {
            get { return _refreshBankFileCommand ?? (_refreshBankFileCommand = new RelayCommand(() => RefreshBankFile())); }
        }

        #endregion Commands

        #region Class Members

        /// <summary>
        /// Id returned by the last generation batch; the notification handler compares incoming
        /// ResponseIds with it to know when to reload.
        /// </summary>
        private string _response = null;
        /// <summary>
        /// Status key handed to the list on each reload, set only through
        /// GetBankFileDetailsByClientIdAndStatus.
        /// </summary>
        private string _bankFileStatus = null;
        /// <summary>
        /// Ids returned by the last preview batch; a successful notification whose id is in this
        /// list and carries a FilePath gets opened.
        /// </summary>
        private List<string> _responseList = null;
        #endregion

        #region Constructors

        /// <summary>
        /// Subscribes to queue responses for the lifetime of the view model; Cleanup removes the
        /// same handler so this instance stops reacting and is no longer referenced by the service.
        /// </summary>
        public GenerateBankFileSubTabViewModel(INavigationContext navigationContext) : base(navigationContext, "BANK TEMPLATE", true, false)
        {
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += RefreshAfterQueuingProcessCompleted;
        }

        /// <summary>
        /// Design-time constructor with a design navigation context; it does not subscribe to
        /// notifications.
        /// </summary>
        public GenerateBankFileSubTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "", false)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Protected Methods

        //Instantiates Objects
        public override void Initialise()
        {
            // Without this, BankFileDetails stays null and every reload and command check does
            // nothing.
            BankFileDetails = new AllotmentDetailsForBankFileCollection(NavigationContext);

            // Selection changes re-evaluate the CanExecute state of generate, download and
            // preview.
            BankFileDetails.OnSelectedItemsChanged += RaiseCommandChanges;

            base.Initialise();
        }
        #endregion Protected Methods

        #region Public Methods

        /// <summary>
        /// Reload data
        /// </summary>
        /// <param name="parameter">dictionary holding the crew detail, allotment header, vessel id and optional dashboard status</param>
        public override void Refresh(object parameter)
        {
            // Null or non-dictionary parameters are ignored. CrewDetail, AllotmentHeader and
            // VesselId are read with the indexer, so a missing key throws KeyNotFoundException,
            // while DashboardAllotmentStatus is optional.
            if (parameter != null)
            {
                if (parameter is Dictionary<string, object>)
                {
                    var param = parameter as Dictionary<string, object>;

                    // These fields are assigned before SetAllotmentFilter because a flag setter
                    // immediately loads the list using _fetchHeaderRequest.ClientId.
                    _header = param["CrewDetail"] as CrewAllotmentDetailsResponse;
                    _fetchHeaderRequest = param["AllotmentHeader"] as AllotmentSummaryRequest;
                    _vesselId = param["VesselId"] as string;

                    // A missing key gives null, which SetAllotmentFilter treats as pending.
                    DashboardAllotmentStatusTracker? allotmentStatusTracker = !param.ContainsKey("DashboardAllotmentStatus") ? null :
                        (DashboardAllotmentStatusTracker?)param["DashboardAllotmentStatus"];

                    // For example, arriving with FAILED sets IsGenerationFailed, whose setter
                    // loads FAIL rows for the new client.
                    SetAllotmentFilter(allotmentStatusTracker);

                    HeaderCurrency = _header?.ClientCurr;

                    RaiseCommandChanges();

                    // Reloads unconditionally, because when the chosen flag was already true from
                    // an earlier Refresh, Set returns false and no setter load happens for the new
                    // client.
                    RefreshBankFile();
                }
            }
        }

        private void RefreshBankFile()
        {
            // Empties the current rows, then passes client id and status to the collection and
            // asks it to reload.
            ClearBankDetailsList();

            if (BankFileDetails != null)
            {
                BankFileDetails.SetClientAndBankFileStatus(_fetchHeaderRequest.ClientId, _bankFileStatus);
                BankFileDetails.Refresh();
            }
        }

        private void SetAllotmentFilter(DashboardAllotmentStatusTracker? allotmentStatusTracker)
        {
            if (allotmentStatusTracker != null)
            {
                // Values other than these three leave all flags as they were.
                switch (allotmentStatusTracker)
                {
                    case DashboardAllotmentStatusTracker.FAILED:
                        IsGenerationFailed = true;
                        break;
                    case DashboardAllotmentStatusTracker.PENDING:
                        IsPendingSelected = true;
                        break;
                    case DashboardAllotmentStatusTracker.READYTOSEND:
                        IsGenerated = true;
                        break;
                }
            }
            else
                IsPendingSelected = true;
        }

        private List<MenuItem> GetContextMenuActions()
        {
            // Menu order is Generate, Download, Preview.
            _contextMenuActions = new List<MenuItem>()
            {
                new MenuItem(){Command = GenerateBankFileCommand, Label = "Generate", Icon="IssueInvoiceGeometry" },
                new MenuItem(){Command = ViewBankFileCommand, Label = "Download", Icon="DownloadGeometry" },
                new MenuItem(){Command = PreviewBankFileCommand, Label = "Preview", Icon="ViewGeometry" },
            };

            return _contextMenuActions;
        }

        private void RefreshAfterQueuingProcessCompleted(object sender, CustomQueueResponse response)
        {
            // A successful response whose ResponseId equals the last generation id sends the
            // header's PayId through Messenger, with the navigation context ID as token, and
            // reloads the list; nothing happens if the header is null or PayId is blank.
            if (response != null && response.IsSuccess && string.Equals(response.ResponseId, _response))
            {
                if (_header != null)
                {
                    if (!string.IsNullOrWhiteSpace(_header.PayId))
                    {
                        Messenger.Default.Send(_header.PayId, NavigationContext.ID);
                        RefreshBankFile();
                    }
                }
            }

            // Checked separately from the generation case, so one response could trigger both a
            // reload and opening a file; the file opens with the shell's default handler.
            if (response != null && !string.IsNullOrWhiteSpace(response.FilePath) && response.IsSuccess
                   && _responseList != null && _responseList.Any(x => string.Equals(x, response.ResponseId)))
            {
                Process.Start(response.FilePath);
            }
        }

        #region Command Condition & Execution

        private bool CanViewBankFile()
        {
            // Needs the generated state and at least one selected row with a non-blank PbfId.
            return IsGenerated && BankFileDetails != null && BankFileDetails.SelectedItems != null
                            && BankFileDetails.SelectedItems.Any(x => !string.IsNullOrWhiteSpace(x.PbfId));
        }

        private void ViewBankFile()
        {
            // The task is started and not awaited; errors and alerts are handled inside the async
            // method.
            var t = ViewBankFileAsync();
        }

        private async Task ViewBankFileAsync()
        {
            // Looks only for finished uploads in the bank-file category whose identifiers match
            // the selected rows' PbfIds.
            var cloudRequest = new CloudDocumentSearchRequest()
            {
                DocumentCategories = new List<DocumentCategory>() { DocumentCategory.GP_BANK_FILE },
                MatchedIdentifiers = BankFileDetails.SelectedItems.Select(x => x.PbfId).ToList(),
                Status = CloudUploadStatus.UPLOAD_FINISHED
            };

            // Every async method here swaps in a fresh token before its call, so each new
            // operation takes over the current token.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            List<CloudDocumentSearchResponse> cloudResult = null;
            // RemoveIsBusy sits in finally so the busy indicator drops even when the call throws.
            AddIsBusy();
            try
            {
                cloudResult = await VMService.DataService.SolmeLixDocumentServiceAPI
                               .CloudDocumentSearch(cloudRequest, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled search leaves cloudResult null and reports "File not found."; each found
            // document is downloaded separately and not awaited, so three results start three
            // downloads.
            if (cloudResult != null && cloudResult.Any())
            {
                foreach (var entity in cloudResult)
                {
                    var t = DownloadDocument(entity.CloudDocumentIdentifier);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "File not found.");
            }
        }

        /// <summary>
        /// Downloads one cloud document by its identifier and opens it. The loop in
        /// ViewBankFileAsync can run several of these at once, each replacing the current token.
        /// </summary>
        private async Task DownloadDocument(string eTTId)
        {
            string path = null;
            var request = new DownloadDocumentRequest
            {
                EtxId = "GLAS00000130",
                EttId = eTTId,
            };

            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            var progress = new ProgressIndicator();
            AddIsBusy();
            try
            {
                path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(request, null, cancelToken);
            }
            catch (Exception ex)
            {
                // Any exception, cancellation included, shows an alert and leaves path null, so
                // nothing opens.
                VMService.DialogService.Alert(string.Format("An error occurred opening the file", ex.Message));
            }
            finally
            {
                RemoveIsBusy();
            }

            // A blank path does nothing; a non-blank path opens only if the file exists locally,
            // otherwise an error is shown.
            if (!string.IsNullOrWhiteSpace(path))
            {
                if (System.IO.File.Exists(path))
                {
                    System.Diagnostics.Process.Start(path);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot View Document - File Does Not Exist");
                }
            }
        }

        private void GenerateBankFile()
        {
            // Warns first about selected rows lacking a template, then builds requests from the
            // remaining rows; if none remain, no call is made.
            if (BankFileDetails != null && BankFileDetails.SelectedItems != null)
            {
                AlertOnFailedGenerationOrPreview("generation");

                var request = GetRequestsForGenerationOrPreview();
                if (request.Any())
                {
                    var t = GenerateBankFileAsync(request);
                }
            }
        }

        private void PreviewBankFile()
        {
            // Same flow as GenerateBankFile, but the alert wording says preview.
            if (BankFileDetails != null && BankFileDetails.SelectedItems != null)
            {
                AlertOnFailedGenerationOrPreview("preview");

                var request = GetRequestsForGenerationOrPreview();
                if (request.Any())
                {
                    var t = PreviewBankFileAsync(request);
                }
            }
        }

        /// <summary>
        /// A returned id list means the preview was queued; the file itself opens later through
        /// RefreshAfterQueuingProcessCompleted. Cancellation or an empty list reports failure.
        /// </summary>
        private async Task PreviewBankFileAsync(List<GenerateBankFileRequest> request)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                _responseList = await VMService.DataService.GrossPayrollServiceCoreAPI.PreviewBankFileBatch(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_responseList != null && _responseList.Any())
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Bank file preview request initialized successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Bank file preview request initialization failed.");
            }
        }

        /// <summary>
        /// The returned id is kept so the later queue notification with the same id can trigger the
        /// reload; cancellation or a null or empty id reports failure.
        /// </summary>
        private async Task GenerateBankFileAsync(List<GenerateBankFileRequest> request)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                _response = await VMService.DataService.GrossPayrollServiceCoreAPI.GenerateBankFileBatch(request, token);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (string.IsNullOrEmpty(_response))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Bank file generation request initialization failed.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, $"Bank file generation request initialized successfully.");
            }
        }

        private bool CanGenerateBankFile()
        {
            // Generation is allowed only from the pending or failed status and needs a selection.
            return (IsPendingSelected || IsGenerationFailed) && BankFileDetails != null && BankFileDetails.SelectedItems != null
                                                             && BankFileDetails.SelectedItems.Any();
        }

        private bool CanPreviewBankFile()
        {
            // Preview ignores the status filter and only needs a selection.
            return BankFileDetails != null && BankFileDetails.SelectedItems != null && BankFileDetails.SelectedItems.Any();
        }

        private void RaiseCommandChanges()
        {
            // Commands not yet read have no subscribers to notify, so only created ones are
            // raised.
            if (_generateBankFileCommand != null)
            {
                _generateBankFileCommand.RaiseCanExecuteChanged();
            }

            if (_viewBankFileCommand != null)
            {
                _viewBankFileCommand.RaiseCanExecuteChanged();
            }

            if (_previewBankFileCommand != null)
            {
                _previewBankFileCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion Command

        private void ClearBankDetailsList()
        {
            if (BankFileDetails != null)
            {
                // Clears only when the list has rows.
                if (BankFileDetails.Any())
                {
                    BankFileDetails.Clear();
                }
            }
        }

        public void GetBankFileDetailsByClientIdAndStatus(string bankFileStatus)
        {
            // The stored status is reused by later reloads, including the refresh command and the
            // post-generation reload.
            _bankFileStatus = bankFileStatus;

            RefreshBankFile();
        }

        /// <summary>
        /// Builds one request per selected row that has a BankFileName. For example, with three
        /// selected rows and one lacking a name, two requests are built, each carrying the vessel
        /// id, currency and header company id.
        /// </summary>
        private List<GenerateBankFileRequest> GetRequestsForGenerationOrPreview()
        {
            var request = new List<GenerateBankFileRequest>();

            foreach (var bankFile in BankFileDetails.SelectedItems)
            {
                if (bankFile != null && bankFile.BankFileName != null)
                {
                    request.Add(new GenerateBankFileRequest
                    {
                        AbtId = bankFile.AbtId,
                        CenterId = bankFile.CenterId,
                        Amount = bankFile.Amount,
                        CenterName = bankFile.CenterName,
                        PlpIds = bankFile.PlpIds,
                        VesselId = _vesselId,
                        ClientCurrency = HeaderCurrency,
                        CoyId = _header?.AccountingCompanyId
                    });
                }
            }

            return request;
        }

        private void AlertOnFailedGenerationOrPreview(string alertFromGenerateOrPreview)
        {
            // Joins the CenterName of selected rows with a blank BankFileName, e.g. "North,
            // South", so the user sees which pay centres have no template; nothing is shown when
            // every row has one.
            string IdsWithFailedTemplateMapping = string.Join(", ", BankFileDetails.SelectedItems
                .Where(bankFile => bankFile != null && string.IsNullOrWhiteSpace(bankFile.BankFileName))
                .Select(bankFile => bankFile.CenterName));

            if (!string.IsNullOrWhiteSpace(IdsWithFailedTemplateMapping))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, $"Bank template {alertFromGenerateOrPreview} failed, as template is missing for the below pay centre(s) - {IdsWithFailedTemplateMapping}.");
            }
        }

        #endregion Public Methods

        #region IDispose

        public override void Cleanup()
        {
            // Removes the same handler added in the constructor, so later queue responses no
            // longer reach this instance.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= RefreshAfterQueuingProcessCompleted;

            // Dropping the commands means a later read of a command property would create a new
            // instance.
            _generateBankFileCommand = null;
            _previewBankFileCommand = null;
            _viewBankFileCommand = null;
            _refreshBankFileCommand = null;

            if (_responseList != null)
            {
                _responseList.Clear();
                _responseList = null;
            }

            if (_contextMenuActions != null)
            {
                _contextMenuActions.Clear();
            }

            if (_header != null)
            {
                _header = null;
            }

            if (_fetchHeaderRequest != null)
            {
                _fetchHeaderRequest = null;
            }

            if (BankFileDetails != null)
            {
                // The selection handler is detached before the collection is cleaned up so it
                // cannot call back into this view model.
                BankFileDetails.OnSelectedItemsChanged -= RaiseCommandChanges;
                BankFileDetails.Cleanup();
                BankFileDetails = null;
            }

            // The base cleanup runs last, after this class has released its own subscriptions and
            // references.
            base.Cleanup();
        }

        #endregion IDispose
    }
}
