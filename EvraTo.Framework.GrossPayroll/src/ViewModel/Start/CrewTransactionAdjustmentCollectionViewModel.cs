/*
 * Edits the pay-scale adjustment lines of one crew member for one payroll period, and saves them
 * through the gross payroll service. New rows are built by Create. Rows are checked by
 * ValidateItem and ValidatePayscaleItemType. Deleting a row that already has a TransactionId
 * queues it in _removesPayScales, and SaveDataAsync later sends it marked cancelled alongside the
 * dirty rows. After a save, the outcome goes back through the _refreshCrewSummaryAfterSave
 * callback and a Messenger broadcast. Collection and selection changes re-evaluate SaveCommand and
 * DeleteItemCommand, so the save button depends on both the dirty rows and the pending removals.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    /// <summary>
    /// Each row is a PayrollPeriodTransactionDetailViewModel tied to the same client, ppc and pay
    /// ids given to the constructor.
    /// </summary>
    public class CrewTransactionAdjustmentCollectionViewModel : BaseEditableCollection<PayrollPeriodTransactionDetailViewModel>
    {
        #region Private Members

        /// <summary>
        /// Filled either by the first constructor's service call or by the caller through the
        /// second constructor.
        /// </summary>
        private List<ManualAdjustmentResponse> _adjustmentList;
        private string _clientId;
        private string _ppcId;
        private string _payId;
        private bool _isFromPayrollProcessed;
        private Action _raiseCommandChangeAction;
        private Action<bool> _refreshCrewSummaryAfterSave;
        private string _crewFullName;
        /// <summary>
        /// When true, rows are created without the uniqueness callback and ValidateItem skips the
        /// duplicate check.
        /// </summary>
        private bool _skipUniqueValidation;
        private bool _isFromCrewOffsignerScreen;
        private bool _isEditPayScale;
        /// <summary>
        /// Persisted rows deleted since the last successful save; they are sent as cancelled
        /// entities and cleared only when the save succeeds.
        /// </summary>
        private List<PayrollPeriodTransactionDetailViewModel> _removesPayScales;

        #endregion

        #region Public Property

        public List<ManualAdjustmentResponse> AdjustmentList
        {
            get
            {
                return _adjustmentList;
            }
            set
            {
                Set(() => AdjustmentList, ref _adjustmentList, value);
            }
        }

        /// <summary>
        /// Toggled by PersonalisePayElementCommand; leaving edit mode asks the owner to refresh
        /// with false.
        /// </summary>
        public bool IsEditPayScale
        {
            get
            {
                return _isEditPayScale;
            }
            set
            {
                Set(() => IsEditPayScale, ref _isEditPayScale, value);
            }
        }

        #endregion

        #region Command

        private RelayCommand _personalisePayElementCommand;
        public RelayCommand PersonalisePayElementCommand
        {
            get
            {
                return _personalisePayElementCommand ?? (_personalisePayElementCommand = new RelayCommand(EditPayScale));
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // CanSaveData is re-queried whenever RaiseCommandChanges runs, which happens on
                // collection and selection changes.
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

        /// <summary>
        /// Used when the owner needs to know about collection changes through
        /// raiseCommandChangeAction; the adjustment list is loaded from the service here.
        /// _isFromPayrollProcessed is true for any status other than PayrollConfirmed, including
        /// null.
        /// </summary>
        public CrewTransactionAdjustmentCollectionViewModel(INavigationContext navigationContext, Action raiseCommandChangeAction, string clientId, string ppcId, string payId, PayrollStatus? status)
            : base(navigationContext)
        {
            _clientId = clientId;
            _ppcId = ppcId;
            _payId = payId;
            _raiseCommandChangeAction = raiseCommandChangeAction;
            _isFromPayrollProcessed = status != PayrollStatus.PayrollConfirmed;
            IsEditPayScale = false;
            _removesPayScales = new List<PayrollPeriodTransactionDetailViewModel>();
            // Fire-and-forget load; the constructor returns before AdjustmentList is filled.
            GetAdjustmentList();
        }

        /// <summary>
        /// Used from crew summary screens: the adjustment list is passed in rather than fetched,
        /// and no collection-change callback is kept, so OnCollectionChanged only raises command
        /// changes.
        /// </summary>
        public CrewTransactionAdjustmentCollectionViewModel(INavigationContext navigationContext, string clientId, string ppcId, string payId, PayrollStatus? status, string crewFullName, bool skipUniqueValidation, Action<bool> refreshCrewSummaryAfterSave, bool isFromCrewOffsignerScreen, List<ManualAdjustmentResponse> adjustmentList)
            : base(navigationContext)
        {
            _clientId = clientId;
            _ppcId = ppcId;
            _payId = payId;
            _isFromPayrollProcessed = status != PayrollStatus.PayrollConfirmed;
            IsEditPayScale = false;
            _crewFullName = crewFullName;
            _skipUniqueValidation = skipUniqueValidation;
            _refreshCrewSummaryAfterSave = refreshCrewSummaryAfterSave;
            _isFromCrewOffsignerScreen = isFromCrewOffsignerScreen;
            AdjustmentList = adjustmentList;
            _removesPayScales = new List<PayrollPeriodTransactionDetailViewModel>();
        }

        #endregion

        #region Methods

        public async override System.Threading.Tasks.Task RefreshItems(System.Threading.CancellationToken token)
        {
            //not required to execute
        }

        public override void SelectedItemsChanged(ObservableCollection<PayrollPeriodTransactionDetailViewModel> selectedItems)
        {
            base.SelectedItemsChanged(selectedItems);

        }

        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Lets the owning view model re-evaluate its own commands before this collection's
            // commands are refreshed.
            if (_raiseCommandChangeAction != null)
            {
                _raiseCommandChangeAction();
            }

            RaiseCommandChanges();

            base.OnCollectionChanged(e);
        }

        /// <summary>
        /// Both branches build the same row defaulting FromDate to today; they differ only in the
        /// callback given to the row, which is null when uniqueness validation is skipped.
        /// </summary>
        public override object Create()
        {
            if (_skipUniqueValidation)
            {
                var newItem = new PayrollPeriodTransactionDetailViewModel(new PayrollPeriodTransactionDetail() { PeriodTransactionHeaderId = _ppcId, PayId = _payId, ClientId = _clientId }, NavigationContext, null);
                newItem.FromDate = DateTime.Today;
                MarkSelectedItems(new ObservableCollection<PayrollPeriodTransactionDetailViewModel>() { newItem });
                return newItem;
            }
            else
            {
                var newItem = new PayrollPeriodTransactionDetailViewModel(new PayrollPeriodTransactionDetail() { PeriodTransactionHeaderId = _ppcId, PayId = _payId, ClientId = _clientId }, NavigationContext, ValidatePayscaleItemType);
                newItem.FromDate = DateTime.Today;
                MarkSelectedItems(new ObservableCollection<PayrollPeriodTransactionDetailViewModel>() { newItem });
                return newItem;
            }
        }

        /// <summary>
        /// Clears the row's resources and drops it from the selection before the base class
        /// restores or discards it.
        /// </summary>
        protected override void Cancel(PayrollPeriodTransactionDetailViewModel item, IDictionary<string, object> oldValues)
        {
            item.Cleanup();
            SelectedItems.Remove(item);
            base.Cancel(item, oldValues);
        }

        /// <summary>
        /// The uniqueness flag is set before Validate runs, and a null item always fails.
        /// </summary>
        protected override bool ValidateItem(PayrollPeriodTransactionDetailViewModel item, IDictionary<string, object> oldValues)
        {
            if (!_skipUniqueValidation)
            {
                ValidatePayscaleItemType(item);
            }

            return item != null && item.Validate();
        }

        /// <summary>
        /// Removal happens only after the user confirms with Yes, inside the dialog's Closed
        /// callback.
        /// </summary>
        protected override void DeleteItem(PayrollPeriodTransactionDetailViewModel item)
        {
            if (CanDeleteItem(item))
            {
                // SelectedItem is set here so the callback works on the item chosen when the
                // dialog opened.
                SelectedItem = item;
                DialogParameters parameters = new DialogParameters
                {
                    Content = GetDeleteConfirmationMessage(),
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = new Action<bool?>(value =>
                    {
                        if (object.Equals(value, true))
                        {
                            AddIsBusy();
                            
                            // Non-deduction rows are always removable. A deduction is removable
                            // here only when it has no FundRequestId and no invoice.
                            if (SelectedItem.AdjustmentType != EnumsHelper.GetKeyValue<Data.Enumerations.AdjustmentType>(Data.Enumerations.AdjustmentType.Deduction) || (SelectedItem.AdjustmentType == EnumsHelper.GetKeyValue<Data.Enumerations.AdjustmentType>(Data.Enumerations.AdjustmentType.Deduction) && string.IsNullOrWhiteSpace(SelectedItem.FundRequestId) && !SelectedItem.IsInvoiceCreated))
                            {
                                // Rows without a TransactionId were never saved, so they are
                                // simply dropped; saved ones are queued so the server can cancel
                                // them.
                                if (!string.IsNullOrEmpty(SelectedItem.TransactionId))
                                {
                                    _removesPayScales.Add(SelectedItem);
                                }
                                SelectedItem.Cleanup();
                                Remove(SelectedItem);
                                AddIsDirty();
                            }
                            else if (SelectedItem.AdjustmentType == EnumsHelper.GetKeyValue<Data.Enumerations.AdjustmentType>(Data.Enumerations.AdjustmentType.Deduction) && SelectedItem.FundRequestId == EnumsHelper.GetKeyValue<FundRequestStatuses>(FundRequestStatuses.Open) && !SelectedItem.IsInvoiceCreated)
                            {
                                if (!string.IsNullOrEmpty(SelectedItem.TransactionId))
                                {
                                    _removesPayScales.Add(SelectedItem);
                                }
                                SelectedItem.Cleanup();
                                Remove(SelectedItem);
                                AddIsDirty();
                            }
                            else if (SelectedItem.AdjustmentType == EnumsHelper.GetKeyValue<Data.Enumerations.AdjustmentType>(Data.Enumerations.AdjustmentType.Deduction) && SelectedItem.FundRequestId != EnumsHelper.GetKeyValue<FundRequestStatuses>(FundRequestStatuses.Open))
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot delete the transaction as funds requested for the mapped allotment.");
                            }
                            else if(SelectedItem.IsInvoiceCreated)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot delete the transaction as invoice created for the mapped allotment.");
                            }
                            RemoveIsBusy();
                        }
                    })
                };
                VMService.DialogService.Confirm(parameters);
            }
        }

        /// <summary>
        /// Deletion is blocked while a load or save keeps the view busy.
        /// </summary>
        private bool CanDeleteItem(PayrollPeriodTransactionDetailViewModel item)
        {
            return !IsBusy && item != null;
        }

        protected override void RaiseCommandChanges()
        {
            // Reading these properties creates the commands on first access.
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

        /// <summary>
        /// Sets the flag on the given item only. Example: if two rows have PayScaleNameId "A", the
        /// count is 2 and the checked row is marked not unique. The item itself is counted if it is
        /// already in Items. With no items or a null item, the flag is left unchanged.
        /// </summary>
        public void ValidatePayscaleItemType(PayrollPeriodTransactionDetailViewModel item)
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
        /// async void so the constructor can start the load; only cancellation is caught inside
        /// GetAdjustmentListAsync.
        /// </summary>
        private async void GetAdjustmentList()
        {
            await GetAdjustmentListAsync();
        }

        private async System.Threading.Tasks.Task GetAdjustmentListAsync()
        {
            // Without a client id nothing is requested and AdjustmentList stays null.
            if (!string.IsNullOrWhiteSpace(_clientId))
            {
                ReleaseCurrentCancelationToken();

                var token = GetCurrentCancellationToken();

                AddIsBusy();

                try
                {
                    // The true argument is passed unchanged to GetAdjustmentsByClientId.
                    AdjustmentList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetAdjustmentsByClientId(_clientId, true, token);
                }
                catch (System.OperationCanceledException)
                {
                    //ignored
                }
                finally
                {
                    // Runs on success, cancellation or any other exception, so every AddIsBusy is
                    // matched.
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Toggles edit mode. Leaving it calls the refresh callback with false, the same signal
        /// used after a save that found duplicates.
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
        /// Example: no dirty rows and one queued deletion still enables Save.
        /// </summary>
        private bool CanSaveData()
        {
            return Items != null && (Items.Any(item => item.IsDirty) || (_removesPayScales != null && _removesPayScales.Any()));
        }

        private async void SaveData()
        {
            // Repeats the CanSaveData check, since the command may execute after the state has
            // changed.
            if (Items != null && (Items.Any(item => item.IsDirty) || (_removesPayScales != null && _removesPayScales.Any())))
            {
                // Any stops at the first row whose Validate returns false, so later dirty rows are
                // not validated in that pass. If one is invalid, nothing is saved and no message
                // is shown here.
                bool isInvalid = Items.Where(item => item.IsDirty).ToList().Any(x => x.Validate() == false);


                if (!isInvalid)
                {
                    await SaveDataAsync();
                }
            }
        }

        /// <summary>
        /// The request holds the dirty rows plus the deleted rows with IsMarkedCancelled set.
        /// </summary>
        private async System.Threading.Tasks.Task SaveDataAsync()
        {
            List<PayrollPeriodTransactionDetail> entityList = new List<PayrollPeriodTransactionDetail>();
            entityList.AddRange(Items.Where(item => item.IsDirty).Select(x => x.Entity).ToList());
            // Flags are set before the exclusion check, so an early return leaves the queued rows
            // already flagged and still queued.
            _removesPayScales.ForEach(item => item.IsMarkedCancelled = true);
            entityList.AddRange(_removesPayScales.Select(x => x.Entity).ToList());

            ReleaseCurrentCancelationToken();

            var token = GetCurrentCancellationToken();

            AddIsBusy();

            try
            {
                // The false argument is passed unchanged to GetPRIncludeExcludePpcIdList.
                List<PayrollCrewIncludeExcludeDetail> excludedPpcIds = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPRIncludeExcludePpcIdList(_payId, false, token);

                // The exclusion check applies only when a crew name was supplied, and blocks the
                // save if this ppc id is in the returned list.
                if (!string.IsNullOrWhiteSpace(_crewFullName) && excludedPpcIds != null && excludedPpcIds.Any(x => x.PpcId == _ppcId))
                {
                    VMService.DialogService.Alert(string.Format("Operation cannot been performed for the crew '{0}' as it have been excluded for the current pay period.", _crewFullName));
                    return;
                }

                List<PayrollPeriodTransactionDetail> result = await VMService.DataService.GrossPayrollServiceCoreAPI.SaveCrewAdjustments(new SaveCrewAdjustmentsRequest()
                {
                    AdjustmentList = entityList,
                    IsForBulkAdjustment = false,
                    IsForOffSigners = _isFromCrewOffsignerScreen
                }, token);
                // The result is read three ways: null means failure, an empty list means success,
                // and a non-empty list holds rows the service treats as already added for the
                // crew.
                if (result != null)
                {
                    if (!result.Any())
                    {
                        if (_removesPayScales != null)
                        {
                            // The queued deletions have been persisted, so clearing them lets
                            // CanSaveData reflect only the remaining dirty rows.
                            _removesPayScales.Clear();
                        }
                        RaiseCommandChanges();
                        VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("Adjustment for {0} have been updated successfully.", !string.IsNullOrWhiteSpace(_crewFullName) ? _crewFullName : ""));

                        // The null message's type chooses which screen's Messenger subscribers on
                        // the shared token are refreshed.
                        if (_isFromCrewOffsignerScreen)
                        {
                            var refreshMessurge = GalaSoft.MvvmLight.Messaging.Messenger.Default;
                            refreshMessurge.Send((CrewDetailsOffsignersDetailViewModel)null, "RefreshAfterCrewSummaryChangeToken");
                        }
                        else
                        {
                            var refreshMessurge = GalaSoft.MvvmLight.Messaging.Messenger.Default;
                            refreshMessurge.Send((PayrollItemViewModel)null, "RefreshAfterCrewSummaryChangeToken");
                        }

                        if (_refreshCrewSummaryAfterSave != null)
                        {
                            _refreshCrewSummaryAfterSave(true);
                        }
                    }
                    else
                    {
                        // Joins the returned pay scale names with ", ". Example: "Bonus" and
                        // "Overtime" become "Bonus, Overtime". On this path the queued deletions
                        // are kept.
                        string adjustmentNames = string.Empty;
                        int count = 0;
                        foreach (var item in result)
                        {
                            string itemName = item.PayScaleName;
                            if (count == 0)
                            {
                                adjustmentNames = adjustmentNames + itemName;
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
                    // On failure the queued deletions and dirty state are kept, so the user can
                    // retry.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Save operation failed. Please try again later.");
                }
            }
            catch (System.OperationCanceledException)
            {
                //ignored
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Releases the lists and callbacks. The command properties create new commands if they are
        /// read after this.
        /// </summary>
        public override void Cleanup()
        {
            if(_adjustmentList != null)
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

        #endregion
    }
}
