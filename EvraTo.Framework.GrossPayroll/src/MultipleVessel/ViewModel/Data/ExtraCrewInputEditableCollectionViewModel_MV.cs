/*
 * Edits the extra crew transaction rows for one pay id, one extra crew header id and one crew
 * member. Each row gets its own copy of the pay scale items flagged as required for letter.
 * GetPayItemForPayElement loads those items once, and they act as the template that Create copies
 * into every new row. Removing a saved row queues it as a cancellation. Saving sends the dirty
 * rows and the queued cancellations in a single request, then reports success or already-added
 * adjustments and calls the summary refresh callback. TotalValue is recomputed whenever a row is
 * updated or removed.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data
{
    public class ExtraCrewInputEditableCollectionViewModel_MV : BaseEditableCollection<ExtraCrewTransactionDetailViewModel>
    {
        private string _payId;
        private string _pecId;
        private string _crewFullName;
        /// <summary>
        /// Holds removed rows that already have a TransactionId, so SaveDataAsync can send them as
        /// cancelled rather than simply dropping them.
        /// </summary>
        private List<ExtraCrewTransactionDetailViewModel> _removedPayScales = null;

        private Action _raiseCommandChangeAction;
        /// <summary>
        /// Callback supplied by the owner, always called with false after a save reply or when edit
        /// mode is switched off; it may be null.
        /// </summary>
        private Action<bool> _refreshCrewSummaryAfterSave;
        /// <summary>
        /// Template pay items shared by all new rows; Create copies them field by field, so rows
        /// never share these instances.
        /// </summary>
        private SpecialisedObservableCollection<PayRollPayScaleItemDetail> _payItemForPayElememt;
        public SpecialisedObservableCollection<PayRollPayScaleItemDetail> PayItemForPayElememt
        {
            get { return _payItemForPayElememt; }
            set { Set(() => PayItemForPayElememt, ref _payItemForPayElememt, value); }
        }

        private double? _totalValue;
        public double? TotalValue
        {
            get { return _totalValue; }
            set { Set(() => TotalValue, ref _totalValue, value); }
        }

        private bool _isEditPayScale;
        public bool IsEditPayScale
        {
            get { return _isEditPayScale; }
            set { Set(() => IsEditPayScale, ref _isEditPayScale, value); }
        }

        private RelayCommand _editPayscaleCommand;
        public RelayCommand EditPayscaleCommand
        {
            get
            {
                return
                    _editPayscaleCommand ?? (_editPayscaleCommand = new RelayCommand(EditPayscale));
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return
                    _saveCommand ?? (_saveCommand = new RelayCommand(SaveData, CanSaveData));
            }
        }

        /// <summary>
        /// Starts with an empty template collection, which lets GetPayItemForPayElement's emptiness
        /// check pass on the first load, and with edit mode off.
        /// </summary>
        public ExtraCrewInputEditableCollectionViewModel_MV(INavigationContext navigationContext, string payId, string pecId, string crewFullName, Action<bool> refreshCrewSummaryAfterSave) : base(navigationContext)
        {
            PayItemForPayElememt = new SpecialisedObservableCollection<PayRollPayScaleItemDetail>();
            _payId = payId;
            _pecId = pecId;
            _crewFullName = crewFullName;
            IsEditPayScale = false;
            _refreshCrewSummaryAfterSave = refreshCrewSummaryAfterSave;
            _removedPayScales = new List<ExtraCrewTransactionDetailViewModel>();
        }

        public override Task RefreshItems(CancellationToken token)
        {
            return null;
        }

        public override object Create()
        {
            ExtraCrewTransactionDetailViewModel newRecord = new ExtraCrewTransactionDetailViewModel(new ExtraCrewTransactionDetail(), NavigationContext);
            // The new serial number is the current row count plus one, so with three rows the new
            // row gets 4, and with no rows it gets 1.
            int maxSerialNumber = Items.Any() ? Items.Count : 0;
            newRecord.SerialNumber = ++maxSerialNumber;
            newRecord.PayItems = new SpecialisedObservableCollection<PayRollPayScaleItemDetail>();
            // Copies only the descriptive and flag fields of each template item, so a new row
            // starts with every pay item present and no entered amounts.
            foreach (PayRollPayScaleItemDetail payitem in PayItemForPayElememt)
            {
                PayRollPayScaleItemDetail newPayitem = new PayRollPayScaleItemDetail()
                {
                    PayItemId = payitem.PayItemId,
                    PayItemDescription = payitem.PayItemDescription,
                    PayItemSequence = payitem.PayItemSequence,
                    IsNotIncludeInPayScaleTotal = payitem.IsNotIncludeInPayScaleTotal,
                    IsRequiredForLetter = payitem.IsRequiredForLetter,
                    IsDeduction = payitem.IsDeduction,
                    PayScaleColumnNumber = payitem.PayScaleColumnNumber
                };
                newRecord.PayItems.Add(newPayitem);
            }
            return newRecord;
        }

        protected override void UpdateItem(ExtraCrewTransactionDetailViewModel item)
        {
            // Recomputes the total before the base update runs, so TotalValue reflects the edited
            // row.
            GetTotalValue();
            base.UpdateItem(item);
        }

        protected override bool CanDelete()
        {
            return SelectedItem != null;
        }

        protected override void ExecuteDelete()
        {
            if (Items != null)
            {
                if (SelectedItem != null)
                {
                    // Only rows that were saved before need a server-side cancellation; a row
                    // added in this session has no TransactionId and is just discarded.
                    if (!string.IsNullOrEmpty(SelectedItem.TransactionId))
                    {
                        _removedPayScales.Add(SelectedItem);
                    }
                    // Cleans up the row before removing it, then marks the collection dirty and
                    // refreshes the total to match the remaining rows.
                    SelectedItem.Cleanup();
                    Remove(SelectedItem);
                    AddIsDirty();
                    GetTotalValue();
                }
            }
        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> defaultMenu = base.InitialiseContextMenu();
            // ToList forces the Select to run, and its lambda renames every "Delete" entry in
            // place to "Remove" inside defaultMenu, which is then returned.
            var lst = defaultMenu.Where(y => y.Label == "Delete").Select(x => x.Label = "Remove").ToList();
            return defaultMenu;
        }

        public override string GetDeleteConfirmationMessage()
        {
            return Messages.RemoveAlertMessage;
        }

        protected override bool ValidateItem(ExtraCrewTransactionDetailViewModel item, IDictionary<string, object> oldValues)
        {
            // A null item counts as invalid; otherwise the result is decided by the row's own
            // Validate.
            if (item != null && item.Validate())
                return true;
            return false;
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (_raiseCommandChangeAction != null)
                _raiseCommandChangeAction();
            // Re-raises SaveCommand's CanExecute on every add or remove, because CanSaveData
            // depends on row dirtiness and the removed list.
            RaiseCommandChanges();
            base.OnCollectionChanged(e);
        }

        protected override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public async Task GetPayItemForPayElement()
        {
            // Loads only when the template is still empty, so repeated calls do not fetch or add
            // duplicate items.
            if (PayItemForPayElememt != null && !PayItemForPayElememt.Any())
            {
                var payScaleList = new List<PayRollPayScaleItemDetail>();
                AddIsBusy();

                try
                {
                    // If the call is cancelled, the exception is swallowed and payScaleList stays
                    // as the empty list created above, so the filter below still runs on a
                    // non-null list.
                    payScaleList = await VMService.DataService.CrewingDataserviceAPI.GetPayScaleItemNames(false, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }

                RemoveIsBusy();
                // Keeps only items flagged IsRequiredForLetter; when none remain, the template is
                // reset rather than filled.
                payScaleList = payScaleList.Where(x => x.IsRequiredForLetter).ToList();

                if (payScaleList != null && payScaleList.Any())
                {
                    PayItemForPayElememt.AddRange(payScaleList);
                }
                else
                {
                    if (PayItemForPayElememt != null)
                    {
                        PayItemForPayElememt.Reset();
                    }
                }
            }
        }

        public void GetTotalValue()
        {
            // Sums the Value of every row and converts the result to double; for example, rows of
            // 100 and 50.5 give 150.5, and no rows give 0.
            this.TotalValue = Items.Any() ? Convert.ToDouble(Items.Select(x => x.Value).Sum()) : 0;
        }

        private void EditPayscale()
        {
            // Toggles edit mode; switching it off also calls the refresh callback with false.
            if (IsEditPayScale)
            {
                this.IsEditPayScale = false;
                if (_refreshCrewSummaryAfterSave != null)
                    _refreshCrewSummaryAfterSave(false);
            }
            else
            {
                this.IsEditPayScale = true;
            }
        }

        private bool CanSaveData()
        {
            // Save is enabled when any row is dirty or any saved row has been queued for removal,
            // even if no row is dirty.
            return Items != null && (Items.Any(item => item.IsDirty) || (_removedPayScales != null && _removedPayScales.Any()));
        }

        private async void SaveData()
        {
            if (Items != null && (Items.Any(item => item.IsDirty) || (_removedPayScales != null && _removedPayScales.Any())))
            {
                // Only dirty rows are validated; if any fails, nothing is sent. Queued removals
                // are not validated.
                bool isInvalid = Items.Where(item => item.IsDirty).ToList().Any(x => !x.Validate());
                if (!isInvalid)
                {
                    await SaveDataAsync();
                }
            }
        }

        private async Task SaveDataAsync()
        {
            List<ExtraCrewTransactionDetail> listInputs = Items.Where(item => item.IsDirty).Select(x => x.Entity).ToList();
            // Flags each removed row as cancelled before its entity is appended, so a single
            // request carries both the updates and the cancellations.
            _removedPayScales.ForEach(item => item.IsMarkedCancelled = true);
            listInputs.AddRange(_removedPayScales.Select(x => x.Entity).ToList());
            // Releases the previous token and takes a fresh one, so this save gets its own
            // cancellation token.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            AddIsBusy();

            try
            {
                ExtraCrewAdjustmentDetails request = new ExtraCrewAdjustmentDetails
                {
                    PayId = _payId,
                    ExtraCrewTranHeaderId = _pecId,
                    TransactionDetails = listInputs
                };
                var result = await VMService.DataService.GrossPayrollServiceCoreAPI.SaveExtraCrewInputs_MV(request, token);
                if (result != null)
                {
                    // An empty result means the save succeeded; a non-empty result lists pay
                    // scales that already exist for this crew member.
                    if (!result.Any())
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, string.Format("Adjustment for {0} have been updated successfully.", !string.IsNullOrWhiteSpace(_crewFullName) ? _crewFullName : ""));
                        // Sends a null payload under the named token so that any registered
                        // listener refreshes after the crew summary change.
                        GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(null as PayrollItemViewModel, "RefreshAfterCrewSummaryChangeToken");
                        if (_refreshCrewSummaryAfterSave != null)
                        {
                            _refreshCrewSummaryAfterSave(false);
                        }
                    }
                    else
                    {
                        string adjustmentNames = string.Empty;
                        int count = 0;
                        // Joins the names with ", ", with no leading separator; for example,
                        // results named X and Y produce "X, Y".
                        foreach (var item in result)
                        {
                            string itemName = item.PayScaleName;
                            if (count == 0)
                            {
                                adjustmentNames += itemName;
                            }
                            else
                            {
                                adjustmentNames = adjustmentNames + ", " + itemName;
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
                    // A null result is treated as a failed save, and the callback is not called in
                    // that case.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Save operation failed. Please try again later.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Busy state is cleared in finally, so it is released on success, on failure and
                // on cancellation alike.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Releases the template items, the removed list and both cached commands before the base
        /// cleanup; the instance should not be used afterwards.
        /// </summary>
        public override void Cleanup()
        {
            if (_payItemForPayElememt != null)
            {
                _payItemForPayElememt.Cleanup();
                _payItemForPayElememt = null;
            }
            if (_removedPayScales != null)
            {
                _removedPayScales.Clear();
                _removedPayScales = null;
            }
            _saveCommand = null;
            _editPayscaleCommand = null;
            base.Cleanup();
        }
    }
}
