using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.FinanceBatchJob
{
    /// <summary>
    /// This class is the view model for the finance batch job detail dialog
    /// </summary>
    public class FinanceBatchDetailDialogViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Private variable to hold failure report count
        /// </summary>
        private int _reportFailedCount;

        /// <summary>
        /// Private variable to hold successful detail list
        /// </summary>
        private List<FinanceBatchDetailResponseViewModel> _successfulList;

        /// <summary>
        /// Private variable to hold failed detail list
        /// </summary>
        private List<FinanceBatchDetailResponseViewModel> _failedList;

        /// <summary>
        /// Private variable to hold selected batch
        /// </summary>
        private FinanceBatchResponseViewModel _selectedBatch;

        /// <summary>
        /// Private variable to hold the tab header which represents the query result
        /// </summary>
        private string _failedTabHeader;

        /// <summary>
        /// Private variable to hold the tab header which represents the query result
        /// </summary>
        private string _successfulTabHeader;

        /// <summary>
        /// Private variable to hold the tab indentification value
        /// </summary>
        private bool _isSuccessful;

        /// <summary>
        /// Private variable to hold the destination tab's command
        /// </summary>
        private RelayCommand _failedTabCommand;

        /// <summary>
        /// Private variable to hold the destination tab's command
        /// </summary>
        private RelayCommand _successfulTabCommand;

        /// <summary>
        /// Private variable to hold command to print the selected accrual prints
        /// </summary>
        private RelayCommand<FinanceBatchDetailResponseViewModel> _printCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Property to hold successful detail list
        /// </summary>
        public List<FinanceBatchDetailResponseViewModel> SuccessfulList
        {
            get { return _successfulList; }
            set { Set(() => SuccessfulList, ref _successfulList, value); }
        }

        /// <summary>
        /// Property to hold failed detail list
        /// </summary>
        public List<FinanceBatchDetailResponseViewModel> FailedList
        {
            get { return _failedList; }
            set { Set(() => FailedList, ref _failedList, value); }
        }

        /// <summary>
        /// Property to hold selected batch 
        /// </summary>
        public FinanceBatchResponseViewModel SelectedBatch
        {
            get { return _selectedBatch; }
            set { Set(() => SelectedBatch, ref _selectedBatch, value); }
        }

        /// <summary>
        /// Property to represent the tab header which represents the query result
        /// </summary>
        public string FailedTabHeader
        {
            get { return _failedTabHeader; }
            set { Set(() => FailedTabHeader, ref _failedTabHeader, value); }
        }

        /// <summary>
        /// Property to represent the tab header which represents the query result
        /// </summary>
        public string SuccessfulTabHeader
        {
            get { return _successfulTabHeader; }
            set { Set(() => SuccessfulTabHeader, ref _successfulTabHeader, value); }
        }

        /// <summary>
        /// Property to represent the destination tab's identifier value
        /// </summary>
        public bool IsSuccessful
        {
            get { return _isSuccessful; }
            set { Set(() => IsSuccessful, ref _isSuccessful, value); }
        }

        /// <summary>
        /// Property to hold the destination tab's command
        /// </summary>
        public RelayCommand FailedTabCommand
        {
            get { return _failedTabCommand ?? (_failedTabCommand = new RelayCommand(SetActionsForFailed)); }
        }

        /// <summary>
        /// Property to hold the destination tab's command
        /// </summary>
        public RelayCommand SuccessfulTabCommand
        {
            get { return _successfulTabCommand ?? (_successfulTabCommand = new RelayCommand(SetActionsForSuccess)); }
        }

        /// <summary>
        /// Property to hold command to print the selected accrual prints
        /// </summary>
        public RelayCommand<FinanceBatchDetailResponseViewModel> PrintCommand
        {
            get { return _printCommand ?? (_printCommand = new RelayCommand<FinanceBatchDetailResponseViewModel>(Print)); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Base view constructor
        /// </summary>
        public FinanceBatchDetailDialogViewModel() : base("Detail Summary", "Detail Summary", null)
        {
            IsSuccessful = true;
            SuccessfulTabHeader = "Successful";
            FailedTabHeader = "Failed";
        }

        #endregion

        #region Refresh Method

        /// <summary>
        /// Base Refresh Method
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> parameterDictionary = parameter as Dictionary<string, object>;
                // The dictionary must carry a "SelectedItem" entry of
                // FinanceBatchResponseViewModel; the cast throws if the parameter is not a
                // dictionary or the key is absent.
                SelectedBatch = (FinanceBatchResponseViewModel)parameterDictionary["SelectedItem"];

                // Details load only when a parameter is passed, so a refresh without one keeps the
                // previous lists and headers.
                await GetBatchDetailsById();
            }

            // The base refresh runs after the detail load has finished, so it sees the lists
            // already filled.
            await base.RefreshAsync(parameter);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Method to get batch details
        /// </summary>
        private async Task GetBatchDetailsById()
        {
            // Both lists are emptied and nulled before the request, so an empty or failed response
            // leaves no rows from an earlier batch on screen.
            if (FailedList != null)
            {
                FailedList.Clear();
                FailedList = null;
            }
            if (SuccessfulList != null)
            {
                SuccessfulList.Clear();
                SuccessfulList = null;
            }

            AddIsBusy();
            // Releasing the previous token before creating a new one lets a newer load supersede a
            // slower one still running.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                List<FinanceBatchDetailResponse> batchList = await VMService.DataService.SSFinanceAPI.GetFinanceBatchDetailList(SelectedBatch.BatchProcessId, token);

                if (batchList != null && batchList.Any())
                {
                    // Failed items are those whose StatusId matches the Failed key; every other
                    // status, including any pending or in-progress value, falls into the
                    // successful list.
                    FailedList = batchList.Where(x => x.StatusId == EnumsHelper.GetKeyValue(IssueBatchStatusMaster.Failed))
                                .Select(x => new FinanceBatchDetailResponseViewModel(x, NavigationContext)).ToList();

                    // Except compares the original response entities, so it relies on each
                    // wrapper's Entity being the same object taken from batchList. Duplicate
                    // entries are also collapsed by Except, so the successful count can be smaller
                    // than the number of non-failed rows.
                    SuccessfulList = batchList.Except(FailedList.Select(x => x.Entity).ToList()).
                               Select(y => new FinanceBatchDetailResponseViewModel(y, NavigationContext)).ToList();
                }

                // The failed tab opens first whenever there is at least one failure, so errors are
                // shown before successes; the successful tab opens only when nothing failed.
                if (FailedList != null && FailedList.Any())
                {
                    RaisePropertyChanged(() => FailedList);
                    SetActionsForFailed();
                }
                else if (SuccessfulList != null && SuccessfulList.Any())
                {
                    // When both lists are empty, neither branch runs and the headers stay without
                    // counts.
                    RaisePropertyChanged(() => SuccessfulList);
                    SetActionsForSuccess();
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // The busy counter is released on every path, including cancellation, so the
                // dialog never stays locked after a superseded request.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Method to set header and actions for success tab
        /// </summary>
        private void SetActionsForSuccess()
        {
            // Only the active tab's header shows a count, e.g. "Successful (12)" with "Failed"
            // bare; switching tabs moves the count to the other header.
            IsSuccessful = true;
            SuccessfulTabHeader = String.Format("Successful ({0})", SuccessfulList != null ? SuccessfulList.Count : 0);
            FailedTabHeader = "Failed";
        }

        /// <summary>
        /// Method to set header and actions for failed tab
        /// </summary>
        private void SetActionsForFailed()
        {
            IsSuccessful = false;
            FailedTabHeader = String.Format("Failed ({0})", FailedList != null ? FailedList.Count : 0);
            SuccessfulTabHeader = "Successful";
        }

        /// <summary>
        /// Method to view accrual print
        /// </summary>
        private async void Print(FinanceBatchDetailResponseViewModel selectedItem)
        {
            // An item can have up to three print documents, one each for received orders,
            // not-received orders and invoices; blank identifiers are skipped.
            List<EvraTo.Contracts.Custom.Accounts.AccrualProcessResponse> accrualPrints = new List<Contracts.Custom.Accounts.AccrualProcessResponse>();
            if (selectedItem != null && selectedItem.Entity != null)
            {
                if (!string.IsNullOrWhiteSpace(selectedItem.Entity.ReceivedOrdAccrualPrintId))
                {
                    accrualPrints.Add(new Contracts.Custom.Accounts.AccrualProcessResponse
                    {
                        AccrualPrintIdentifier = selectedItem.Entity.ReceivedOrdAccrualPrintId,
                        PrintType = AccrualPrintType.Received
                    });
                }

                if (!string.IsNullOrWhiteSpace(selectedItem.Entity.NotReceivedOrdAccrualPrintId))
                {
                    accrualPrints.Add(new Contracts.Custom.Accounts.AccrualProcessResponse
                    {
                        AccrualPrintIdentifier = selectedItem.Entity.NotReceivedOrdAccrualPrintId,
                        PrintType = AccrualPrintType.NotReceived
                    });
                }

                if (!string.IsNullOrWhiteSpace(selectedItem.Entity.InvAccrualPrintId))
                {
                    accrualPrints.Add(new Contracts.Custom.Accounts.AccrualProcessResponse
                    {
                        AccrualPrintIdentifier = selectedItem.Entity.InvAccrualPrintId,
                        PrintType = AccrualPrintType.Invoice
                    });
                }
            }

            if (accrualPrints != null && accrualPrints.Any())
            {
                // Print is async void, so an exception raised while downloading is caught here
                // because it cannot be returned to the command.
                try
                {
                    await PrintReport(accrualPrints, false, GetCurrentCancellationToken());
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Method to send custom queue request messenger
        /// </summary>
        private void SendRequestMessenger(string reportRequestId)
        {
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<Framework.Common.Messaging.EntityChangedMessage<CustomQueueRequest>>(new Framework.Common.Messaging.EntityChangedMessage<CustomQueueRequest>(new CustomQueueRequest()
            {
                RequestId = reportRequestId,
                OpenDownloadedFile = true,
                ShowFileDownloadedMessage = true,
                SuccessMessage = "Report generated successfully."
            }, Framework.Common.Messaging.ChangeTypes.Created, NavigationContext.ID));
        }

        /// <summary>
        /// Method to get and print the report
        /// </summary>
        private async Task PrintReport(List<EvraTo.Contracts.Custom.Accounts.AccrualProcessResponse> accrualPrints, bool isExport, System.Threading.CancellationToken token)
        {
            if (accrualPrints != null && accrualPrints.Any())
            {
                // Documents are downloaded and opened one at a time in the order received,
                // not-received, invoice; each opens in its own viewer as soon as it arrives.
                foreach (var print in accrualPrints)
                {
                    if (print != null && !string.IsNullOrWhiteSpace(print.AccrualPrintIdentifier))
                    {
                        // The busy counter is raised per document and released in finally, so a
                        // cancelled or failed download does not leave the busy state set for the
                        // rest.
                        AddIsBusy();
                        try
                        {
                            string path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocumentByMatchedId(
                                    new EvraTo.Framework.Common.Model.DocumentAPI.DownloadDocumentRequest() { MatchedId = print.AccrualPrintIdentifier, EtxId = "GLAS00000235" }, null, GetCurrentCancellationToken());

                            // Process.Start opens the file with the shell's default program for
                            // its extension, and runs only when the returned path exists on disk.
                            if (!string.IsNullOrWhiteSpace(path) && System.IO.File.Exists(path))
                            {
                                System.Diagnostics.Process.Start(path);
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
            // The backing fields are cleared directly so that no change notifications are raised
            // while the view model is being torn down.
            if (_failedList != null)
            {
                _failedList.Clear();
                _failedList = null;
            }

            if (_successfulList != null)
            {
                _successfulList.Clear();
                _successfulList = null;
            }

            _failedTabCommand = null;
            _successfulTabCommand = null;
            _printCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
