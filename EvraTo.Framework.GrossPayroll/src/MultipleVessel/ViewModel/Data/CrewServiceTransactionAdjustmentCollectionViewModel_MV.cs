/*
 * Edits the pay scale adjustments of one crew member in a pay period as an editable collection of
 * transaction detail view models. New rows are stamped with the constructor's client, period and
 * pay identifiers. Rows that have a transaction id and are deleted are held aside until save.
 * SaveDataAsync first checks the crew against an id list fetched for the pay id. It then sends the
 * dirty rows and the deleted rows, marked cancelled, in one request. An empty result means success
 * and triggers a messenger refresh. A non-empty result lists pay scales that were already added,
 * and the constructor's callback is told whether the save succeeded.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Specialized;
using EvraTo.Framework.GrossPayroll.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll;
using EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Payroll;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data
{
    public class CrewServiceTransactionAdjustmentCollectionViewModel_MV : BaseEditableCollection<PayrollPeriodTransactionDetailViewModel>
    {
        #region Fields

        /// <summary>
        /// Adjustments passed in by the caller; GetAdjustmentListAsync can replace them with the
        /// list loaded for the client.
        /// </summary>
        private List<ManualAdjustmentResponse> _adjustmentList;
        private string _clientId;
        private string _ppcId;
        private string _payId;
        /// <summary>
        /// True unless the status passed to the constructor equals PayrollStatus.Final, so a null
        /// status also counts as not final.
        /// </summary>
        private bool _isFromPayrollProcessed;
        /// <summary>
        /// Optional extra callback that OnCollectionChanged runs before re-evaluating the commands.
        /// </summary>
        private Action _raiseCommandChangeAction;
        /// <summary>
        /// Called with true after a successful save and with false after a duplicate rejection or
        /// when pay scale editing is switched off.
        /// </summary>
        private Action<bool> _refreshCrewSummaryAfterSave;
        private string _crewFullName;
        /// <summary>
        /// When true, new rows get no uniqueness callback and ValidateItem skips the pay scale
        /// uniqueness check.
        /// </summary>
        private bool _skipUniqueValidation;
        /// <summary>
        /// Chooses both the request flag IsForOffSigners and which view model type receives the
        /// refresh message after a save.
        /// </summary>
        private bool _isFromCrewOffsignerScreen;
        private bool _isEditPayScale;
        /// <summary>
        /// Rows the user deleted that already had a TransactionId; they are sent with the next save
        /// as cancelled entries.
        /// </summary>
        private List<PayrollPeriodTransactionDetailViewModel> _removesPayScales;
        private string _pphId;
        private bool _isDirectEmploymentClient;
        #endregion

        #region Properties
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
        /// <summary>
        /// Chooses which view model type receives the refresh message after a successful save when
        /// not on the off-signer screen.
        /// </summary>
        public bool IsDirectEmploymentClient
        {
            get { return _isDirectEmploymentClient; }
            set 
            { 
                Set(() => IsDirectEmploymentClient, ref _isDirectEmploymentClient, value); 
            }

        }
        #endregion

        #region Commands

        private RelayCommand _personalisePayElementCommand;
        public RelayCommand PersonalisePayElementCommand
        {
            get
            {
                // Each invocation toggles IsEditPayScale through EditPayScale.
                return _personalisePayElementCommand ?? (_personalisePayElementCommand = new RelayCommand(EditPayScale));
            }
        }
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // CanSaveData enables saving only when some row is dirty or a persisted row is
                // waiting to be cancelled.
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveData, CanSaveData));
            }
        }

        private RelayCommand<PayrollPeriodTransactionDetailViewModel> _deleteItemCommand;
        public RelayCommand<PayrollPeriodTransactionDetailViewModel> DeleteItemCommand
        {
            get
            {
                return _deleteItemCommand ?? (_deleteItemCommand = new RelayCommand<PayrollPeriodTransactionDetailViewModel>(DeleteItem, CanDeleteItem));
            }
        }

        #endregion

        #region Constructor

        public CrewServiceTransactionAdjustmentCollectionViewModel_MV(INavigationContext navigationContext, string clientId, string ppcId, string payId, PayrollStatus? status, string crewFullName, bool skipUniqueValidation, Action<bool> refreshCrewSummaryAfterSave, bool isFromCrewOffsignerScreen, List<ManualAdjustmentResponse> adjustmentList,string pphId=null) : base(navigationContext)
        {
            _clientId = clientId;
            _ppcId = ppcId;
            _payId = payId;
            // A null status is not equal to Final, so it sets the flag to true.
            _isFromPayrollProcessed = status != PayrollStatus.Final;
            IsEditPayScale = false;
            _crewFullName = crewFullName;
            _skipUniqueValidation = skipUniqueValidation;
            _refreshCrewSummaryAfterSave = refreshCrewSummaryAfterSave;
            _isFromCrewOffsignerScreen = isFromCrewOffsignerScreen;
            AdjustmentList = adjustmentList;
            _removesPayScales = new List<PayrollPeriodTransactionDetailViewModel>();
            _pphId = pphId;
        }

        #endregion
        #region Methods
        public override async Task RefreshItems(CancellationToken token)
        {

        }

        public override void SelectedItemsChanged(ObservableCollection<PayrollPeriodTransactionDetailViewModel> selectedItems)
        {
            base.SelectedItemsChanged(selectedItems);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// CanSaveData depends on Items, so any add or remove must make the bound commands re-query
        /// their availability.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (_raiseCommandChangeAction != null)
                _raiseCommandChangeAction();
            RaiseCommandChanges();
            base.OnCollectionChanged(e);
        }

        public override object Create()
        {
            // Both branches build the same entity; they differ only in whether
            // ValidatePayscaleItemType is handed to the row as its validation callback.
            if (_skipUniqueValidation)
            {
                var entityItem = new EvraTo.Framework.Common.Module.ViewModelBase.PayrollPeriodTransactionDetailViewModel(new PayrollPeriodTransactionDetail() { PeriodTransactionHeaderId = _ppcId, PayId = _payId, ClientId = _clientId, PayrollPeriodHeaderId = this._pphId }, this.NavigationContext,null);
                // A new row starts dated today and is selected at once, so it becomes the one
                // being edited.
                entityItem.FromDate = DateTime.Today;
                MarkSelectedItems(new ObservableCollection<PayrollPeriodTransactionDetailViewModel>() { entityItem });
                return entityItem;
            }
            else
            {
                var entityItem = new EvraTo.Framework.Common.Module.ViewModelBase.PayrollPeriodTransactionDetailViewModel(new PayrollPeriodTransactionDetail() { PeriodTransactionHeaderId = _ppcId, PayId = _payId, ClientId = _clientId, PayrollPeriodHeaderId = this._pphId }, this.NavigationContext, ValidatePayscaleItemType);
                entityItem.FromDate = DateTime.Today;
                MarkSelectedItems(new ObservableCollection<PayrollPeriodTransactionDetailViewModel>() { entityItem });
                return entityItem;
            }
        }

        /// <summary>
        /// Releases the row's resources and drops it from the selection before the base class
        /// restores the old values.
        /// </summary>
        protected override void Cancel(PayrollPeriodTransactionDetailViewModel item, IDictionary<string, object> oldValues)
        {
            item.Cleanup();
            this.SelectedItems.Remove(item);
            base.Cancel(item, oldValues);
        }

        protected override bool ValidateItem(PayrollPeriodTransactionDetailViewModel item, IDictionary<string, object> oldValues)
        {
            // Uniqueness is refreshed first, so item.Validate can take the current
            // IsPayScaleItemUnique flag into account.
            if (_skipUniqueValidation == false)
            {
                ValidatePayscaleItemType(item);
            }

            // A null item is treated as invalid.
            return item != null ? item.Validate() : false;
        }

        protected override void DeleteItem(PayrollPeriodTransactionDetailViewModel item)
        {
            if (CanDeleteItem(item))
            {
                // The dialog callback acts on SelectedItem when the dialog closes, so the row is
                // selected before the dialog is shown.
                SelectedItem = item;
                EvraTo.Framework.Common.Model.DialogParameters confirmMessage = new EvraTo.Framework.Common.Model.DialogParameters
                {
                    Content = this.GetDeleteConfirmationMessage(),
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = (value) =>
                    {
                        // Only an explicit true from the dialog deletes; No or closing the dialog
                        // leaves the row in place.
                        if (object.Equals(value, true))
                        {                           
                            AddIsBusy();
                            // A row without a TransactionId was never stored, so it is simply
                            // removed; stored rows must be kept so the server can cancel them.
                            if (!string.IsNullOrEmpty(this.SelectedItem.TransactionId))
                            {
                                _removesPayScales.Add(this.SelectedItem);
                            }
                            
                            this.SelectedItem.Cleanup();
                            this.Remove(this.SelectedItem);
                            // The collection is marked dirty so the removal counts as a pending
                            // change.
                            AddIsDirty();
                            RemoveIsBusy();
                        }
                    }
                };
                this.VMService.DialogService.Confirm(confirmMessage);
            }
        }

        private bool CanDeleteItem(PayrollPeriodTransactionDetailViewModel item)
        {
            // Deleting is blocked while a load or save holds the busy state.
            return !IsBusy && item != null;
        }

        protected override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if (DeleteItemCommand != null)
            {
                DeleteItemCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
        }

        #endregion
        #region Validations

        /// <summary>
        /// Marks whether the pay scale of the item is unique in the collection.
        /// </summary>
        /// <param name="item">The item.</param>
        public void ValidatePayscaleItemType(PayrollPeriodTransactionDetailViewModel item)
        {
            // With no items, or a null item, the flag is left unchanged.
            if (Items != null && Items.Any() && item != null)
            {
                // The item itself is counted if it is already in Items, so a count above one means
                // another row shares its PayScaleNameId. For example, two rows with the same id
                // give 2 and set false; a lone row gives 1 and sets true.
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

        #endregion

        /// <summary>
        /// Starts the load without awaiting it, so callers are not blocked.
        /// </summary>
        private async void GetAdjustmentList()
        {
            await GetAdjustmentListAsync();
        }

        private async Task GetAdjustmentListAsync()
        {
            if (!string.IsNullOrWhiteSpace(_clientId))
            {
                // Swaps in a fresh cancellation token; a cancelled load returns quietly through
                // the catch below, leaving AdjustmentList unchanged.
                this.ReleaseCurrentCancelationToken();
                var token = this.GetCurrentCancellationToken();
                this.AddIsBusy();

                try
                {
                    AdjustmentList = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetAdjustmentsByClientId(_clientId, true, token);
                }
                catch (OperationCanceledException)
                {
                    return;
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }

        void EditPayScale()
        {
            // Switching editing off also asks the caller to refresh its crew summary, passing
            // false because nothing was saved.
            if (IsEditPayScale)
            {
                IsEditPayScale = false;
                if (_refreshCrewSummaryAfterSave != null)
                    _refreshCrewSummaryAfterSave(false);
            }
            else
            {
                IsEditPayScale = true;
            }
        }

        #region Save/Cancel
        private bool CanSaveData()
        {
            return (Items != null && (Items.Any(item => item.IsDirty) || (_removesPayScales !=null && _removesPayScales.Any())));
        }

        private async void SaveData()
        {
            // Re-checks the same condition as CanSaveData, because the method can run without the
            // command's gate.
            if (Items != null && (Items.Any(item => item.IsDirty) || _removesPayScales != null && _removesPayScales.Any()))
            {
                // Only dirty rows are validated; if any fails, nothing is saved and the rows keep
                // their own validation state.
                var isInvalid = Items.Where(item => item.IsDirty).ToList().Where(x => !x.Validate()).Any();
                if (!isInvalid)
                {
                    await SaveDataAsync();
                }
            }
        }

        

        private async Task SaveDataAsync()
        {

            var entityList = new List<PayrollPeriodTransactionDetail>();
            entityList.AddRange(Items.Where(item => item.IsDirty).Select(x => x.Entity).ToList());
            // Deleted rows are flagged as cancelled before their entities join the request, so the
            // server receives them as cancellations, not updates.
            _removesPayScales.ForEach((item) => item.IsMarkedCancelled = true);
            entityList.AddRange(_removesPayScales.Select(x => x.Entity).ToList());

            this.ReleaseCurrentCancelationToken();
            var token = this.GetCurrentCancellationToken();

            this.AddIsBusy();

            try
            {
                // The pay id's list is checked for this crew's ppc id before saving; the check
                // applies only when a crew name was supplied.
                var excludedPpcIds = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetPRIncludeExcludePpcIdList(_payId, false, token);
                if (!string.IsNullOrWhiteSpace(_crewFullName) && excludedPpcIds != null && excludedPpcIds.Any(x => x.PpcId == _ppcId))
                {
                    this.VMService.DialogService.Alert(string.Format("Operation cannot been performed for the crew '{0}' as it have been excluded for the current pay period.", _crewFullName));
                }
                else
                {
                    var request = new SaveCrewAdjustmentsRequest()
                    {
                        AdjustmentList = entityList,
                        IsForBulkAdjustment = false,
                        IsForOffSigners = _isFromCrewOffsignerScreen
                    };

                    // A null result is treated as a failed save; an empty result means every
                    // adjustment was accepted.
                    var result = await this.VMService.DataService.GrossPayrollServiceCoreAPI.SaveCrewAdjustments_MV(request, token);
                    if (result != null)
                    {

                        if (!result.Any())
                        {
                            base.VMService.DialogService.AlertOnUI(MessageType.Information, string.Format("Adjustment for {0} have been updated successfully.", (!string.IsNullOrWhiteSpace(_crewFullName) ? _crewFullName : "")));

                            if(_isFromCrewOffsignerScreen)
                            {
                                // Sends a null payload under the shared refresh token to listeners
                                // registered for the off-signer detail view model type.
                                Messenger.Default.Send<CrewDetailsOffsignersDetailViewModel>(null, "RefreshAfterCrewSummaryChangeToken"); 
                            }
                            else
                            {
                                // Direct employment clients are refreshed through the
                                // PayrollItemViewModel_NS listeners; all others through
                                // PayrollItemViewModel_MV.
                                if (IsDirectEmploymentClient)
                                {
                                    Messenger.Default.Send<PayrollItemViewModel_NS>(null, "RefreshAfterCrewSummaryChangeToken");
                                }
                                else
                                {
                                    Messenger.Default.Send<PayrollItemViewModel_MV>(null, "RefreshAfterCrewSummaryChangeToken");
                                }
                            }
                           
                            if(_refreshCrewSummaryAfterSave!=null)
                                _refreshCrewSummaryAfterSave(true);
                        }
                        else
                        {
                            string adjustmentNames = string.Empty;
                            int count = 0;
                            // Joins the returned pay scale names with ", ". For example, results A
                            // and B give "A, B".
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

                            base.VMService.DialogService.Alert(string.Format("Following adjustment(s) are already added for this crew: \n {0}", adjustmentNames));
                            // The caller is told with false that the save did not go through.
                            if (_refreshCrewSummaryAfterSave != null)
                                _refreshCrewSummaryAfterSave(false);
                        }
                    }
                    else
                    {
                        base.VMService.DialogService.AlertOnUI(MessageType.Error, "Save operation failed. Please try again later.");
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // A cancelled check or save ends quietly; the finally block still clears the busy
                // state.
                return;
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        #endregion

        /// <summary>
        /// Empties and drops both lists and detaches the commands and callbacks before the base
        /// cleanup runs.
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
            _deleteItemCommand = null;
            _refreshCrewSummaryAfterSave = null;
            _raiseCommandChangeAction = null;
            base.Cleanup();
        }
    }
}
