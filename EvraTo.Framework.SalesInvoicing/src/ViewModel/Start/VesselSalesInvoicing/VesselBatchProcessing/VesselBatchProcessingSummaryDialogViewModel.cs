/*
 * Shows the outcome of one vessel sales invoice batch as two tabs, failed and successful, and lets
 * the user act on the chosen rows. Refresh receives the batch, reads the request total from its
 * status text and calls LoadData. LoadData fetches the batch details, splits them by issue status
 * into the two collections and opens the tab that has content, failed first. The tab actions set
 * IsSuccessful, which drives the permission-gated buttons and whether attaching to email is
 * allowed. A messenger registration made in Refresh reloads the lists whenever a header message
 * arrives, and Cleanup removes that registration and releases the lists.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using MessageBox = System.Windows.MessageBox;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.VesselBatchProcessing
{
    /// <summary>
    /// Allows user to batch process sales invoice
    /// </summary>
    public class VesselBatchProcessingSummaryDialogViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        /// <summary>
        /// Starts true so the failed-only actions stay hidden until a tab action or LoadData
        /// switches to the failed tab.
        /// </summary>
        private bool _isSuccessful = true;
        private InvoiceTaskBatchResponseViewModel _batchDetail;
        /// <summary>
        /// Count of invoices requested in the batch, parsed from the batch's success status text in
        /// Refresh.
        /// </summary>
        private int _totalRequest;
        private bool _isEditDateVisible;
        private bool _isReIssueVisible;
        /// <summary>
        /// Tab captions are replaced with counted versions such as "Failed (2)" by the tab actions,
        /// and reset to these plain texts when the other tab is active.
        /// </summary>
        private string _failedTabHeader = "Failed";
        private string _successfulTabHeader = "Successful";
        private RelayCommand _failedTabCommand;
        private RelayCommand _successfulTabCommand;
        private SpecialisedObservableCollection<IssueInvoiceFailedDataViewModel> _failedList;
        private SpecialisedObservableCollection<IssueInvoiceSuccessfullDataViewModel> _successfulList;
        private RelayCommand _refreshCommand;
        private RelayCommand<object> _dowloadInvoiceDocument;
        private RelayCommand _attachedToEmailCommand;
        #endregion

        #region Properties

        public InvoiceTaskBatchResponseViewModel BatchDetail
        {
            get
            {
                return _batchDetail;
            }
            set
            {
                Set(() => BatchDetail, ref _batchDetail, value);
            }
        }

        public int TotalRequest
        {
            get
            {
                return _totalRequest;
            }
            set
            {
                Set(() => TotalRequest, ref _totalRequest, value);
            }
        }

        public bool IsSuccessful
        {
            get
            {
                return _isSuccessful;
            }
            set
            {
                Set(() => IsSuccessful, ref _isSuccessful, value);
                // Both flags are recomputed on every assignment, so they can only be true while
                // the failed tab is active and the module grants the matching security key.
                IsEditDateVisible = !IsSuccessful && VMService.ModuleService.GetSecurityKey("SalesInvoicing", "01EB3204-E268-41C6-9105-119B760F158B").Permission;
                IsReIssueVisible = !IsSuccessful && VMService.ModuleService.GetSecurityKey("SalesInvoicing", "3760A215-EC05-4669-AD10-A9A575CA8D7B").Permission;
            }
        }

        public bool IsEditDateVisible
        {
            get
            {
                return _isEditDateVisible;
            }
            set
            {
                Set(() => IsEditDateVisible, ref _isEditDateVisible, value);
            }
        }

        public bool IsReIssueVisible
        {
            get
            {
                return _isReIssueVisible;
            }
            set
            {
                Set(() => IsReIssueVisible, ref _isReIssueVisible, value);
            }
        }

        /// <summary>
        /// Commands are created lazily on first read; Cleanup nulls the backing fields, so a later
        /// read after cleanup builds a new instance.
        /// </summary>
        public RelayCommand FailedTabCommand =>
            _failedTabCommand ?? (_failedTabCommand = new RelayCommand(SetActionsForFailed));

        public RelayCommand SuccessfulTabCommand =>
            _successfulTabCommand ?? (_successfulTabCommand = new RelayCommand(SetActionsForSuccess));

        public string FailedTabHeader
        {
            get
            {
                return _failedTabHeader;
            }

            set
            {
                Set(() => FailedTabHeader, ref _failedTabHeader, value);
            }
        }

        public SpecialisedObservableCollection<IssueInvoiceFailedDataViewModel> FailedList
        {
            get
            {
                return _failedList;
            }

            set
            {
                Set(() => FailedList, ref _failedList, value);
            }
        }

        public string SuccessfulTabHeader
        {
            get
            {
                return _successfulTabHeader;
            }

            set
            {
                Set(() => SuccessfulTabHeader, ref _successfulTabHeader, value);
            }
        }

        public SpecialisedObservableCollection<IssueInvoiceSuccessfullDataViewModel> SuccessfulList
        {
            get
            {
                return _successfulList;
            }

            set
            {
                Set(() => SuccessfulList, ref _successfulList, value);
            }
        }

        #endregion

        #region Relay Commands

        public RelayCommand RefreshCommand =>
            _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshAction));

        /// <summary>
        /// Takes the clicked row as a parameter rather than using the selection, so one document is
        /// opened per invocation.
        /// </summary>
        public RelayCommand<object> DowloadInvoiceDocument =>
            _dowloadInvoiceDocument ?? (_dowloadInvoiceDocument = new RelayCommand<object>(GetInvoiceDocument));

        /// <summary>
        /// Enablement comes from CanAttachToEmail and is re-evaluated through RaiseCommandChanges,
        /// which each list calls when its selection changes.
        /// </summary>
        public RelayCommand AttachToEmailCommand =>
            _attachedToEmailCommand ?? (_attachedToEmailCommand = new RelayCommand(AttachToEmailExecute, CanAttachToEmail));

        #endregion

        #region Constructors 

        public VesselBatchProcessingSummaryDialogViewModel()
            : base("Issue Invoice Summary", "Issue Invoice Summary")
        {
            // Design-time sample data only, so the designer shows the failed tab layout; at run
            // time the view model stays empty until Refresh supplies a batch.
            if (IsInDesignMode)
            {
                IsSuccessful = false;
                BatchDetail = new InvoiceTaskBatchResponseViewModel(
                    new InvoiceTaskBatchResponse()
                    {
                        BatchId = "SOLTADOR00007896",
                        BatchCreationTime = DateTime.Now
                    },
                    EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()
                    );
                TotalRequest = 3;
                FailedList = new SpecialisedObservableCollection<IssueInvoiceFailedDataViewModel>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Expects an InvoiceTaskBatchResponseViewModel as the parameter; with null it only
        /// forwards to the base refresh and loads nothing.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            // Subscribes with the "Issue Batch Processing" token so messages carrying a header
            // wrapper reload both lists; Cleanup removes this subscription with the same token.
            Messenger.Default.Register<VesselSalesInvoiceHeaderWrapperViewModel>(this, "Issue Batch Processing", RefreshFailedInvoiceList);

            if (parameter != null)
            {
                BatchDetail = parameter as InvoiceTaskBatchResponseViewModel;
                // Takes the text after the first '/': a status of "2/3" gives 3. Without a '/',
                // IndexOf returns -1, so the whole string is parsed, and text that is not a number
                // makes Convert throw.
                TotalRequest = Convert.ToInt32(BatchDetail.InvoiceSuccessStatus.Substring(BatchDetail.InvoiceSuccessStatus.IndexOf('/') + 1));
                await LoadData();
                base.Refresh(parameter);
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Re-queries CanExecute on the selection-dependent commands, then lets the base class do
        /// the same for its own commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (AttachToEmailCommand != null)
            {
                AttachToEmailCommand.RaiseCanExecuteChanged();
            }

            if (DowloadInvoiceDocument != null)
            {
                DowloadInvoiceDocument.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Replaces both lists with fresh collections built from the server's detail records for
        /// BatchDetail.BatchId, then opens the tab that has content.
        /// </summary>
        private async Task LoadData()
        {
            // Releases any earlier token before taking the current one, so a load started while
            // another is still running works under its own token.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = GetCurrentCancellationToken();
            List<BatchSalesInvoiceIssueDetail> issueInvoiceDetailList = new List<BatchSalesInvoiceIssueDetail>();
            AddIsBusy();

            try
            {
                // If the call is cancelled, the exception is swallowed and the list stays empty,
                // so both collections are rebuilt empty and neither tab action runs.
                issueInvoiceDetailList = await VMService.DataService.AccountsServiceCoreAPI.GetVesSalesInvBatchDetailsByBatchId(BatchDetail.BatchId, cancelToken);
            }
            catch (OperationCanceledException ex) { }
            finally
            {
                RemoveIsBusy();
            }

            // Each record goes to exactly one list: status equal to the success key makes it
            // successful, and every other status, unknown ones included, makes it failed.
            if (issueInvoiceDetailList != null)
            {
                List<BatchSalesInvoiceIssueDetailViewModel> failedInvoiceList = BindFailedInvoices(issueInvoiceDetailList);
                List<BatchSalesInvoiceIssueDetailViewModel> succcessfulInvoiceList = BindSucessfullInvoices(issueInvoiceDetailList);

                if (failedInvoiceList != null)
                {
                    IEnumerable<IssueInvoiceFailedDataViewModel> failedDataResult = failedInvoiceList.Select(x => new IssueInvoiceFailedDataViewModel(x, NavigationContext));
                    FailedList = new SpecialisedObservableCollection<IssueInvoiceFailedDataViewModel>(NavigationContext, failedDataResult);
                    // Wiring the selection callback makes the email and download commands re-check
                    // whenever rows are ticked or cleared.
                    FailedList.OnSelectedItemsChanged = RaiseCommandChanges;
                }

                if (succcessfulInvoiceList != null)
                {
                    IEnumerable<IssueInvoiceSuccessfullDataViewModel> filteredResult = succcessfulInvoiceList.Select(x => new IssueInvoiceSuccessfullDataViewModel(x, NavigationContext));
                    SuccessfulList = new SpecialisedObservableCollection<IssueInvoiceSuccessfullDataViewModel>(NavigationContext, filteredResult);
                    SuccessfulList.OnSelectedItemsChanged = RaiseCommandChanges;
                }

                // Failed rows take priority: with 1 failed and 5 successful invoices the failed
                // tab opens. When both lists are empty, the tab state from the previous load is
                // left as it was.
                if (failedInvoiceList != null && failedInvoiceList.Any())
                {
                    RaisePropertyChanged(() => FailedList);
                    SetActionsForFailed();
                }
                else if (succcessfulInvoiceList != null && succcessfulInvoiceList.Any())
                {
                    RaisePropertyChanged(() => SuccessfulList);
                    SetActionsForSuccess();
                }

                failedInvoiceList = null;
                succcessfulInvoiceList = null;
            }
        }

        /// <summary>
        /// Marks the successful tab as active and shows its row count in the caption, e.g.
        /// "Successful (5)". SuccessfulList must already be built, because its Count is read here.
        /// </summary>
        private void SetActionsForSuccess()
        {
            IsSuccessful = true;
            SuccessfulTabHeader = $"Successful ({SuccessfulList.Count})";
            FailedTabHeader = "Failed";
            RaiseCommandChanges();
        }

        /// <summary>
        /// Marks the failed tab as active, which also re-evaluates the permission-gated buttons
        /// through IsSuccessful, and counts the failed rows in the caption.
        /// </summary>
        private void SetActionsForFailed()
        {
            IsSuccessful = false;
            FailedTabHeader = $"Failed ({FailedList.Count})";
            SuccessfulTabHeader = "Successful";
            RaiseCommandChanges();
        }

        private List<BatchSalesInvoiceIssueDetailViewModel> BindSucessfullInvoices(List<BatchSalesInvoiceIssueDetail> issueInvoiceDetailList)
        {
            List<BatchSalesInvoiceIssueDetailViewModel> succcessfulInvoiceList = new List<BatchSalesInvoiceIssueDetailViewModel>();

            if (issueInvoiceDetailList != null && issueInvoiceDetailList.Any())
            {
                // Wraps every record before filtering, so the records are wrapped once here and
                // again in BindFailedInvoices, and the two lists hold separate instances.
                succcessfulInvoiceList = issueInvoiceDetailList.Select(x => new BatchSalesInvoiceIssueDetailViewModel(x, NavigationContext))
                    .Where(x => x.InvoiceIssueStatusId == EnumsHelper.GetKeyValue(IssueBatchStatusMaster.Sucess)).ToList();
            }

            return succcessfulInvoiceList;
        }

        private List<BatchSalesInvoiceIssueDetailViewModel> BindFailedInvoices(List<BatchSalesInvoiceIssueDetail> issueInvoiceDetailList)
        {
            List<BatchSalesInvoiceIssueDetailViewModel> failedInvoiceList = new List<BatchSalesInvoiceIssueDetailViewModel>();

            if (issueInvoiceDetailList != null && issueInvoiceDetailList.Any())
            {
                // The complement of BindSucessfullInvoices: any status that is not the success
                // key, including values outside the enum, lands here. Empty or null input returns
                // an empty list rather than null.
                failedInvoiceList = issueInvoiceDetailList.Select(x => new BatchSalesInvoiceIssueDetailViewModel(x, NavigationContext))
                   .Where(x => x.InvoiceIssueStatusId != EnumsHelper.GetKeyValue(IssueBatchStatusMaster.Sucess)).ToList();
            }

            return failedInvoiceList;
        }

        /// <summary>
        /// Does nothing unless at least one selected row carries a document id; rows without one
        /// are skipped, not reported.
        /// </summary>
        private void AttachToEmailExecute()
        {
            if (SuccessfulList != null && SuccessfulList.SelectedItems != null && SuccessfulList.SelectedItems.Any())
            {
                // Collects the selected rows' document ids, which are passed as the attachment
                // list to the sales invoicing email dialog.
                List<string> ettIds = SuccessfulList.SelectedItems.Where(x => !String.IsNullOrEmpty(x.DocumentId)).Select(y => y.DocumentId).ToList();

                if (ettIds != null && ettIds.Any())
                {
                    // A customer is passed only when the selected rows with a customer id all
                    // share one value. For example, customers A, A, B give two distinct ids, so an
                    // empty string is passed instead.
                    string customerId = SuccessfulList.SelectedItems.Where(x => !String.IsNullOrEmpty(x.CustomerId)).Select(y => y.CustomerId).Distinct().ToList().Count == 1
                        ? SuccessfulList.SelectedItems.Where(x => !String.IsNullOrEmpty(x.CustomerId)).Select(y => y.CustomerId).FirstOrDefault() : string.Empty;

                    VMService.ModuleNavigationService.SalesInvoicing.AttachToEmailDialogView(NavigationContext, ettIds, customerId);
                }
            }
        }

        /// <summary>
        /// Requires the successful tab to be active as well as a selection, so rows left selected
        /// in the successful list do not enable the command while the failed tab is shown.
        /// </summary>
        private bool CanAttachToEmail()
        {
            return IsSuccessful && SuccessfulList != null && SuccessfulList.SelectedItems != null && SuccessfulList.SelectedItems.Any();
        }

        /// <summary>
        /// Handler for the messenger subscription; the message payload is not used, and the list is
        /// always rebuilt from the server for the current BatchDetail.
        /// </summary>
        private async void RefreshFailedInvoiceList(VesselSalesInvoiceHeaderWrapperViewModel param)
        {
            await LoadData();
            base.Refresh(BatchDetail);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Reloads the same batch and then forwards it to the base refresh, without re-parsing
        /// TotalRequest from its status.
        /// </summary>
        private async void RefreshAction()
        {
            await LoadData();
            base.Refresh(BatchDetail);
        }

        /// <summary>
        /// Only successful rows with a document id can be downloaded; any other parameter type, or
        /// a row without an id, is ignored without feedback.
        /// </summary>
        private async void GetInvoiceDocument(object selectedRow)
        {
            IssueInvoiceSuccessfullDataViewModel selectedInvoice = selectedRow as IssueInvoiceSuccessfullDataViewModel;

            if (selectedInvoice != null && !String.IsNullOrEmpty(selectedInvoice.DocumentId))
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                // Uses a newly created token, so a later load or download that releases the
                // current token can cancel this download.
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                string path = string.Empty;

                try
                {
                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(
                                             new DownloadInvoiceDocumentRequest() { EttId = selectedInvoice.DocumentId }, null, cancelToken);
                }
                catch (OperationCanceledException ex) { }
                finally
                {
                    RemoveIsBusy();
                }

                // An empty or blank path, including the case where the download was cancelled,
                // opens nothing; otherwise the path is handed to Process.Start.
                if (!string.IsNullOrWhiteSpace(path))
                {
                    Process.Start(path);
                }
            }
        }

        /// <summary>
        /// Unsubscribes first so a late message cannot trigger LoadData on a view model whose lists
        /// have been released.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<VesselSalesInvoiceHeaderWrapperViewModel>(this, "Issue Batch Processing", RefreshFailedInvoiceList);

            if (_batchDetail != null)
            {
                _batchDetail.Cleanup();
                _batchDetail = null;
            }

            if (_failedList != null)
            {
                // Items are cleaned before the collection itself, then the field is nulled so the
                // property returns null afterwards.
                _failedList.CleanupItems();
                _failedList.Cleanup();
                _failedList = null;
            }

            if (_successfulList != null)
            {
                _successfulList.CleanupItems();
                _successfulList.Cleanup();
                _successfulList = null;
            }

            // Dropping the cached commands means any later access creates fresh RelayCommand
            // instances rather than reusing released ones.
            _failedTabCommand = null;
            _successfulTabCommand = null;
            _dowloadInvoiceDocument = null;
            _attachedToEmailCommand = null;
            _refreshCommand = null;

            base.Cleanup();
        }

        #endregion

    }
}
