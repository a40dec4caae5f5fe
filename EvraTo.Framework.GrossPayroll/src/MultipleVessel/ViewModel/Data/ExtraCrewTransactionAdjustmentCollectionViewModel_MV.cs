/*
 * Edits the pay-scale adjustment rows of one extra-crew transaction header within a pay run, and
 * saves them in a single request. The first constructor loads the client's adjustment list itself.
 * The second receives that list from the caller, along with a crew name, a uniqueness switch and a
 * refresh callback, and it also creates the list that records deleted rows. Rows are created dated
 * today and selected, and unless uniqueness checks are skipped, each is flagged when another row
 * has the same PayScaleNameId. Saving sends the dirty rows plus deleted saved rows marked
 * cancelled. An empty server reply means success, and a non-empty reply lists pay scales the crew
 * already has.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.Services;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Contracts.Custom.GrossPayroll;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using System.Collections.ObjectModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data
{
    public class ExtraCrewTransactionAdjustmentCollectionViewModel_MV : BaseEditableCollection<ExtraCrewTransactionDetailViewModel>
    {
        #region Private Variables

        private List<ManualAdjustmentResponse> _adjustmentList;
        private string _clientId;
        private string _pecId;
        private string _payId;
        private bool _isFromPayrollProcessed;
        private Action _raiseCommandChangeAction;
        /// <summary>
        /// Called with true after a successful save, and with false after a duplicate reply or on
        /// leaving pay-scale edit mode.
        /// </summary>
        Action<bool> _refreshCrewSummaryAfterSave;
        string _crewFullName;
        /// <summary>
        /// When true, rows are created without the uniqueness callback and ValidateItem skips the
        /// PayScaleNameId check.
        /// </summary>
        bool _skipUniqueValidation;
        private bool _isEditPayScale;
        /// <summary>
        /// Holds deleted rows that already had a TransactionId so they can be sent as cancelled on
        /// save; only the second constructor creates it.
        /// </summary>
        private List<ExtraCrewTransactionDetailViewModel> _removesPayScales;

        private RelayCommand _personalisePayElementCommand;
        private RelayCommand _saveCommand;

        #endregion

        #region Public Properties

        public List<ManualAdjustmentResponse> AdjustmentList
        {
            get { return _adjustmentList; }
            set { Set(() => AdjustmentList, ref _adjustmentList, value); }
        }

        public bool IsEditPayScale
        {
            get { return _isEditPayScale; }
            set { Set(() => IsEditPayScale, ref _isEditPayScale, value); }
        }

        #endregion

        #region Commands

        public RelayCommand PersonalisePayElementCommand
        {
            get
            {
                // Created on first access and reused afterwards; it toggles IsEditPayScale through
                // EditPayScale.
                return _personalisePayElementCommand ?? (_personalisePayElementCommand = new RelayCommand(EditPayScale));
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // Enablement comes from CanSaveData and is re-evaluated whenever
                // RaiseCommandChanges runs.
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveData, CanSaveData));
            }
        }

        #endregion

        #region Constructor

        //CoreAPI Constructor
        public ExtraCrewTransactionAdjustmentCollectionViewModel_MV(INavigationContext navigationContext, Action raiseCommandChangeAction, string clientId, string pecId, string payId, PayrollStatus? status) : base(navigationContext)
        {
            _clientId = clientId;
            _pecId = pecId;
            _payId = payId;

            _raiseCommandChangeAction = raiseCommandChangeAction;

            // True for any status other than Processed, including a null status.
            _isFromPayrollProcessed = status == PayrollStatus.Processed ? false : true;

            IsEditPayScale = false;

            // Starts the fetch without waiting for it, because a constructor cannot await.
            GetAdjustmentList();
        }

        public ExtraCrewTransactionAdjustmentCollectionViewModel_MV(INavigationContext navigationContext, string clientId, string pecId, string payId, PayrollStatus? status, string crewFullName, bool skipUniqueValidation, Action<bool> refreshCrewSummaryAfterSave, List<ManualAdjustmentResponse> adjustmentList) : base(navigationContext)
        {
            _clientId = clientId;
            _pecId = pecId;
            _payId = payId;
            _isFromPayrollProcessed = status == PayrollStatus.Processed ? false : true;
            IsEditPayScale = false;
            _crewFullName = crewFullName;
            _skipUniqueValidation = skipUniqueValidation;
            _refreshCrewSummaryAfterSave = refreshCrewSummaryAfterSave;
            AdjustmentList = adjustmentList;
            _removesPayScales = new List<ExtraCrewTransactionDetailViewModel>();
        }

        #endregion

        #region Public Methods

        public async override Task RefreshItems(CancellationToken token)
        {

        }

        public override void SelectedItemsChanged(ObservableCollection<ExtraCrewTransactionDetailViewModel> selectedItems)
        {
            base.SelectedItemsChanged(selectedItems);
        }


        /// <summary>
        /// Any add or remove first notifies the host callback, then refreshes this collection's
        /// commands, and only then lets the base class handle the change.
        /// </summary>
        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (_raiseCommandChangeAction != null)
            {
                _raiseCommandChangeAction();
            }
            RaiseCommandChanges();
            base.OnCollectionChanged(e);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Both branches build a blank row dated today and make it the selection; only the second
        /// passes ValidatePayscaleItemType so the row can check itself for duplicate pay scales.
        /// </summary>
        public override object Create()
        {
            if (_skipUniqueValidation)
            {
                var itemAdd = new ExtraCrewTransactionDetailViewModel(new ExtraCrewTransactionDetail(), NavigationContext);
                itemAdd.FromDate = System.DateTime.Today;
                MarkSelectedItems(new ObservableCollection<ExtraCrewTransactionDetailViewModel>() { itemAdd });

                return itemAdd;
            }
            else
            {
                var itemAdd = new ExtraCrewTransactionDetailViewModel(new ExtraCrewTransactionDetail(), NavigationContext, ValidatePayscaleItemType);
                itemAdd.FromDate = System.DateTime.Today;
                MarkSelectedItems(new ObservableCollection<ExtraCrewTransactionDetailViewModel>() { itemAdd });

                return itemAdd;
            }
        }

        /// <summary>
        /// The row is cleaned up and deselected before the base class restores its old values.
        /// </summary>
        protected override void Cancel(ExtraCrewTransactionDetailViewModel item, IDictionary<string, object> oldValues)
        {
            item.Cleanup();
            SelectedItems.Remove(item);
            base.Cancel(item, oldValues);
        }

        /// <summary>
        /// Updates IsPayScaleItemUnique before the row's own Validate runs; a null item yields
        /// false.
        /// </summary>
        protected override bool ValidateItem(ExtraCrewTransactionDetailViewModel item, IDictionary<string, object> oldValues)
        {
            if (!_skipUniqueValidation)
            {
                ValidatePayscaleItemType(item);
            }
                  
            return item != null && item.Validate();
        }

        /// <summary>
        /// Only rows with a TransactionId are recorded for cancellation, while unsaved rows are
        /// simply dropped. AddIsDirty then marks the collection as changed after the removal.
        /// </summary>
        protected override void ExecuteDelete()
        {
            if (SelectedItem != null)
            {
                if (!string.IsNullOrEmpty(SelectedItem.TransactionId))
                {
                    _removesPayScales.Add(SelectedItem);
                }
                SelectedItem.Cleanup();
                Remove(SelectedItem);
                AddIsDirty();
            }
        }

        protected override bool CanDelete()
        {
            return !IsBusy && SelectedItem != null;
        }

        protected override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Counts the rows sharing the item's PayScaleNameId, which includes the item itself when
        /// it is in Items. With rows A, A, B, validating either A gives 2 and sets the flag false,
        /// and B gives 1 and sets it true. When Items is null or empty, or the item is null, the
        /// flag is left unchanged.
        /// </summary>
        public void ValidatePayscaleItemType(ExtraCrewTransactionDetailViewModel item)
        {
            if (Items != null && Items.Any() && item!=null)
            {
               var count = Items.Where(x=> x.PayScaleNameId == item.PayScaleNameId).Count();
               if(count > 1)
               {
                    item.IsPayScaleItemUnique = false;
               }
               else
               {
                    item.IsPayScaleItemUnique = true;
               }
            }
        }

        #endregion

        #region Private Methods

        private async void GetAdjustmentList()
        {
            await GetAdjustmentListAsync();
        }

        /// <summary>
        /// A blank client id skips the call. Any earlier fetch's token is released first, so a new
        /// fetch takes its place. A cancelled fetch leaves AdjustmentList as it was.
        /// </summary>
        private async Task GetAdjustmentListAsync()
        {
            if (!string.IsNullOrWhiteSpace(_clientId))
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                AddIsBusy();

                try
                {
                    AdjustmentList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetAdjustmentsByClientId(_clientId, true, token).ConfigureAwait(continueOnCapturedContext: true);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }
        }

        /// <summary>
        /// Leaving edit mode triggers a summary refresh with false; entering edit mode only sets
        /// the flag.
        /// </summary>
        private void EditPayScale()
        {
            if (IsEditPayScale)
            {
                IsEditPayScale = false;
                if (_refreshCrewSummaryAfterSave != null)
                {
                    _refreshCrewSummaryAfterSave(false);
                }
            }
            else
            {
                IsEditPayScale = true;
            }

        }

        private bool CanSaveData()
        {
            // Save is possible when at least one row is dirty or at least one saved row is waiting
            // to be cancelled.
            return Items != null && ((Items.Any(item => item.IsDirty)) || (_removesPayScales != null && _removesPayScales.Any()));
        }

        private async void SaveData()
        {
            // Repeats the CanSaveData check, because the command may be invoked without that check
            // being re-run.
            if (Items != null && ((Items.Any(item => item.IsDirty)) || (_removesPayScales != null && _removesPayScales.Any())))
            {

                // Only dirty rows are validated, and Any stops at the first invalid one; if any
                // fails, the save is skipped without a message.
                var isInvalid = Items.ToList().Where(item => item.IsDirty).ToList().Any(x => !x.Validate());
                if (isInvalid == false)
                {

                    await SaveDataAsync();
                }
            }
        }

        private async Task SaveDataAsync()
        {
            List<ExtraCrewTransactionDetail> entityList = new List<ExtraCrewTransactionDetail>();
            // Dirty rows go first, followed by the entities of deleted rows.
            entityList.AddRange(Items.Where(item => item.IsDirty).Select(x => x.Entity).ToList());

            // Each deleted row is flagged cancelled before its entity is added, so the request
            // tells the server to cancel it rather than save it.
            _removesPayScales.ForEach(item => item.IsMarkedCancelled = true);
            entityList.AddRange(_removesPayScales.Select(x => x.Entity).ToList());

            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            AddIsBusy();

            try
            {
                var request = new ExtraCrewAdjustmentDetails
                {
                    PayId = _payId,
                    ExtraCrewTranHeaderId = _pecId,
                    TransactionDetails = entityList

                };
                var result = await VMService.DataService.GrossPayrollServiceCoreAPI.SaveExtraCrewAdjustments_MV(request, token).ConfigureAwait(continueOnCapturedContext: true);

                // A null reply is treated as failure. An empty list means success: the
                // crew-summary and selected-extra-crew refresh messages are sent for this header.
                // A non-empty list names the pay scales that already exist.
                if (result != null)
                {
                    if (!result.Any())
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, string.Format("Adjustment for {0} have been updated successfully.", !string.IsNullOrWhiteSpace(_crewFullName) ? _crewFullName : ""));
                        Messenger.Default.Send<PayrollItemViewModel>(null, "RefreshAfterCrewSummaryChangeToken");
                        Messenger.Default.Send<List<string>>(new List<string>() { _pecId }, "RefreshSelectedExtraCrewsToken");
                        if (_refreshCrewSummaryAfterSave != null)
                        {
                            _refreshCrewSummaryAfterSave(true);
                        }
                    }
                    else
                    {
                        // Joins the returned names with a comma and space; for X and Y it gives
                        // "X, Y".
                        string adjustmentNames = string.Empty;
                        int count = 0;
                        foreach (var item in result)
                        {
                            var itemName = item.PayScaleName;
                            if (count == 0)
                            {
                                adjustmentNames += itemName;
                            }
                            else
                            {
                                adjustmentNames += ", " + itemName;
                            }
                            count++;
                        }
                        VMService.DialogService.Alert(string.Format("Following adjustment(s) are already added for this crew: \n {0}", adjustmentNames));
                        if (_refreshCrewSummaryAfterSave != null)
                        {
                            _refreshCrewSummaryAfterSave(false);
                        }
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Save operation failed. Please try again later.");
                }


            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Empties and drops both lists and releases the save command and both callbacks before the
        /// base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_adjustmentList != null)
            {
                _adjustmentList.Clear();
                _adjustmentList = null;
            }
            if (_removesPayScales != null)
            {
                _removesPayScales.Clear();
                _removesPayScales = null;
            }
            _saveCommand = null;
            _refreshCrewSummaryAfterSave = null;
            _raiseCommandChangeAction = null;
            base.Cleanup();
        }
        #endregion
    }
}
