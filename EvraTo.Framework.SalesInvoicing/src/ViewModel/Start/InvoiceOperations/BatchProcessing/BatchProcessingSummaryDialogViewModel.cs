using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.BatchProcessing
{
    /// <summary>
    /// Dialog view model for one batch of issued sales invoices. Invoices are split into a failed
    /// tab and a successful tab. Which tab is active (IsSuccessful) decides which commands can run
    /// and which buttons show.
    /// </summary>
    public class BatchProcessingSummaryDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// The batch 
        /// </summary>
        private InvoiceTaskBatchResponseViewModel _batchDetail;
        /// <summary>
        /// The total request
        /// </summary>
        private int _totalRequest;
        /// <summary>
        /// The is edit visible
        /// </summary>
        private bool _isEditDateVisible;
        /// <summary>
        /// The is re issue visible
        /// </summary>
        private bool _isReIssueVisible;

        /// <summary>
        /// The failed tab object 
        /// </summary>
        private SpecialisedObservableCollection<IssueInvoiceFailedDataViewModel> _failedList;
        /// <summary>
        /// The successful tab object 
        /// </summary>
        private SpecialisedObservableCollection<IssueInvoiceSuccessfullDataViewModel> _successfulList;


        /// <summary>
        /// The re issue command
        /// </summary>
        private RelayCommand _reIssueCommand;

        /// <summary>
        /// The _refresh Command
        /// </summary>
        private RelayCommand _refreshCommand;

        /// <summary>
        /// The _dowload Command for Dowloaad Pdf 
        /// </summary>
        private RelayCommand<object> _dowloadInvoiceDocument;

        /// <summary>
        /// The _attached To Email Command
        /// </summary>
        private RelayCommand _attachedToEmailCommand;

        /// <summary>
        /// The failed tab command
        /// </summary>
        private RelayCommand _failedTabCommand;

        /// <summary>
        /// The successful tab command
        /// </summary>
        private RelayCommand _successfulTabCommand;
        /// <summary>
        /// Gets the batch detail.
        /// </summary>
        /// <value>
        /// The batch detail.
        /// </value>
        public InvoiceTaskBatchResponseViewModel BatchDetail
        {
            get { return _batchDetail; }
        set { Set(() => this.BatchDetail, ref _batchDetail, value); }
        }

        /// <summary>
        /// Gets the total request.
        /// </summary>
        /// <value>
        /// The total request.
        /// </value>
        public int TotalRequest
        {
            get { return _totalRequest; }
            set { Set(() => this.TotalRequest, ref _totalRequest, value); }
        }

        /// <summary>
        /// The is successful
        /// </summary>
        private bool _isSuccessful = true;

        /// <summary>
        /// Gets a value indicating whether this instance is successful.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is successful; otherwise, <c>false</c>.
        /// </value>
        public bool IsSuccessful
        {
            get { return _isSuccessful; }
            set
            {
                Set(() => this.IsSuccessful, ref _isSuccessful, value);
                // Visibility is recomputed on every set, so it always follows the active tab. Edit
                // date shows only on the failed tab, and only when the user holds at least one of
                // these two security keys.
                this.IsEditDateVisible = !this.IsSuccessful &&
                (this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "06FE775D-942A-4EED-8A21-95872F88E9F6").Permission
                || this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "5F7F9B14-0372-4B18-9750-4710D0C93FBA").Permission);
                // Re-issue follows the same rule with a different pair of keys.
                // CanReIssueSelectedInvoices also checks the tab, so a hidden button cannot be
                // triggered while the successful tab is active.
                this.IsReIssueVisible = !this.IsSuccessful &&
                (this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "00AA152F-44C8-4661-BC1D-636AF9822122").Permission
                || this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "63ABF7BD-20F4-4187-A317-0A27DAA064B2").Permission);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is edit date visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is edit date visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsEditDateVisible
        {
            get { return _isEditDateVisible; }
            set { Set(() => this.IsEditDateVisible, ref _isEditDateVisible, value); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is re issue visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is re issue visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsReIssueVisible
        {
            get { return _isReIssueVisible; }
            set { Set(() => this.IsReIssueVisible, ref _isReIssueVisible, value); }
        }

        /// <summary>
        /// Gets the failed tab header.
        /// </summary>
        /// <value>
        /// The failed tab header.
        /// </value>
        private string _failedTabHeader = "Failed";
        /// <summary>
        /// Gets the failed tab header.
        /// </summary>
        /// <value>
        /// The failed tab header.
        /// </value>
        public string FailedTabHeader
        {
            get { return _failedTabHeader; }
            set { Set(() => this.FailedTabHeader, ref _failedTabHeader, value); }
        }

        /// <summary>
        /// Gets the failed list.
        /// </summary>
        /// <value>
        /// The failed list.
        /// </value>
        public SpecialisedObservableCollection<IssueInvoiceFailedDataViewModel> FailedList
        {
            get { return _failedList; }
            set { Set(() => this.FailedList, ref _failedList, value); }
        }

        /// <summary>
        /// Gets the successful tab header.
        /// </summary>
        /// <value>
        /// The successful tab header.
        /// </value>
        private string _successfulTabHeader = "Successful";
        /// <summary>
        /// Gets the successful tab header.
        /// </summary>
        /// <value>
        /// The successful tab header.
        /// </value>
        public string SuccessfulTabHeader
        {
            get { return _successfulTabHeader; }
            set { Set(() => this.SuccessfulTabHeader, ref _successfulTabHeader, value); }
        }

        /// <summary>
        /// Gets the successful list.
        /// </summary>
        /// <value>
        /// The successful list.
        /// </value>
        public SpecialisedObservableCollection<IssueInvoiceSuccessfullDataViewModel> SuccessfulList
        {
            get { return _successfulList; }
            set { Set(() => this.SuccessfulList, ref _successfulList, value); }
        }

        /// <summary>
        /// Gets the re issue command.
        /// </summary>
        /// <value>
        /// The re issue command.
        /// </value>
        public RelayCommand ReIssueCommand
        {
            get
            {
                // Created on first access and then cached until Cleanup clears it.
                return this._reIssueCommand
                       ?? (this._reIssueCommand = new RelayCommand(this.ReIssueSelectedInvoices, this.CanReIssueSelectedInvoices));
            }
        }

        /// <summary>
        /// Gets the refresh command.
        /// </summary>
        /// <value>
        /// The refresh command.
        /// </value>
        public RelayCommand RefreshCommand
        {
            get
            {
                return this._refreshCommand
                       ?? (this._refreshCommand = new RelayCommand(this.RefreshAction));
            }
        }

        /// <summary>
        /// Get the DowloadInvoiceDocument sssociated with Dowload the pdf
        /// </summary>
        public RelayCommand<object> DowloadInvoiceDocument
        {
            get
            {
                return this._dowloadInvoiceDocument
                       ?? (this._dowloadInvoiceDocument = new RelayCommand<object>(this.GetInvoiceDocument));
            }
        }

        /// <summary>
        /// Gets the attached to email command.
        /// </summary>
        /// <value>
        /// The attached to email command.
        /// </value>
        public RelayCommand AttachToEmailCommand
        {
            get
            {
                return this._attachedToEmailCommand
                       ?? (this._attachedToEmailCommand = new RelayCommand(this.AttachToEmailExecute, this.CanAttachToEmail));
            }
        }

        /// <summary>
        /// Gets the failed tab command.
        /// </summary>
        /// <value>
        /// The failed tab command.
        /// </value>
        public RelayCommand FailedTabCommand
        {
            get
            {
                return this._failedTabCommand
                       ?? (this._failedTabCommand = new RelayCommand(this.SetActionsForFailed));
            }
        }

        /// <summary>
        /// Gets the successful tab command.
        /// </summary>
        /// <value>
        /// The successful tab command.
        /// </value>
        public RelayCommand SuccessfulTabCommand
        {
            get
            {
                return this._successfulTabCommand
                       ?? (this._successfulTabCommand = new RelayCommand(this.SetActionsForSuccess));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BatchProcessingSummaryDialogViewModel" /> class.
        /// </summary>
        public BatchProcessingSummaryDialogViewModel()
            : base("Issue Invoice Summary", "Issue Invoice Summary")
        {
            // Sample data for the designer only. At runtime the batch arrives through Refresh.
            if (this.IsInDesignMode)
            {
                this.BatchDetail = new InvoiceTaskBatchResponseViewModel();
                this.BatchDetail.BatchId = "Batch 123";
                this.BatchDetail.BatchCreationTime = new DateTime(2018, 03, 22);
                this.BatchDetail.TotalInvoiceCount = 10;
                this.BatchDetail.SuccessfulInvoiceCount = 4;
                this.RaisePropertyChanged(() => this.BatchDetail.InvoiceSuccessStatus);
                this.TotalRequest = 10;
            }
            // The handler reloads this batch whenever another view posts on this token. Cleanup
            // removes it again.
            Messenger.Default.Register<SalesInvoiceHeaderWrapperViewModel>(this, "Issue Batch Processing", RefreshFailedInvoiceList);

        }

        /// <summary>
        /// Refresh command
        /// </summary>
        /// <param name="parameter">Parameter is the selected row(As IssuedInvoice is summary row then selected row is it)</param>
        protected override async void Refresh(object parameter)
        {
            // A null parameter is ignored, so the dialog keeps its current batch and lists.
            if (parameter != null)
            {
                this.BatchDetail = parameter as InvoiceTaskBatchResponseViewModel;
                // TotalRequest is the number after the '/' in InvoiceSuccessStatus, so "4/10"
                // gives 10. If there is no '/', IndexOf returns -1 and the whole string is parsed.
                // A non-numeric value makes Convert.ToInt32 throw.
                this.TotalRequest = Convert.ToInt32(this.BatchDetail.InvoiceSuccessStatus.Substring(this.BatchDetail.InvoiceSuccessStatus.IndexOf('/') + 1));
                await this.LoadData();
                // Base refresh runs after the lists are loaded, so it sees the new data.
                base.Refresh(parameter);
            }
        }
        /// <summary>
        /// Refreshes the batch Action
        /// </summary>
        private async void RefreshAction()
        {
            await this.LoadData();
            // Reuses the current batch, so BatchDetail must already be set by an earlier Refresh.
            base.Refresh(BatchDetail);
        }
        /// <summary>
        /// Loads the data Method
        /// </summary>
        /// <returns></returns>
        private async Task LoadData()
        {
            // Releasing the previous token before taking a new one means a load that is still
            // running gives way to this one.
            this.ReleaseCurrentCancelationToken();
            var token = this.GetCurrentCancellationToken();
            var invoiceList = new List<BatchSalesInvoiceIssueDetail>();
            this.AddIsBusy();

            try
            {
                // If the call is cancelled, invoiceList stays the empty list created above. Both
                // tabs are then rebuilt with no items rather than keeping the old rows.
                invoiceList = await this.VMService.DataService.AccountsServiceCoreAPI.GetBatchInvIssueDetailByTaskId(this.BatchDetail.BatchId, token);
            }
            catch (OperationCanceledException)
            {
            }
            // The two bind methods split the same rows by one status test, Successful versus
            // anything else. Every row lands in exactly one tab.
            var failedInvoices = this.BindFailedInvoices(invoiceList);
            var sucessfulInvoices = this.BindSucessfullInvoices(invoiceList);

            // Both bind methods return a list and never null, so these blocks always run and
            // always replace the collections. Any old selection is dropped.
            if (failedInvoices != null)
            {
                ICollection<IssueInvoiceFailedDataViewModel> items = failedInvoices.Select(x => new IssueInvoiceFailedDataViewModel(x, this.NavigationContext)).ToList();
                FailedList = new SpecialisedObservableCollection<IssueInvoiceFailedDataViewModel>(this.NavigationContext, items);
                // Selection changes re-evaluate CanExecute. Without this, Re-issue and Email would
                // stay disabled after the user picks rows.
                FailedList.OnSelectedItemsChanged = RaiseCommandChanges;
            }
            if (sucessfulInvoices != null)
            {
                ICollection<IssueInvoiceSuccessfullDataViewModel> items = sucessfulInvoices.Select(x => new IssueInvoiceSuccessfullDataViewModel(x, this.NavigationContext)).ToList();
                SuccessfulList = new SpecialisedObservableCollection<IssueInvoiceSuccessfullDataViewModel>(this.NavigationContext, items);
                SuccessfulList.OnSelectedItemsChanged = RaiseCommandChanges;
            }
            // The failed tab wins whenever any invoice failed. If both lists are empty, neither
            // branch runs and the tab state and headers stay as they were.
            if (failedInvoices != null && failedInvoices.Any())
            {
                RaisePropertyChanged(() => this.FailedList);
                SetActionsForFailed();
            }
            else if (sucessfulInvoices != null && sucessfulInvoices.Any())
            {
                RaisePropertyChanged(() => this.SuccessfulList);
                SetActionsForSuccess();
            }

            this.RemoveIsBusy();
        }

        /// <summary>
        /// Sets the actions for success.
        /// </summary>
        private void SetActionsForSuccess()
        {
            IsSuccessful = true;
            // The count appears only on the active tab's header. The other header resets to its
            // plain text, so a stale count never remains.
            SuccessfulTabHeader = string.Format("Successful ({0})", SuccessfulList.Count);
            FailedTabHeader = "Failed";
            RaiseCommandChanges();
        }

        /// <summary>
        /// Sets the actions for failed.
        /// </summary>
        private void SetActionsForFailed()
        {
            IsSuccessful = false;
            // FailedList must already be set here. LoadData always assigns it before calling this
            // method.
            FailedTabHeader = string.Format("Failed ({0})", FailedList.Count);
            SuccessfulTabHeader = "Successful";
            RaiseCommandChanges();
        }

        /// <summary>
        /// Binds the sucessfull invoices.
        /// </summary>
        /// <param name="issueInvoiceDetailList">The issue invoice detail list.</param>
        /// <returns></returns>
        private List<BatchSalesInvoiceIssueDetailViewModel> BindSucessfullInvoices(List<BatchSalesInvoiceIssueDetail> issueInvoiceDetailList)
        {
            var tempsucessfullInvoices = new List<BatchSalesInvoiceIssueDetailViewModel>();
            if (issueInvoiceDetailList != null && issueInvoiceDetailList.Any())
            {
                // Each raw detail is wrapped first so the status check uses the wrapper's
                // InvoiceIssueStatusId. An empty or null input gives an empty list.
                tempsucessfullInvoices = issueInvoiceDetailList.Select(x => new BatchSalesInvoiceIssueDetailViewModel(x, this.NavigationContext)).Where(x => x.InvoiceIssueStatusId == EnumsHelper.GetKeyValue(IssueBatchStatusMaster.Successful)).ToList();
            }
            return tempsucessfullInvoices;
        }

        /// <summary>
        /// Binds the failed invoices.
        /// </summary>
        /// <param name="issueInvoiceDetailList">The issue invoice detail list.</param>
        /// <returns></returns>
        private List<BatchSalesInvoiceIssueDetailViewModel> BindFailedInvoices(List<BatchSalesInvoiceIssueDetail> issueInvoiceDetailList)
        {
            var tempFailedInvoices = new List<BatchSalesInvoiceIssueDetailViewModel>();
            if (issueInvoiceDetailList != null && issueInvoiceDetailList.Any())
            {
                // Uses "not Successful", so any other or unknown status is treated as failed and
                // can be re-issued.
                tempFailedInvoices = issueInvoiceDetailList.Select(x => new BatchSalesInvoiceIssueDetailViewModel(x, this.NavigationContext)).Where(x => x.InvoiceIssueStatusId != EnumsHelper.GetKeyValue(IssueBatchStatusMaster.Successful)).ToList();
            }
            return tempFailedInvoices;
        }

        /// <summary>
        /// Cans the re issue selected invoices.
        /// </summary>
        /// <returns></returns>
        private bool CanReIssueSelectedInvoices()
        {
            // Needs the failed tab to be active and at least one failed row selected.
            return !this.IsSuccessful && FailedList != null && FailedList.SelectedItems != null && FailedList.SelectedItems.Any();
        }

        /// <summary>
        /// Re issue  selected invoices
        /// </summary>
        private async void ReIssueSelectedInvoices()
        {
            if (this.FailedList != null && this.FailedList.Any())
            {
                if (FailedList.SelectedItems != null && FailedList.SelectedItems.Any())
                {
                    // Only the invoice ids of the selected failed rows are sent on.
                    var selectedInvIds = FailedList.SelectedItems.Select(x => x.InvoiceId).ToList();
                    if (selectedInvIds.Any())
                    {
                        this.ReleaseCurrentCancelationToken();
                        var token = this.GetCurrentCancellationToken();
                        this.AddIsBusy();
                        bool reIssueResult = false;

                        try
                        {
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        finally
                        {
                            this.RemoveIsBusy();
                        }

                        // Both outcomes end by closing the dialog. The user sees only the alert.
                        if (reIssueResult)
                        {
                            // These messages ask other views to reload their invoice list and
                            // batch list after a successful re-issue.
                            Messenger.Default.Send<SalesInvoiceHeaderWrapperViewModel>(null, "Refresh invoice list without changing search parameter");
                            Messenger.Default.Send<InvoiceTaskBatchResponse>(null);
                            this.VMService.DialogService.AlertOnUI(MessageType.Success, "Sales invoice issue request successfully sent for processing.");
                        }
                        else
                        {
                            this.VMService.DialogService.AlertOnUI(MessageType.Error, "Sales invoice issue request failed to sent for processing.");
                        }

                        // The dialog closes after a re-issue attempt whether it succeeded or
                        // failed.
                        this.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the failed invoice list.
        /// </summary>
        /// <param name="param">The parameter.</param>
        private async void RefreshFailedInvoiceList(SalesInvoiceHeaderWrapperViewModel param)
        {
            // Runs when a message arrives on the "Issue Batch Processing" token registered in the
            // constructor. The message payload is ignored and the current batch is reloaded.
            await LoadData();
            base.Refresh(BatchDetail);
            // Called again after the reload so command states match the newly built lists.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Gets the invoice document.
        /// </summary>
        /// <param name="selectedRow">The selected row.</param>
        private async void GetInvoiceDocument(object selectedRow)
        {
            if (selectedRow != null)
            {
                var parameter = selectedRow as IssueInvoiceSuccessfullDataViewModel;
                // Either id is enough to request the document. Both are passed, and the document
                // service decides which one to use.
                if (!string.IsNullOrEmpty(parameter.DocumentId) || !string.IsNullOrEmpty(parameter.DocumentEttId))
                {
                    this.AddIsBusy();
                    this.ReleaseCurrentCancelationToken();
                    var cancelToken = this.CreateCurrentCancelationToken();
                    string path = null;
                    try
                    {
                        // A null progress argument is passed here. The email path below passes a
                        // queue request instead.
                        path = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest() { EttId = parameter.DocumentEttId, IndId = parameter.DocumentId }, null, cancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    // Nothing opens if the call was cancelled or returned no path.
                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        // Opens the downloaded file with the shell's default handler for its type.
                        System.Diagnostics.Process.Start(path);
                    }
                    this.RemoveIsBusy();
                }
            }
        }
        /// <summary>
        /// Raises the Events For Command
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The command getters create their commands on first access, so these checks always
            // pass and may create commands here.
            if (this.ReIssueCommand != null)
            {
                ReIssueCommand.RaiseCanExecuteChanged();
            }
            if (this.DowloadInvoiceDocument != null)
            {
                DowloadInvoiceDocument.RaiseCanExecuteChanged();
            }
            if (this.AttachToEmailCommand != null)
            {
                this.AttachToEmailCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Determine that method executes or not
        /// </summary>
        /// <returns>boolean value that method executes or not</returns>
        private bool CanAttachToEmail()
        {
            // Mirror of CanReIssueSelectedInvoices. It needs the successful tab to be active and
            // at least one successful row selected.
            return this.IsSuccessful && SuccessfulList != null && SuccessfulList.SelectedItems != null && SuccessfulList.SelectedItems.Any();
        }

        /// <summary>
        /// Attach the downloaded pdf files To Email
        /// </summary>
        private async void AttachToEmailExecute()
        {
            var customQueueRequest = new CustomQueueRequest();
            string subject = string.Format("Issued-Invoices");
            var path = new List<string>();
            // Only rows with a DocumentId are used. DocumentEttId is ignored here, unlike in
            // GetInvoiceDocument.
            var ids = this.SuccessfulList.SelectedItems.Where<IssueInvoiceSuccessfullDataViewModel>((IssueInvoiceSuccessfullDataViewModel x) => !string.IsNullOrEmpty(x.DocumentId)).
                Select<IssueInvoiceSuccessfullDataViewModel, string>((IssueInvoiceSuccessfullDataViewModel y) => y.DocumentId).ToList();
            if (ids != null)
            {
                // Documents are downloaded one after another. Each pass replaces the cancellation
                // token, so only the current download can be cancelled.
                foreach (var id in ids)
                {
                    this.AddIsBusy();
                    this.ReleaseCurrentCancelationToken();
                    var cancelToken = this.CreateCurrentCancelationToken();
                    var progress = new ProgressIndicator();
                    var downloadedpath = string.Empty;

                    try
                    {
                        // The same request object is reused. RequestId is overwritten for each
                        // document, and the downloaded file is not shown on screen.
                        customQueueRequest.RequestId = id;
                        customQueueRequest.HideDownloadedDocumentOnUI = true;
                        downloadedpath = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest() { IndId = customQueueRequest.RequestId }, customQueueRequest, cancelToken);
                        // A cancelled or failed download adds nothing. The email is built from
                        // whatever documents did download.
                        if (downloadedpath != null)
                        {
                            path.Add(downloadedpath);
                        }
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        this.RemoveIsBusy();
                    }
                }
                // The email dialog opens only when at least one document downloaded, with all
                // downloaded files as attachments.
                if (path.Count > 0)
                {
                    this.VMService.ModuleNavigationService.Common.NavigateEmailDialog(this.NavigationContext, subject, path);
                }
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public override void Cleanup()
        {
            // Must match the registration in the constructor, same type, token and handler.
            // Otherwise the messenger keeps delivering to this disposed instance.
            Messenger.Default.Unregister<SalesInvoiceHeaderWrapperViewModel>(this, "Issue Batch Processing", RefreshFailedInvoiceList);

            if (this._batchDetail != null)
            {
                this._batchDetail.Cleanup();
                this._batchDetail = null;
            }

            if (this._failedList != null)
            {
                // The items are cleaned up before the collection itself, then the field is cleared
                // so a late call cannot reach disposed rows.
                this._failedList.CleanupItems();
                this._failedList.Cleanup();
                this._failedList = null;
            }

            if (this._successfulList != null)
            {
                this._successfulList.CleanupItems();
                this._successfulList.Cleanup();
                this._successfulList = null;
            }

            // Clearing the cached commands means a later getter call creates new commands instead
            // of reusing ones tied to disposed state.
            this._failedTabCommand = null;
            this._successfulTabCommand = null;
            this._reIssueCommand = null;
            this._dowloadInvoiceDocument = null;
            this._attachedToEmailCommand = null;
            this._refreshCommand = null;

            base.Cleanup();
        }
    }
}
