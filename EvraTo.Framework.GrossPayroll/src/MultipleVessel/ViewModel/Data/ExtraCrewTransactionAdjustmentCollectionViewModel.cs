/*
 * Edits the adjustment rows of one extra crew transaction, keeping new, changed and deleted rows
 * until a single save sends them together. The first constructor keeps a callback to run on
 * collection changes and starts loading the client's adjustment list. The second takes that list,
 * a crew name, a flag that turns off the duplicate pay-scale check, and a callback that refreshes
 * the crew summary. Deleted rows that already have a TransactionId are remembered and sent again
 * on save, marked as cancelled. An empty server result means success, while a non-empty one lists
 * pay scales that were rejected as duplicates.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Contracts.Custom.GrossPayroll;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using System.Collections.ObjectModel;
using System;
using System.Collections.Specialized;
using System.Threading;
using System.Collections;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data
{
    /// <summary>
    /// Collection VM used for editable data. Handle add, delete, cancel and validate functionalities
    /// </summary>
    public class ExtraCrewTransactionAdjustmentCollectionViewModel : BaseEditableCollection<ExtraCrewTransactionDetailViewModel>
    {
        #region private members

        private List<ManualAdjustmentResponse> _adjustmentList;
        private string _clientId;
        private string _pecId;
        private string _payId;
        private bool _isFromPayrollProcessed;

        /// <summary>
        /// Called on every collection change so an owning view model can re-evaluate its own
        /// commands; only the first constructor sets it.
        /// </summary>
        private Action _raiseCommandChangeAction;

        private Action<bool> _refreshCrewSummaryAfterSave;
        private string _crewFullName;
        private bool _skipUniqueValidation;
        private bool _isEditPayScale;
        /// <summary>
        /// Holds deleted rows that already exist on the server, so the save can send them as
        /// cancelled instead of just dropping them.
        /// </summary>
        private List<ExtraCrewTransactionDetailViewModel> _removesPayScales;
        private RelayCommand _personalisePayElementCommand;
        private RelayCommand _saveCommand;

        #endregion

        #region public members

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

        public RelayCommand PersonalisePayElementCommand
        {
            get { return _personalisePayElementCommand ?? (_personalisePayElementCommand = new RelayCommand(EditPayScale)); }
        }

        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(SaveData, CanSaveData)); }
        }
        #endregion

        #region ctor
        public ExtraCrewTransactionAdjustmentCollectionViewModel(INavigationContext navigationContext, Action raiseCommandChangeAction,
            string clientId, string pecId, string payId, PayrollStatus? status)
            : base(navigationContext)
        {
            _clientId = clientId;
            _pecId = pecId;
            _payId = payId;

            _raiseCommandChangeAction = raiseCommandChangeAction;
            // True whenever status is anything other than Processed, including a null status.
            _isFromPayrollProcessed = !(status == PayrollStatus.Processed);            
            IsEditPayScale = false;
            GetAdjustmentList();
        }

        public ExtraCrewTransactionAdjustmentCollectionViewModel(INavigationContext navigationContext,
            string clientId, string pecId, string payId, PayrollStatus? status, string crewFullName, bool skipUniqueValidation, Action<bool> refreshCrewSummaryAfterSave,
            List<ManualAdjustmentResponse> adjustmentList)
            : base(navigationContext)
        {
            _clientId = clientId;
            _pecId = pecId;
            _payId = payId;

            _isFromPayrollProcessed = !(status == PayrollStatus.Processed);
            IsEditPayScale = false;
            _crewFullName = crewFullName;
            _skipUniqueValidation = skipUniqueValidation;
            this._refreshCrewSummaryAfterSave = refreshCrewSummaryAfterSave;
            // The list is taken as given here, so no adjustment fetch is started in this
            // constructor.
            AdjustmentList = adjustmentList;
            _removesPayScales = new List<ExtraCrewTransactionDetailViewModel>();
        }
        #endregion

        #region private methods
        public override async Task RefreshItems(CancellationToken token)
        {

        }

        public override void SelectedItemsChanged(ObservableCollection<ExtraCrewTransactionDetailViewModel> selectedItems)
        {

            base.SelectedItemsChanged(selectedItems);
        }

        /// <summary>
        /// Adding or removing rows changes whether saving is possible, so the external callback and
        /// SaveCommand's CanExecute are both refreshed before the base handling.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (_raiseCommandChangeAction != null)
            {
                _raiseCommandChangeAction();
            }

            RaiseCommandChanges();
            base.OnCollectionChanged(e);
        }


        /// <summary>
        /// New rows start on today's date and are selected at once for editing. With the uniqueness
        /// check off, no validator is given to the row. Otherwise ValidatePayscaleItemType is
        /// passed so the row can check itself against the others.
        /// </summary>
        public override object Create()
        {
            if (_skipUniqueValidation)
            {
                ExtraCrewTransactionDetailViewModel new_item = new ExtraCrewTransactionDetailViewModel(new ExtraCrewTransactionDetail(), NavigationContext, null);
                new_item.FromDate = DateTime.Today;
                //prepare for editing
                MarkSelectedItems(new ObservableCollection<ExtraCrewTransactionDetailViewModel>() { new_item });
                return new_item;
            }
            else
            {
                ExtraCrewTransactionDetailViewModel new_item = new ExtraCrewTransactionDetailViewModel(new ExtraCrewTransactionDetail(), NavigationContext, ValidatePayscaleItemType);
                new_item.FromDate = DateTime.Today;
                //prepare for editing
                MarkSelectedItems(new ObservableCollection<ExtraCrewTransactionDetailViewModel>() { new_item });
                return new_item;
            }
        }

        /// <summary>
        /// Releases the abandoned row and takes it out of the selection before the base class
        /// restores or discards it.
        /// </summary>
        protected override void Cancel(ExtraCrewTransactionDetailViewModel item, IDictionary<string, object> oldValues)
        {
            item.Cleanup();
            SelectedItems.Remove(item);
            base.Cancel(item, oldValues);
        }

        /// <summary>
        /// The uniqueness flag is refreshed first so it is current when the row's own Validate
        /// runs; a null item fails validation.
        /// </summary>
        protected override bool ValidateItem(ExtraCrewTransactionDetailViewModel item, IDictionary<string, object> oldValues)
        {
            if (!_skipUniqueValidation)
            {
                ValidatePayscaleItemType(item);
            }
            return item != null && (item.Validate());
        }

        /// <summary>
        /// A row without a TransactionId was never saved, so it is simply dropped. Marking the
        /// collection dirty keeps the removal counted as a pending change.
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
                this.Remove(SelectedItem);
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
        /// Counts rows sharing the item's PayScaleNameId, and that count includes the item itself
        /// when it is already in Items. With ids A, A, B, both A rows count 2 and are marked not
        /// unique, while B counts 1. When Items is null or empty, or item is null, the flag is left
        /// unchanged.
        /// </summary>
        public void ValidatePayscaleItemType(ExtraCrewTransactionDetailViewModel item)
        {
            if (Items != null && Items.Any() && item != null)
            {
                if (Items.Where(x => x.PayScaleNameId == item.PayScaleNameId).Count() > 1)
                {
                    item.IsPayScaleItemUnique = false;
                }
                else
                {
                    item.IsPayScaleItemUnique = true;
                }
            }
        }

        /// <summary>
        /// Async void wrapper so the constructor can start the load without awaiting it; a blank
        /// client id skips the fetch entirely.
        /// </summary>
        private async void GetAdjustmentList()
        {
            await GetAdjustmentListAsync();
        }
        private async Task GetAdjustmentListAsync()
        {
            if (!string.IsNullOrWhiteSpace(_clientId))
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                AddIsBusy();
                try
                {
                    AdjustmentList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetAdjustmentsByClientId(_clientId, true, token);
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

        /// <summary>
        /// Toggles edit mode. Leaving edit mode tells the owner to refresh with false, the same
        /// value sent after a rejected save.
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

        /// <summary>
        /// Saving is enabled when any row is dirty or any saved row is waiting to be cancelled.
        /// </summary>
        private bool CanSaveData()
        {
            return Items != null && (Items.Any(item => item.IsDirty) || (_removesPayScales != null && _removesPayScales.Any()));
        }

        private async void SaveData()
        {
            // The enable condition is checked again at run time. Any dirty row that fails
            // validation stops the save without a message.
            if (Items != null && (Items.Any(item => item.IsDirty) || (_removesPayScales != null && _removesPayScales.Any())))
            {
                bool isInvalid = Items.ToList().Where(item => item.IsDirty == true)
                    .Any(x => !x.Validate());

                if (!isInvalid)
                {
                    await SaveDataAsync();
                }
            }
        }

        private async Task SaveDataAsync()
        {
            List<ExtraCrewTransactionDetail> entityList = new List<ExtraCrewTransactionDetail>();

            // Only dirty rows are sent; unchanged rows are left out of the request.
            entityList.AddRange(Items.Where(item => item.IsDirty == true).Select(x => x.Entity).ToList());

            // Deleted saved rows go in the same list with IsMarkedCancelled set, so one request
            // covers both edits and removals.
            _removesPayScales.ForEach(item => item.IsMarkedCancelled = true);
            entityList.AddRange(_removesPayScales.Select(x => x.Entity).ToList());

            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            AddIsBusy();
            try
            {
                Contracts.Custom.GrossPayroll.ExtraCrewAdjustmentDetails request = new Contracts.Custom.GrossPayroll.ExtraCrewAdjustmentDetails
                {
                    PayId = _payId,
                    ExtraCrewTranHeaderId = _pecId,
                    TransactionDetails = entityList
                };

                // A null result means the call failed, and an empty list means everything was
                // stored. Otherwise the list holds the rows whose pay scale the crew already has.
                var result = await VMService.DataService.GrossPayrollServiceCoreAPI.SaveExtraCrewAdjustments(request, token);
                
                if (result != null)
                {
                    if (!result.Any())
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Completion,
                            string.Format("Adjustment for {0} have been updated successfully.", (!string.IsNullOrWhiteSpace(_crewFullName) ? _crewFullName : "")));
                        // On success the crew summary and the selected extra crew for this header
                        // id are told to reload, and the owner's callback receives true.
                        GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll.PayrollItemViewModel>(null, "RefreshAfterCrewSummaryChangeToken");
                        GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<List<string>>(new List<string>() { _pecId }, "RefreshSelectedExtraCrewSingleVesselToken");
                        if (_refreshCrewSummaryAfterSave != null)
                        {
                            _refreshCrewSummaryAfterSave(true);
                        }
                    } else
                    {
                        string adjustmentNames = string.Empty;
                        int count = 0;
                        // Joins the rejected pay-scale names with commas. For example, results
                        // "Basic" and "Overtime" produce "Basic, Overtime".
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
                            count = count + 1;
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
                    VMService.DialogService.AlertOnUI(MessageType.Exclamation,
                       "Save operation failed. Please try again later.");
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
        /// Drops both lists, the save command and the callbacks, so the owner's delegates are no
        /// longer held after teardown.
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
