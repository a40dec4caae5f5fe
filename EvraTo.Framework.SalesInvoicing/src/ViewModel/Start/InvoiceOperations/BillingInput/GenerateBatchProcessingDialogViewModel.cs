/*
 * View model for a dialog that searches invoice-generation batches of one accounting company,
 * either by batch number or by a date range. RefreshAsync fills in a default range and the company
 * from the navigation parameter, then loads the list. After that, Search and RefreshAction reload
 * it through BindBatchList. Entering a batch number sets IsBatchSearched, which makes
 * BindBatchList query by that number and ignore the dates. The FromDate and ToDate setters hold
 * the range to under two months. When a new date would reach that limit, a confirmation dialog is
 * shown and the value is stored only in its callback. Opening a row goes to the issue summary
 * dialog, except for batches that are still in progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.BillingInput
{
    public class GenerateBatchProcessingDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Set from the navigation parameter in RefreshAsync and sent as CoyId on every batch
        /// request.
        /// </summary>
        private string _accountingCompanyID;
        private string _accountingCompanyName;
        /// <summary>
        /// True while BatchNo is non-empty. It is kept in step by the BatchNo setter and chooses
        /// the batch-number query in BindBatchList.
        /// </summary>
        private bool _isBatchSearched;

        private DateTime? _fromDate;
        private DateTime? _toDate;
        private string _batchNo;
        private List<HOBBatchHdrDetails> _batchList;

        private RelayCommand _searchCommand;
        private RelayCommand<VGridView> _refreshCommand;
        private RelayCommand<object> _showIssueSummaryCommand;

        #endregion

        #region Properties

        public string AccountingCompanyID
        {
            get { return this._accountingCompanyID; }
            private set
            {
                this.Set(() => AccountingCompanyID, ref this._accountingCompanyID, value);
            }
        }

        public string AccountingCompanyName
        {
            get { return this._accountingCompanyName; }
            private set
            {
                this.Set(() => AccountingCompanyName, ref this._accountingCompanyName, value);
            }
        }

        public bool IsBatchSearched
        {
            get { return _isBatchSearched; }
            set
            {
                this.Set(() => IsBatchSearched, ref _isBatchSearched, value);
            }
        }

        /// <summary>
        /// Changing the start date may move or clear the end date so that the two stay ordered and
        /// within the two-month window.
        /// </summary>
        public DateTime? FromDate
        {
            get { return this._fromDate; }
            set
            {
                if (value.HasValue && this._toDate.HasValue)
                {
                    // The range counts as too wide when start plus two months reaches the end. For
                    // example, 1 Jan to 1 Mar qualifies, since 1 Jan + 2 months = 1 Mar <= 1 Mar,
                    // while 1 Jan to 28 Feb does not.
                    if (value.Value.AddMonths(2) <= this._toDate.Value)
                    {
                        // Confirm does not block. The new date is applied only inside Closed, so
                        // until the user answers, FromDate still returns the old value.
                        this.VMService.DialogService.Confirm(new DialogParameters()
                        {
                            Content = "Batch requests can be searched within range of 2 months. Changing 'From date' will affect 'To date'. Are you sure you want to continue?",
                            OkButtonContent = "Yes",
                            CancelButtonContent = "No",
                            Closed = new Action<bool?>((result) =>
                            {
                                if (result.HasValue && result.Value)
                                {
                                    this.Set(() => FromDate, ref this._fromDate, value);
                                    // Writes the field and raises the notification by hand so the
                                    // ToDate setter is bypassed and its own two-month check and
                                    // dialog do not run again. For example, choosing 10 Jan makes
                                    // the end 10 Mar.
                                    this._toDate = value.Value.AddMonths(2);
                                    this.RaisePropertyChanged(() => ToDate);
                                }
                                else
                                {
                                    // On No or on closing the dialog, the previous start date is
                                    // kept.
                                    this.Set(() => FromDate, ref this._fromDate, this._fromDate);
                                }
                                this.RaiseCommandChanges();
                            })
                        });
                    }
                    else if (value.Value > this._toDate.Value)
                    {
                        this.Set(() => FromDate, ref this._fromDate, value);
                        // Goes through the ToDate setter with null, which takes its plain branch,
                        // so the start date just chosen is not disturbed.
                        this.ToDate = null;
                        this.RaiseCommandChanges();
                        this.VMService.DialogService.AlertOnUI(MessageType.Warning, "To date should be greater than from date.");
                    }
                    else
                    {
                        this.Set(() => FromDate, ref this._fromDate, value);
                        this.RaiseCommandChanges();
                    }
                }
                else
                {
                    this.Set(() => FromDate, ref this._fromDate, value);
                    this.RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Mirror of FromDate. Changing the end date may move the start date back or clear it.
        /// </summary>
        public DateTime? ToDate
        {
            get { return this._toDate; }
            set
            {
                if (value.HasValue && this._fromDate.HasValue)
                {
                    if (this._fromDate.Value.AddMonths(2) <= value.Value)
                    {
                        this.VMService.DialogService.Confirm(new DialogParameters()
                        {
                            Content = "Batch requests can be searched within range of 2 months. Changing 'To date' will affect 'From date'. Are you sure you want to continue?",
                            OkButtonContent = "Yes",
                            CancelButtonContent = "No",
                            Closed = new Action<bool?>((result) =>
                            {
                                if (result.HasValue && result.Value)
                                {
                                    this.Set(() => ToDate, ref this._toDate, value);
                                    // Field write plus manual notification, so the FromDate
                                    // setter's own checks are skipped. For example, an end of 31
                                    // May gives a start of 31 Mar.
                                    this._fromDate = value.Value.AddMonths(-2);
                                    this.RaisePropertyChanged(() => FromDate);
                                }
                                else
                                {
                                    this.Set(() => ToDate, ref this._toDate, this._toDate);
                                }
                                this.RaiseCommandChanges();
                            })
                        });

                    }
                    else if (value.Value < this._fromDate.Value)
                    {
                        this.Set(() => ToDate, ref this._toDate, value);
                        // Clears the start date through its setter. With a null value that setter
                        // only stores it and refreshes commands.
                        this.FromDate = null;
                        this.RaiseCommandChanges();
                        this.VMService.DialogService.AlertOnUI(MessageType.Warning, "From date should be less than to date.");
                    }
                    else
                    {
                        this.Set(() => ToDate, ref this._toDate, value);
                        this.RaiseCommandChanges();
                    }
                }
                else
                {
                    this.Set(() => ToDate, ref this._toDate, value);
                    this.RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// IsBatchSearched is updated before the number itself is stored. A null or empty value
        /// switches the search back to the date range.
        /// </summary>
        public string BatchNo
        {
            get { return _batchNo; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                    this.IsBatchSearched = true;
                else
                    this.IsBatchSearched = false;

                this.Set(() => BatchNo, ref this._batchNo, value);
                this.RaiseCommandChanges();
            }
        }

        public List<HOBBatchHdrDetails> BatchList
        {
            get { return _batchList; }
            set
            {
                this.Set(() => BatchList, ref this._batchList, value);
            }
        }

        #endregion

        #region Command

        /// <summary>
        /// CanSearch always allows execution, so missing input is reported by Search itself at run
        /// time.
        /// </summary>
        public RelayCommand SearchCommand {
            get
            {
                return this._searchCommand ?? (this._searchCommand = new RelayCommand(this.Search, this.CanSearch));
            } 
        }

        public RelayCommand<VGridView> RefreshCommand {
            get
            {
                return this._refreshCommand ?? (this._refreshCommand = new RelayCommand<VGridView>(this.RefreshAction));
            } 
        }

        public RelayCommand<object> ShowIssueSummaryCommand
        {
            get
            {
                return this._showIssueSummaryCommand ?? (this._showIssueSummaryCommand = new RelayCommand<object>(this.NavigateToIssueSummaryDialog));
            }
        }

        #endregion

        #region Constructors

        public GenerateBatchProcessingDialogViewModel() : base("Generate Invoice Batch Processing", "Generate Invoice Batch Processing", null)
        {
            // Sample values let the designer render the dialog. The batch number is enough for
            // Search to pass its input check and query.
            if(this.IsInDesignMode)
            {
                this.BatchNo = "123456";
                this.AccountingCompanyID = "12";
                this.AccountingCompanyName = "ABC XYZ";
                this.Search();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Default range is the first day of the current month at midnight up to the last second of
        /// today. For example, at any time on the 15th it spans the 1st 00:00:00 to the 15th
        /// 23:59:59.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // The fields are written directly so the range setters, with their dialogs and
            // two-month checks, are skipped during initialisation.
            this._fromDate = new DateTime(DateTime.Now.Year, DateTime.Now.Date.Month, 1);
            this._toDate = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            this.RaisePropertyChanged(() => FromDate);
            this.RaisePropertyChanged(() => ToDate);

            if (parameter != null)
            {
                // A non-null parameter is expected to be a string-keyed dictionary holding the
                // AccountingCompanyId and AccountingCompanyName entries.
                var inputParameter = parameter as Dictionary<string, object>;
                this.AccountingCompanyID = (string)inputParameter["AccountingCompanyId"];
                this.AccountingCompanyName = (string)inputParameter["AccountingCompanyName"];
            }

            this.BatchList = await BindBatchList();

        }

        /// <summary>
        /// Adds SearchCommand to the base command refresh, because every date and batch-number
        /// change ends up here.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (this.SearchCommand != null)
            {
                this.SearchCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private bool CanNavigate(object parameter)
        {
            var selectedItem = parameter as HOBBatchHdrDetails;

            // Only batches whose status text differs from the description of the InProgress status
            // can be opened. Null or non-batch parameters are refused as well.
            if (selectedItem != null && selectedItem.FnlBatchStatus != IssueBatchStatusMaster.InProgress.GetDescription())
                return true;

            return false;
        }

        private void NavigateToIssueSummaryDialog(object parameter)
        {
            if (this.CanNavigate(parameter))
            {
                this.VMService.ModuleNavigationService.SalesInvoicing.GenerateInvoiceSummaryDialog(this.NavigationContext, parameter);    
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot navigate In-Progress generate sales invoice batch.");
            }
        }

        private bool CanSearch()
        {
            return true;
        }

        private async void Search()
        {
            // A search needs either both dates or a batch number. One date alone is rejected with
            // a warning.
            if ((this.FromDate.HasValue && this.ToDate.HasValue) || !string.IsNullOrEmpty(this.BatchNo))
            {
                this.BatchList = await this.BindBatchList();
                this.RaisePropertyChanged(() => this.BatchList);
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Please provide either 'Batch No' or 'From Date' and 'To Date' to search records.");
            }
        }

        /// <summary>
        /// Clears every column filter of the grid, drops the batch number and reloads by date
        /// range.
        /// </summary>
        private async void RefreshAction(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                // Notifications are suspended while the columns are cleared so the filter
                // descriptors report one change rather than one per column.
                dataGrid.FilterDescriptors.SuspendNotifications();

                foreach (var column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }

                dataGrid.FilterDescriptors.ResumeNotifications();
            }
            // Going through the BatchNo setter also resets IsBatchSearched, so the reload below
            // queries by date range.
            this.BatchNo = null;
            this.BatchList = await this.BindBatchList();
            this.Refresh(this.BatchList);

        }

        private async Task<List<HOBBatchHdrDetails>> BindBatchList()
        {
            // A fresh cancellation token is obtained for every request.
            this.ReleaseCurrentCancelationToken();
            var token = this.GetCurrentCancellationToken();

            var batchSearchRequest = new HOBBatchHdrReq();
            batchSearchRequest.CoyId = this.AccountingCompanyID;

            if (this.IsBatchSearched)
            {
                // Trimmed so surrounding spaces in the entered number are not sent with the query.
                batchSearchRequest.TbrId = this.BatchNo.Trim();
            }
            else
            {
                // Date mode sends an empty batch id together with the current range. Either date
                // may still be null when called from RefreshAsync or RefreshAction.
                batchSearchRequest.TbrId = string.Empty;
                batchSearchRequest.StartDate = this.FromDate;
                batchSearchRequest.EndDate = this.ToDate;

            }

            // Stays empty if the request is cancelled, so callers receive an empty list rather
            // than an exception.
            var result = new List<HOBBatchHdrDetails>();

            try
            {
                // The busy counter is raised before the call and lowered in finally, so it is
                // released on success, cancellation or any other exception.
                this.AddIsBusy();
                result = await this.VMService.DataService.SSFinanceAPI.GetHOBBatchHdrDetails(batchSearchRequest, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }

            return result;
        }
        /// <summary>
        /// Empties and drops the list and releases the command instances before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if(this._batchList != null)
            {
                this._batchList.Clear();
                this._batchList = null;
            }
            this._searchCommand = null;
            this._refreshCommand = null;
            this._showIssueSummaryCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
