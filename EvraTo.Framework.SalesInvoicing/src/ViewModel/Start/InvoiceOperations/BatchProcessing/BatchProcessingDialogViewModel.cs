/*
 * Drives a dialog that searches invoice-issue batches for one accounting company, either by batch
 * number or by a from/to date range, and lists the results as row view models. RefreshAsync seeds
 * the range with the current month to date, reads the company from the navigation parameter and
 * loads the list. The search command and re-issue messages both reload through BindBatchList,
 * while the batch number and date setters decide what that request carries. The date setters keep
 * the range ordered and within two months, asking the user before moving the other end. Selecting
 * a row opens the issue summary dialog unless its batch is in progress, and Cleanup detaches the
 * messenger and releases the rows.
 */
#region using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.BatchProcessing
{
    public class BatchProcessingDialogViewModel : BaseNavigationViewModel
    {
        private string _accountingCompanyID;
        private string _accountingCompanyName;
        /// <summary>
        /// True whenever BatchNo is non-empty; BindBatchList then searches by batch number and
        /// ignores the dates.
        /// </summary>
        private bool _isBatchSearched;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private string _batchNo;
        private List<InvoiceTaskBatchResponseViewModel> _batchList;

        private RelayCommand _searchCommand;
        private RelayCommand<object> _showIssueSummaryCommand;

        public string AccountingCompanyID
        {
            get => _accountingCompanyID;
            private set => Set(() => AccountingCompanyID, ref _accountingCompanyID, value);
        }

        public string AccountingCompanyName
        {
            get => _accountingCompanyName;
            private set => Set(() => AccountingCompanyName, ref _accountingCompanyName, value);
        }

        public bool IsBatchSearched
        {
            get => _isBatchSearched;
            set => Set(() => IsBatchSearched, ref _isBatchSearched, value);
        }

        public DateTime? FromDate
        {
            get => _fromDate;
            set
            {
                if (value.HasValue && _toDate.HasValue)
                {
                    // Reaching exactly two months also asks, because the test is <=. Example: To
                    // is Mar 20 and From becomes Jan 15; Jan 15 plus two months is Mar 15, which
                    // is <= Mar 20, so the user is asked, and Yes moves To to Mar 15.
                    if (value.Value.AddMonths(2) <= _toDate.Value)
                    {
                        VMService.DialogService.Confirm(new DialogParameters
                            {
                                Content =
                                    $"Batch requests can be searched within range of 2 months. Changing 'From date' will affect 'To date'. Are you sure you want to continue?",
                                OkButtonContent = "Yes",
                                CancelButtonContent = "No",
                                Closed = result =>
                                {
                                    if (result.HasValue && result.Value)
                                    {
                                        Set(() => FromDate, ref _fromDate, value);
                                        // The backing field is written directly so that the ToDate
                                        // setter's range checks do not run. Through the setter,
                                        // the new To would sit exactly two months after From, meet
                                        // the <= test and prompt again.
                                        _toDate = value.Value.AddMonths(2);
                                        RaisePropertyChanged(() => ToDate);
                                    }
                                    else
                                    {
                                        // This branch keeps the old From date when the user answers
                                        // No, and raises a change so a bound picker shows it again.
                                        Set(() => FromDate, ref _fromDate, _fromDate);
                                        RaisePropertyChanged(() => FromDate);
                                    }

                                    RaiseCommandChanges();
                                }
                            }
                        );
                    }
                    else if (value.Value > _toDate.Value)
                    {
                        // From is stored first so that the later ToDate = null goes through the
                        // setter's null branch and simply clears To.
                        Set(() => FromDate, ref _fromDate, value);
                        ToDate = null;
                        RaiseCommandChanges();
                        VMService.DialogService.AlertOnUI(MessageType.Information,
                            "To date should be greater than from date.");
                    }
                    else
                    {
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
            get => _toDate;
            set
            {
                if (value.HasValue && _fromDate.HasValue)
                {
                    // The mirror image of FromDate: Jan 10 plus two months is Mar 10, so a To of
                    // Mar 25 asks, and Yes moves From to Jan 25.
                    if (_fromDate.Value.AddMonths(2) <= value.Value)
                    {
                        VMService.DialogService.Confirm(new DialogParameters
                            {
                                Content =
                                    $"Batch requests can be searched within range of 2 months. Changing 'To date' will affect 'From date'. Are you sure you want to continue?",
                                OkButtonContent = "Yes",
                                CancelButtonContent = "No",
                                Closed = result =>
                                {
                                    if (result.HasValue && result.Value)
                                    {
                                        Set(() => ToDate, ref _toDate, value);
                                        // Written to the field for the same reason as in FromDate,
                                        // so that FromDate's range check and prompt are skipped.
                                        _fromDate = value.Value.AddMonths(-2);
                                        RaisePropertyChanged(() => FromDate);
                                    }
                                    else
                                    {
                                        // Set ignores an unchanged value, so the following
                                        // explicit notification is what makes a bound picker show
                                        // the kept To date again.
                                        Set(() => ToDate, ref _toDate, _toDate);
                                        RaisePropertyChanged(() => ToDate);
                                    }

                                    RaiseCommandChanges();
                                }
                            }
                        );
                    }
                    else if (value.Value < _fromDate.Value)
                    {
                        Set(() => ToDate, ref _toDate, value);
                        // Runs through the FromDate setter; with a null value it takes the plain
                        // branch and only clears From.
                        FromDate = null;
                        RaiseCommandChanges();
                        VMService.DialogService.AlertOnUI(MessageType.Information,
                            "From date should be less than to date.");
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
            get => _batchNo;
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // Decided before the value is stored, so a search always follows the latest
                    // BatchNo: any non-empty text, even whitespace, selects the batch-number
                    // search.
                    IsBatchSearched = true;
                }
                else
                {
                    IsBatchSearched = false;
                }

                Set(() => BatchNo, ref _batchNo, value);
                RaiseCommandChanges();
            }
        }


        public List<InvoiceTaskBatchResponseViewModel> BatchList
        {
            get => _batchList;
            set => Set(() => BatchList, ref _batchList, value);
        }

        /// <summary>
        /// Created lazily on first access; Cleanup nulls the field, so a later access builds a new
        /// command.
        /// </summary>
        public RelayCommand SearchCommand => _searchCommand ??
                                             (_searchCommand = new RelayCommand(Search, CanSearch));

        public RelayCommand<object> ShowIssueSummaryCommand => _showIssueSummaryCommand ??
                                                               (_showIssueSummaryCommand =
                                                                   new RelayCommand<object>(
                                                                       NavigateToIssueSummaryDialog));

        /// <summary>
        /// Default Constructor
        /// </summary>
        public BatchProcessingDialogViewModel() : base("Issue Batch Processing", "Issue Batch Processing", null)
        {
            // Only the designer gets this sample company and batch number, plus an immediate
            // search to fill the preview.
            if (IsInDesignMode)
            {
                BatchNo = "123456";
                AccountingCompanyID = "12";
                AccountingCompanyName = "ABC XYZ";
                Search();
            }

            // Any InvoiceTaskBatchResponse message sent while this instance is registered reloads
            // the list; Cleanup unregisters it.
            Messenger.Default.Register<InvoiceTaskBatchResponse>(this, RefreshAfterReIssue);
        }

        public override async Task RefreshAsync(object parameter)
        {
            // Writes the fields directly so the setters' checks and prompts do not fire. Example:
            // on a day in May the range runs from May 1 00:00 to that day at 23:59:59.
            _fromDate = new DateTime(DateTime.Now.Year, DateTime.Now.Date.Month, 1);
            _toDate = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            RaisePropertyChanged(() => FromDate);
            RaisePropertyChanged(() => ToDate);

            // Expects a dictionary holding the keys AccountingCompanyId and AccountingCompanyName;
            // a null parameter keeps the current company.
            if (parameter != null)
            {
                var inputParameter = parameter as Dictionary<string, object>;
                AccountingCompanyID = (string) inputParameter["AccountingCompanyId"];
                AccountingCompanyName = (string) inputParameter["AccountingCompanyName"];
            }

            BatchList = await BindBatchList();
        }

        /// <summary>
        /// Lets bound controls recheck whether Search can run; the date and batch number setters
        /// call this after each change.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            SearchCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        private async void RefreshAfterReIssue(InvoiceTaskBatchResponse invoiceResponse)
        {
            // && binds tighter than ||, so this reloads when both dates are set or a batch number
            // is given, the same test Search uses.
            if (FromDate != null && ToDate != null || !string.IsNullOrEmpty(BatchNo))
                BatchList = await BindBatchList();
        }

        private bool CanNavigate(object parameter)
        {
            // Also stamps the current company id on the row before it is passed on to the summary
            // dialog.
            var taskBatchRequest = parameter as InvoiceTaskBatchResponseViewModel;
            if (taskBatchRequest != null)
                taskBatchRequest.AccountingCompanyId = AccountingCompanyID;
            // The status is compared with the description text of the in-progress value, not with
            // the enum itself.
            return taskBatchRequest != null &&
                   taskBatchRequest.BatchStatus !=
                   EnumsHelper.GetDescription(IssueBatchStatusMaster.InProgress);
        }

        private void NavigateToIssueSummaryDialog(object parameter)
        {
            if (CanNavigate(parameter))
                VMService.ModuleNavigationService.SalesInvoicing.IssueInvoiceSummaryDialog(NavigationContext,
                    parameter);
            else
                VMService.DialogService.AlertOnUI(MessageType.Information,
                    "Cannot navigate In-Progress sales invoice issue batch.");
        }

        /// <summary>
        /// Always true, so the Search button stays enabled and Search itself reports missing
        /// criteria.
        /// </summary>
        private bool CanSearch()
        {
            return true;
        }

        private async void Search()
        {
            if (FromDate != null && ToDate != null || !string.IsNullOrEmpty(BatchNo))
            {
                BatchList = await BindBatchList();
                RaisePropertyChanged(() => BatchList);
            }
            else
                VMService.DialogService.AlertOnUI(MessageType.Information,
                    "Please provide either 'Batch No' or 'From Date' and 'To Date' to search records.");
        }

        /// <summary>
        /// Produces the rows for BatchList. An empty list is returned when the service returns null
        /// or nothing, and also when the call is cancelled.
        /// </summary>
        private async Task<List<InvoiceTaskBatchResponseViewModel>> BindBatchList()
        {
            var taskList = new List<InvoiceTaskBatchResponseViewModel>();

            // A fresh token is taken for this call after the current one is released.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            var batchSearchRequest = new TaskBatchSearchRequest()
            {
                AccountingCompanyId = AccountingCompanyID
            };
            if (IsBatchSearched)
            {
                // Only the trimmed batch number and the company go out, and the date range is left
                // unset.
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
                // Paired with RemoveIsBusy in the finally block, so the busy indicator is cleared
                // whether the call succeeds, is cancelled or throws.
                AddIsBusy();
                result = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceTaskBatchByCoyId(
                    batchSearchRequest, token);

                if (result != null && result.Any())
                {
                    // Each row view model wraps one service result and receives this dialog's
                    // NavigationContext.
                    taskList = result.Select(x => new InvoiceTaskBatchResponseViewModel(x, NavigationContext))
                        .ToList();
                    taskList.ForEach(x => { RaisePropertyChanged(() => x.InvoiceSuccessStatus); });
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            return taskList;
        }

        public override void Cleanup()
        {
            // Stops re-issue messages from reloading a dialog that is being torn down.
            Messenger.Default.Unregister<InvoiceTaskBatchResponse>(this, RefreshAfterReIssue);
            if (_batchList != null)
            {
                // Each row is cleaned up before the list is cleared and dropped.
                _batchList.ForEach(x => x.Cleanup());
                _batchList.Clear();
                _batchList = null;
            }

            _showIssueSummaryCommand = null;
            _searchCommand = null;
            base.Cleanup();
        }
    }
}
