/*
 * Drives a dialog that lists finance batch jobs, filtered by process type, a date range and a
 * batch number. RefreshAsync reads an optional title and process type from the navigation
 * dictionary, sets a default window from the first day of the month two months back to 90 days
 * later, and loads batches. The FromDate and ToDate setters keep the two dates in order and no
 * more than 90 days apart, asking before they move the other end. SearchCommand reruns the query,
 * and BatchDetaiilCommand opens the detail dialog for a batch that is not in progress.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.FinanceBatchJob
{
    /// <summary>
    /// This class is the view model for the finance batch job status dialog
    /// </summary>
    public class FinanceBatchStatusDialogViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Private variable to hold process type
        /// </summary>
        private string _processTypeId;

        /// <summary>
        /// Private variable to hold from date
        /// </summary>
        private DateTime? _fromDate;

        /// <summary>
        /// Private variable to hold to date
        /// </summary>
        private DateTime? _toDate;
        
        /// <summary>
        /// Private variable to hold batch number
        /// </summary>
        private string _batchNumber;

        /// <summary>
        /// Private variable to hold batch list
        /// </summary>
        private List<FinanceBatchResponseViewModel> _batchList;

        /// <summary>
        /// Private variable to hold request date title
        /// </summary>
        private string _requestDateTitle;

        /// <summary>
        /// Private variable to hold search finance batch
        /// </summary>
        private RelayCommand _searchCommand;

        /// <summary>
        /// Private variable to hold batch detail dialog
        /// </summary>
        private RelayCommand<FinanceBatchResponseViewModel> _batchDetaiilCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Property to hold from date
        /// </summary>
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                // Range checks run only when both the new from date and the stored to date exist;
                // otherwise the value is simply stored.
                if (value.HasValue && _toDate.HasValue)
                {
                    // Example: with To = 30 Jun and a new From of 1 Mar, 1 Mar + 90 days is 30
                    // May, which is before 30 Jun, so the window is too wide and the user is asked
                    // to confirm.
                    if (value.Value.AddDays(90) < _toDate.Value)
                    {
                        // Nothing is stored until the confirm dialog closes; the Closed callback
                        // runs later, so _fromDate keeps its old value while the dialog is open.
                        VMService.DialogService.Confirm(new DialogParameters()
                        {
                            Content = string.Format("Batch requests can be searched within range of {0} months. Changing 'From date' will affect 'To date'. Are you sure you want to continue?", 3),
                            OkButtonContent = "Yes",
                            CancelButtonContent = "No",
                            Closed = new Action<bool?>((result) =>
                            {
                                if (result.HasValue && result.Value)
                                {
                                    // On Yes the new from date is stored.
                                    Set(() => FromDate, ref _fromDate, value);

                                    // The to date is moved to exactly 90 days after the new from
                                    // date. Writing the field directly skips the ToDate setter's
                                    // checks and dialogs, so the change notification is raised by
                                    // hand on the next line.
                                    _toDate = value.Value.AddDays(90);
                                    RaisePropertyChanged(() => ToDate);
                                }
                                else
                                {
                                    // On No, the field keeps its value and a change is raised so a
                                    // bound picker shows the kept date again.
                                    Set(() => FromDate, ref _fromDate, _fromDate);
                                    RaisePropertyChanged(() => FromDate);
                                }
                            }),
                        });
                    }
                    else if (value.Value > _toDate.Value)
                    {
                        // A from date later than the to date is kept, and the to date is cleared
                        // instead; setting ToDate to null goes through its setter, which stores
                        // null without checks.
                        Set(() => FromDate, ref _fromDate, value);
                        ToDate = null;
                        VMService.DialogService.AlertOnUI(MessageType.Error, "To date should be greater than from date.");
                    }
                    else
                    {
                        Set(() => FromDate, ref _fromDate, value);
                    }
                }
                else
                {
                    // With either date missing there is no range to check.
                    Set(() => FromDate, ref _fromDate, value);
                }
            }
        }

        /// <summary>
        /// Property to hold to date
        /// </summary>
        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                if (value.HasValue && _fromDate.HasValue)
                {
                    // Mirror of the from date check. Example: From = 1 Mar and a new To of 30 Jun
                    // gives 1 Mar + 90 days = 30 May, which is before 30 Jun, so the user must
                    // confirm.
                    if (_fromDate.Value.AddDays(90) < value.Value)
                    {
                        VMService.DialogService.Confirm(new DialogParameters()
                        {
                            Content = string.Format("Batch requests can be searched within range of {0} months. Changing 'To date' will affect 'From date'. Are you sure you want to continue?", 3),
                            OkButtonContent = "Yes",
                            CancelButtonContent = "No",
                            Closed = new Action<bool?>((result) =>
                            {
                                if (result.HasValue && result.Value)
                                {
                                    Set(() => ToDate, ref _toDate, value);

                                    // On Yes the from date moves to 90 days before the new to
                                    // date. It is written through the field, which skips the
                                    // FromDate setter's checks, and the notification is raised by
                                    // hand.
                                    _fromDate = value.Value.AddDays(-90);
                                    RaisePropertyChanged(() => FromDate);
                                }
                                else
                                {
                                    // Set with the unchanged value raises no notification, so the
                                    // explicit RaisePropertyChanged that follows makes a bound
                                    // picker show the kept date again.
                                    Set(() => ToDate, ref _toDate, _toDate);
                                    RaisePropertyChanged(() => ToDate);
                                }
                            }),
                        });
                    }
                    else if (value.Value < _fromDate.Value)
                    {
                        Set(() => ToDate, ref _toDate, value);
                        // A to date earlier than the from date is kept and the from date is
                        // cleared; the FromDate setter stores null without checks.
                        FromDate = null;
                        VMService.DialogService.AlertOnUI(MessageType.Error, "From date should be less than or equal to To date");
                    }
                    else
                    {
                        Set(() => ToDate, ref _toDate, value);
                    }
                }
                else
                {
                    Set(() => ToDate, ref _toDate, value);
                }
            }
        }

        /// <summary>
        /// Property to hold batch number
        /// </summary>
        public string BatchNumber
        {
            get { return _batchNumber; }
            set { Set(() => BatchNumber, ref _batchNumber, value); }
        }

        /// <summary>
        /// Property to hold batch list
        /// </summary>
        public List<FinanceBatchResponseViewModel> BatchList
        {
            get { return _batchList; }
            set { Set(() => BatchList, ref _batchList, value); }
        }

        /// <summary>
        /// Property to hold request date title
        /// </summary>
        public string RequestDateTitle
        {
            get { return _requestDateTitle; }
            set { Set(() => RequestDateTitle, ref _requestDateTitle, value); }
        }

        /// <summary>
        /// Property to hold search finance batch
        /// </summary>
        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search)); }
        }

        /// <summary>
        /// Property to hold batch detail dialog
        /// </summary>
        public RelayCommand<FinanceBatchResponseViewModel> BatchDetaiilCommand
        {
            get { return _batchDetaiilCommand ?? (_batchDetaiilCommand = new RelayCommand<FinanceBatchResponseViewModel>(BatchDetaiilDialog)); }
        }

        #endregion

        #region Refresh Method

        /// <summary>
        /// Base Refresh Method
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Both dictionary keys are optional. A missing key leaves the earlier Title or process
            // type unchanged, and a non-dictionary parameter is ignored.
            if (parameter != null)
            {
                Dictionary<string, object> parameterDictionary = parameter as Dictionary<string, object>;
                if (parameterDictionary != null)
                {
                    if (parameterDictionary.ContainsKey("Title"))
                    {
                        this.Title = ((string)parameterDictionary["Title"]);
                    }
                    if (parameterDictionary.ContainsKey("ProcessType"))
                    {
                        _processTypeId = ((string)parameterDictionary["ProcessType"]);
                    }
                }
            }

            // The request date column title is set only for the accrual process type; for other
            // types RequestDateTitle keeps its previous value.
            if (EnumsHelper.GetKeyValue(BatchProcessType.Accrual) == _processTypeId)
            {
                RequestDateTitle = "ACCRUAL DATE";
            }

            // Every refresh resets the window. Example: on 15 May, From = 1 Mar and To = 1 Mar +
            // 90 days = 30 May. The fields are written directly so the setters' confirm dialogs do
            // not fire, and both notifications are raised afterwards.
            _fromDate = new DateTime(DateTime.Now.Year, DateTime.Now.Date.Month, 1).AddMonths(-2);
            _toDate = _fromDate.Value.AddDays(90);
            RaisePropertyChanged(() => FromDate);
            RaisePropertyChanged(() => ToDate);

            await GetBatchList();

            await base.RefreshAsync(parameter);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Method to get batch list
        /// </summary>
        private async Task GetBatchList()
        {
            // Earlier results are dropped before the query, so the view shows no rows while
            // loading, and no rows at all if the query returns nothing.
            if (BatchList != null)
            {
                BatchList.Clear();
                BatchList = null;
            }

            // The previous token is released and a new one created, and that token is passed to
            // this query.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            FinanceBatchRequest searchRequest = new FinanceBatchRequest()
            {
                BatchProcessType = _processTypeId
            };

            // The date filter is sent only when both dates are present. Building a new DateTime
            // from year, month and day drops any time of day.
            if (FromDate.HasValue && ToDate.HasValue)
            {
                searchRequest.FromDate = new DateTime(FromDate.Value.Year, FromDate.Value.Month, FromDate.Value.Day);
                searchRequest.ToDate = new DateTime(ToDate.Value.Year, ToDate.Value.Month, ToDate.Value.Day);
            }

            // The batch number is sent only when it is non-empty, and it can be combined with the
            // date filter.
            if (!string.IsNullOrEmpty(BatchNumber))
            {
                searchRequest.BatchProcessId = BatchNumber;
            }

            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state is
            // undone on success, on cancellation and on any other exception.
            AddIsBusy();
            try
            {
                List<FinanceBatchResponse> batchList = await VMService.DataService.SSFinanceAPI.GetFinanceBatchList(searchRequest, token);

                // A null or empty result leaves BatchList null.
                if (batchList != null && batchList.Any())
                {
                    BatchList = new List<FinanceBatchResponseViewModel>(batchList.Select(x => new FinanceBatchResponseViewModel(x, NavigationContext)));
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Method to search batch requests
        /// </summary>
        private async void Search()
        {
            // A query needs either a batch number or both dates. Search is async void, so an
            // exception from GetBatchList other than cancellation is not caught here.
            if((FromDate.HasValue && ToDate.HasValue) || !string.IsNullOrEmpty(BatchNumber))
            {
                await GetBatchList();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Please provide either 'Batch No' or 'From Date' and 'To Date' to search records.");
            }
        }

        /// <summary>
        /// Method to show batch detail dialog
        /// </summary>
        private void BatchDetaiilDialog(FinanceBatchResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.BatchProcessId))
                {
                    // The status text is compared with the description of the in-progress status,
                    // so batches still running cannot be opened.
                    if(selectedItem.BatchStatus != EnumsHelper.GetDescription(IssueBatchStatusMaster.InProgress))
                    {
                        // The detail dialog's RefreshAsync reads the batch from the "SelectedItem"
                        // key, so the key must match.
                        Dictionary<string, object> batchParameters = new Dictionary<string, object>()
                            {
                                { "SelectedItem", selectedItem }
                            };
                        VMService.ModuleNavigationService.Common.FinanceBatchDetailDialog(NavigationContext, batchParameters);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot navigate In-Progress accrual batch.");
                    }
                }
            }
        }

        #endregion

        #region Clean up

        /// <summary>
        /// Override clean up
        /// </summary>
        public override void Cleanup()
        {
            // The list is cleared and dropped, and the commands are reset to null, so the property
            // getters would build them again if they were read after cleanup.
            if (_batchList != null)
            {
                _batchList.Clear();
                _batchList = null;
            }

            _searchCommand = null;
            _batchDetaiilCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
