/*
 * Backs a dialog that lists the vessel sales invoice issue batches of one accounting company,
 * searched either by a batch number or by a from/to date range. Refresh sets the range from the
 * first of the current month to the last second of today, reads the company from the navigation
 * parameter and loads the list. Search, and any InvoiceTaskBatchResponse sent on the default
 * messenger, reload the list through BindBatchList. The date setters keep From before To and,
 * after a Yes/No prompt, limit the span to 30 days by moving the other date. A selected row opens
 * the issue summary dialog unless its batch is still in progress, and Cleanup removes the
 * messenger registration and drops the list and commands.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.VesselBatchProcessing
{
    public class VesselBatchProcessingDialogViewModel : BaseNavigationViewModel
    {
        #region Property Variables
        /// <summary>
        /// Set from the navigation parameter in Refresh, then copied onto each search request and
        /// onto a row before that row opens the summary dialog.
        /// </summary>
        private string _accountingCompanyID;
        private string _accountingCompanyName;

        private DateTime? _fromDate;
        private DateTime? _toDate;
        private string _batchNo;
        private List<InvoiceTaskBatchResponseViewModel> _batchList;
        
        #endregion

        #region Property Methods
        public string AccountingCompanyID
        {
            get
            {
                return _accountingCompanyID;
            }
            private set
            {
                Set(() => AccountingCompanyID, ref _accountingCompanyID, value);
            }
        }

        public string AccountingCompanyName
        {
            get
            {
                return _accountingCompanyName;
            }
            private set
            {
                Set(() => AccountingCompanyName, ref _accountingCompanyName, value);
            }
        }

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                // Checks run only when both dates are present; clearing a date, or setting one
                // while the other is empty, is stored as given.
                if (value.HasValue && _toDate.HasValue)
                {
                    if (value.Value > _toDate.Value)
                    {
                        Set(() => FromDate, ref _fromDate, value);
                        ToDate = null;
                        RaiseCommandChanges();

                        VMService.DialogService.AlertOnUI(MessageType.Validation, "To date should be greater than from date.");
                    }
                    else if (value.Value.AddDays(30) <= _toDate.Value)
                    {
                        // A span of 30 days or more asks first: with From on the 1st and To on the
                        // 20th of the next month, 1st + 30 <= To is true, and Yes moves To to
                        // exactly 30 days after From. The setter returns before the answer, so
                        // FromDate keeps its old value until Closed runs.
                        VMService.DialogService.Confirm(new DialogParameters
                        {
                            Content = "Batch requests can be searched within range of 30 days. Changing 'From date' will affect 'To date'. Are you sure you want to continue?",
                            OkButtonContent = "Yes",
                            CancelButtonContent = "No",
                            Closed = (result) =>
                            {
                                if (result.HasValue && result.Value)
                                {
                                    Set(() => FromDate, ref _fromDate, value);
                                    // Writing the field instead of calling the ToDate setter means
                                    // the new To is not checked again and no second prompt opens.
                                    _toDate = value.Value.AddDays(30);
                                    RaisePropertyChanged(() => ToDate);
                                }
                                else
                                {
                                    // The declined date is not stored, and a change is raised so
                                    // a bound picker shows the kept date again.
                                    Set(() => FromDate, ref _fromDate, _fromDate);
                                    RaisePropertyChanged(() => FromDate);
                                }

                                RaiseCommandChanges();
                            }
                        });
                    }
                    else
                    {
                        // Within 30 days and not after To, so the date is stored as given.
                        Set(() => FromDate, ref _fromDate, value);
                        RaiseCommandChanges();
                    }
                }
                else
                {
                    Set(() => FromDate, ref _fromDate, value);
                    RaiseCommandChanges();
                }
            }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                if (value.HasValue && _fromDate.HasValue)
                {
                    if (value.Value < _fromDate.Value)
                    {
                        // A To before From is still stored, and From is cleared through its
                        // setter's null branch before the alert is shown.
                        Set(() => ToDate, ref _toDate, value);
                        FromDate = null;
                        RaiseCommandChanges();

                        VMService.DialogService.AlertOnUI(MessageType.Validation, "From date should be less than to date.");
                    }
                    else if (_fromDate.Value.AddDays(30) <= value.Value)
                    {
                        // Works like the FromDate prompt: Yes keeps the new To and moves From to
                        // 30 days before it, while No leaves To unchanged and raises it again so
                        // the picker shows the kept date.
                        VMService.DialogService.Confirm(new DialogParameters
                        {
                            Content = "Batch requests can be searched within range of 30 days. Changing 'To date' will affect 'From date'. Are you sure you want to continue?",
                            OkButtonContent = "Yes",
                            CancelButtonContent = "No",
                            Closed = (result) =>
                            {
                                if (result.HasValue && result.Value)
                                {
                                    Set(() => ToDate, ref _toDate, value);
                                    // The field write skips the FromDate setter, so its checks and
                                    // prompt do not run.
                                    _fromDate = value.Value.AddDays(-30);
                                    RaisePropertyChanged(() => FromDate);
                                }
                                else
                                {
                                    Set(() => ToDate, ref _toDate, _toDate);
                                    RaisePropertyChanged(() => ToDate);
                                }

                                RaiseCommandChanges();
                            }
                        });
                    }
                    else
                    {
                        Set(() => ToDate, ref _toDate, value);
                        RaiseCommandChanges();
                    }
                }
                else
                {
                    Set(() => ToDate, ref _toDate, value);
                    RaiseCommandChanges();
                }
            }
        }

        public string BatchNo
        {
            get { return _batchNo; }
            set
            {
                Set(() => BatchNo, ref _batchNo, value);
                // A batch number on its own is enough to search, so command states are raised on
                // every change.
                RaiseCommandChanges();
            }
        }

        public List<InvoiceTaskBatchResponseViewModel> BatchList
        {
            get { return _batchList; }
            set
            {
                Set(() => BatchList, ref _batchList, value);
            }
        }
        #endregion
        
        #region Relay Commands
        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                // Built on first access; Cleanup nulls the field, so a later access builds a new
                // command.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search));
            }
        }

        private RelayCommand<object> _showIssueSummaryCommand;
        public RelayCommand<object> ShowIssueSummaryCommand
        {
            get
            {
                // The parameter is the row passed from the view, handed unchanged to
                // NavigateToIssueSummaryDialog.
                return _showIssueSummaryCommand ?? (_showIssueSummaryCommand = new RelayCommand<object>(NavigateToIssueSummaryDialog));
            }
        }
        #endregion

        #region Constructor
        public VesselBatchProcessingDialogViewModel()
            : base("Issue Batch Processing", "Issue Batch Processing", (BaseIconViewModel)null)
        {         
            // Sample values so the designer shows filled fields and a loaded list.
            if (IsInDesignMode)
            {
                BatchNo = "123456";
                AccountingCompanyID = "12";
                AccountingCompanyName = "ABC XYZ";
                Search();
            }

            // Any InvoiceTaskBatchResponse sent through the default messenger reloads the list;
            // Cleanup removes this registration.
            Messenger.Default.Register<InvoiceTaskBatchResponse>(this, RefreshAfterReIssue);
        }
        #endregion

        #region Method Overrides
        protected override async void Refresh(object parameter)
        {
            // Fields are written directly, so the setters' range checks and prompts are skipped.
            // Run on the 15th at any hour, this gives From as the 1st at midnight and To as the
            // 15th at 23:59:59.
            _fromDate = new DateTime(DateTime.Now.Year, (DateTime.Now.Date).Month, 1);
            _toDate = (DateTime.Now.Date).AddDays(1).AddSeconds(-1);

            RaisePropertyChanged(() => FromDate);
            RaisePropertyChanged(() => ToDate);

            if (parameter != null)
            {
                // Expects a dictionary holding the string keys AccountingCompanyId and
                // AccountingCompanyName.
                Dictionary<string, object> inputParameter = parameter as Dictionary<string, object>;

                AccountingCompanyID = (string)inputParameter["AccountingCompanyId"];
                AccountingCompanyName = (string)inputParameter["AccountingCompanyName"];
            }

            // The list is loaded for the company just read, and only after that does base.Refresh
            // run.
            BatchList = await BindBatchList();

            base.Refresh(parameter);
        }

        private async void Search()
        {
            // The same criteria BindBatchList uses: a batch number, or both dates.
            if ((FromDate.HasValue && ToDate.HasValue) || !string.IsNullOrEmpty(BatchNo))
            {
                BatchList = await BindBatchList();
                RaisePropertyChanged(() => BatchList);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Validation, "Please provide either 'Batch No' or 'From Date' and 'To Date' to search records.");
            }
        }

        private void NavigateToIssueSummaryDialog(object obj)
        {            
            if (obj != null)
            {
                InvoiceTaskBatchResponseViewModel response = obj as InvoiceTaskBatchResponseViewModel;

                response.AccountingCompanyId = AccountingCompanyID;
                
                // A row whose status equals the description of IssueBatchStatusMaster.Progress is
                // refused; any other status opens the summary dialog with the row, which now
                // carries the company id.
                if (response != null && response.BatchStatus != IssueBatchStatusMaster.Progress.GetDescription())
                {
                    VMService.ModuleNavigationService.SalesInvoicing.VesselIssueInvoiceSummaryDialog(NavigationContext, response);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Validation, "Cannot navigate In-Progress sales invoice issue batch.");
                }
            }
        }

        private async Task<List<InvoiceTaskBatchResponseViewModel>> BindBatchList()
        {
            // Starts empty and is returned as it is when the service gives null or no rows, or
            // when the load is cancelled, so BatchList then becomes an empty list, not null.
            List<InvoiceTaskBatchResponseViewModel> taskList = new List<InvoiceTaskBatchResponseViewModel>();

            // The current token is released before a token is taken, and that token goes to the
            // service call so the load can be cancelled.
            ReleaseCurrentCancelationToken();

            CancellationToken token = GetCurrentCancellationToken();

            TaskBatchSearchRequest batchSearchRequest = new TaskBatchSearchRequest();
            
            batchSearchRequest.AccountingCompanyId = AccountingCompanyID;
            // A batch number wins: when it has non-whitespace text it is sent trimmed and the
            // dates stay off the request; otherwise both dates are sent as they stand.
            if (!string.IsNullOrWhiteSpace(BatchNo))
            {
                batchSearchRequest.TaskBatchRequestId = BatchNo.Trim();
            }
            else
            {
                batchSearchRequest.FromDate = FromDate;
                batchSearchRequest.ToDate = ToDate;
            }

            List<InvoiceTaskBatchResponse> result = new List<InvoiceTaskBatchResponse>();

            try
            {
                // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state is
                // removed whether the call returns, is cancelled or throws.
                AddIsBusy();

                result = await VMService.DataService.AccountsServiceCoreAPI.GetVesSalesInvBatchRequestByCoyId(batchSearchRequest, token);

                if (result != null && result.Any())
                {
                    // Each response is wrapped in a row view model that shares this dialog's
                    // navigation context.
                    taskList = result.Select(x => new InvoiceTaskBatchResponseViewModel(x, NavigationContext)).ToList();
                    taskList.ForEach((x) =>
                    {
                        RaisePropertyChanged(() => x.InvoiceSuccessStatus);
                    });
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing in this case.
            }
            finally
            {
                RemoveIsBusy();
            }

            return taskList;
        }

        private async void RefreshAfterReIssue(InvoiceTaskBatchResponse invoiceResponse)
        {
            // The message content is not used; the current search runs again, and only when its
            // criteria are set.
            if (((FromDate.HasValue && ToDate.HasValue) || !string.IsNullOrEmpty(BatchNo)))
            {
                BatchList = await BindBatchList();
            }
        }

        public override void RaiseCommandChanges()
        {
            // Updates Search's can-execute state before the base class raises its own; every date
            // and batch number change calls this.
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            // Unregistering stops later messages from reaching this instance and reloading a
            // closed dialog.
            Messenger.Default.Unregister<InvoiceTaskBatchResponse>(this, RefreshAfterReIssue);

            if (_batchList != null)
            {
                // The list is cleared and the field nulled directly, so no property change is
                // raised.
                _batchList.Clear();
                _batchList = null;
            }
            // Nulled command fields are built again by their getters if they are used later.
            _showIssueSummaryCommand = null;
            _searchCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
