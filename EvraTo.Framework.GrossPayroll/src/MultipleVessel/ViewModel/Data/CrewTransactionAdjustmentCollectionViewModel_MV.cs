/*
 * Backs an editable grid of one crew member's pay adjustment rows for a pay period. New rows get
 * the stored client, pay and header ids and today's from-date. Deleted rows are held in a pending
 * list. Saving sends the dirty rows and the removed rows in one request, but only after checking
 * that the crew is not excluded for the pay. The server returns the adjustments that already
 * exist, and an empty reply counts as success, which triggers a messenger refresh and the summary
 * callback. Collection and selection changes re-evaluate whether SaveCommand can run.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll;
using EvraTo.Framework.Common.Model.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data
{
    public class CrewTransactionAdjustmentCollectionViewModel_MV : BaseEditableCollection<PayrollPeriodTransactionDetailViewModel>
    {
        /// <summary>
        /// Catalogue of manual adjustments: fetched by client id when the first constructor is
        /// used, or handed in by the second.
        /// </summary>
        private List<ManualAdjustmentResponse> _adjustmentList;
        public List<ManualAdjustmentResponse> AdjustmentList
        {
            get { return _adjustmentList; }
            set { Set(() => AdjustmentList, ref _adjustmentList, value); }
        }

        private string _clientId;
        private string _ppcId;
        private string _payId;
        /// <summary>
        /// Holds true for any status other than Processed, including a null status.
        /// </summary>
        private bool _isFromPayrollProcessed;
        private Action _raiseCommandChangeAction;
        private Action<bool> _refreshCrewSummaryAfterSave;
        private string _crewFullName;
        /// <summary>
        /// When true, Create builds rows without the uniqueness callback and ValidateItem skips the
        /// duplicate pay scale check; the first constructor leaves it false.
        /// </summary>
        private bool _skipUniqueValidation;
        private bool _isFromCrewOffsignerScreen;
        private bool _isEditPayScale;
        public bool IsEditPayScale
        {
            get { return _isEditPayScale; }
            set { Set(() => IsEditPayScale, ref _isEditPayScale, value); }
        }

        /// <summary>
        /// Rows removed by ExecuteDelete stay here until saving, so they can be sent as
        /// cancellations; CanSaveData counts them as a pending change even when no row is dirty.
        /// </summary>
        private List<PayrollPeriodTransactionDetailViewModel> _removesPayScales;

        /// <summary>
        /// Set only by the first constructor, so with the second constructor new rows carry a null
        /// PayrollPeriodHeaderId.
        /// </summary>
        private string _pphId;
        #region Select All

        private bool _isSelectAllRecords;
        public bool IsSelectAllRecords
        {
            get
            {
                return _isSelectAllRecords;
            }
            set
            {
                // Set returns true only on an actual change, so rows are bulk-selected only then;
                // OnSelected writes the field directly so recalculating the box never cascades
                // into here.
                if (Set(() => IsSelectAllRecords, ref _isSelectAllRecords, value))
                {
                    SelectAllAction();
                }
            }
        }
        #endregion

        #region RelayCommand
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
            // Enabled by CanSaveData, which is re-queried whenever RaiseCommandChanges runs, for
            // example on each collection change.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(SaveData, CanSaveData)); }
        }
        #endregion        

        #region Constructors
        /// <summary>
        /// Used with a pay period header id and an external command refresh action; it starts
        /// loading the adjustment catalogue without awaiting it.
        /// </summary>
        public CrewTransactionAdjustmentCollectionViewModel_MV(INavigationContext navigationContext, Action raiseCommandChangeAction, string clientId, string ppcId, string payId, PayrollStatus? status, string pphId)
           : base(navigationContext)
        {
            this._clientId = clientId;
            this._ppcId = ppcId;
            this._payId = payId;
            this._pphId = pphId;
            this._raiseCommandChangeAction = raiseCommandChangeAction;
            // Example: null or Open gives true, Processed gives false.
            this._isFromPayrollProcessed = status != PayrollStatus.Processed;

            IsEditPayScale = false;

            this.GetAdjustmentList();
            _removesPayScales = new List<PayrollPeriodTransactionDetailViewModel>();
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Used with a crew name (enabling the exclusion check on save), a post-save callback and
        /// an off-signer flag; the adjustment list is supplied, not fetched.
        /// </summary>
        public CrewTransactionAdjustmentCollectionViewModel_MV(INavigationContext navigationContext,
            string clientId, string ppcId, string payId,
            PayrollStatus? status, string crewFullName,
            bool skipUniqueValidation, Action<bool> refreshCrewSummaryAfterSave, bool isFromCrewOffsignerScreen,
            List<ManualAdjustmentResponse> adjustmentList)
           : base(navigationContext)
        {
            this._clientId = clientId;
            this._ppcId = ppcId;
            this._payId = payId;
            this._isFromPayrollProcessed = status != PayrollStatus.Processed;
            IsEditPayScale = false;
            this._crewFullName = crewFullName;
            this._skipUniqueValidation = skipUniqueValidation;
            this._refreshCrewSummaryAfterSave = refreshCrewSummaryAfterSave;
            this._isFromCrewOffsignerScreen = isFromCrewOffsignerScreen;
            AdjustmentList = adjustmentList;
            _removesPayScales = new List<PayrollPeriodTransactionDetailViewModel>();
        }
        #endregion

        #region Base Override Methods
        /// <summary>
        /// Intentionally empty: rows are not loaded by this collection's refresh.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
        }

        public override void SelectedItemsChanged(ObservableCollection<PayrollPeriodTransactionDetailViewModel> selectedItems)
        {
            base.SelectedItemsChanged(selectedItems);
        }

        /// <summary>
        /// The owner's refresh action runs first, then this collection's own command refresh,
        /// before the base class raises the change.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            _raiseCommandChangeAction?.Invoke();
            RaiseCommandChanges();

            base.OnCollectionChanged(e);
        }

        /// <summary>
        /// Both branches differ only in the validation callback passed to the row (none when
        /// uniqueness is skipped); the new row is pre-selected and wired to OnSelected so
        /// select-all state tracks it.
        /// </summary>
        public override object Create()
        {
            if (_skipUniqueValidation)
            {
                PayrollPeriodTransactionDetailViewModel item = new PayrollPeriodTransactionDetailViewModel(new PayrollPeriodTransactionDetail { PeriodTransactionHeaderId = this._ppcId, PayId = _payId, ClientId = _clientId, PayrollPeriodHeaderId = _pphId }, this.NavigationContext, null);
                item.OnSelected = OnSelected;
                item.FromDate = DateTime.Today;
                base.MarkSelectedItems(new ObservableCollection<PayrollPeriodTransactionDetailViewModel>() { item });
                return item;
            }
            else
            {
                PayrollPeriodTransactionDetailViewModel item = new PayrollPeriodTransactionDetailViewModel(new PayrollPeriodTransactionDetail { PeriodTransactionHeaderId = this._ppcId, PayId = _payId, ClientId = _clientId, PayrollPeriodHeaderId = _pphId }, this.NavigationContext, ValidatePayscaleItemType);
                item.OnSelected = OnSelected;
                item.FromDate = DateTime.Today;
                base.MarkSelectedItems(new ObservableCollection<PayrollPeriodTransactionDetailViewModel>() { item });
                return item;
            }
        }

        /// <summary>
        /// The row is cleaned up and dropped from SelectedItems before the base class handles the
        /// cancellation with the old values.
        /// </summary>
        protected override void Cancel(PayrollPeriodTransactionDetailViewModel item, IDictionary<string, object> oldValues)
        {
            item.Cleanup();
            SelectedItems.Remove(item);
            base.Cancel(item, oldValues);
        }

        /// <summary>
        /// The uniqueness flag is set before Validate runs so Validate can take it into account; a
        /// null item leaves the check untouched and returns false.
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
        /// Selected rows are copied to the pending-removal list before being cleaned up and
        /// removed, so they can still be sent on save; OnSelected then recomputes select-all and
        /// the collection is marked dirty.
        /// </summary>
        protected override void ExecuteDelete()
        {
            if (Items != null && Items.Any(x => x.IsSelected) && _removesPayScales != null)
            {
                _removesPayScales.AddRange(Items.Where(x => x.IsSelected));
                Items.Where(x => x.IsSelected).ToList().ForEach(x => x.Cleanup());
                this.RemoveRange(Items.Where(x => x.IsSelected));
                OnSelected();
                base.AddIsDirty();
            }
        }

        /// <summary>
        /// Enabled whenever idle and SelectedItems exists, even if empty; ExecuteDelete then does
        /// nothing when no row is selected.
        /// </summary>
        protected override bool CanDelete()
        {
            return !IsBusy && SelectedItems != null;
        }
        #endregion

        #region Methods
        protected override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The count includes the item itself when it is already in Items. Example: two rows
        /// sharing a PayScaleNameId give a count of 2, so this item is flagged not unique; only the
        /// passed item's flag changes, and an empty grid or null item leaves it as it was.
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
        #endregion

        #region Async Methods
        /// <summary>
        /// An async void wrapper lets the constructor start the load without awaiting it.
        /// </summary>
        private async void GetAdjustmentList()
        {
            await GetAdjustmentListAsync();
        }
        private async Task GetAdjustmentListAsync()
        {
            // With a blank client id nothing is fetched and AdjustmentList stays as it was.
            if (!string.IsNullOrWhiteSpace(_clientId))
            {
                // A fresh token is taken for this call; cancellation is swallowed, and the finally
                // block balances AddIsBusy even on failure.
                base.ReleaseCurrentCancelationToken();
                var token = base.GetCurrentCancellationToken();
                base.AddIsBusy();
                try
                {
                    AdjustmentList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetAdjustmentsByClientId(_clientId, true, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Toggles edit mode; leaving it invokes the summary callback with false.
        /// </summary>
        private void EditPayScale()
        {
            if (IsEditPayScale)
            {
                IsEditPayScale = false;             
                _refreshCrewSummaryAfterSave?.Invoke(false);
            }
            else
            {
                IsEditPayScale = true;
            }
        }

        /// <summary>
        /// False when Items is null; otherwise true if any row is dirty or any removal is pending.
        /// </summary>
        private bool CanSaveData()
        {
            return Items != null && ((Items.Any(item => item.IsDirty)) || (_removesPayScales != null && _removesPayScales.Any()));
        }

        /// <summary>
        /// Repeats the CanSaveData condition, then validates only dirty rows; Any stops at the
        /// first invalid row, and a failure cancels the save without a message.
        /// </summary>
        private async void SaveData()
        {
            if (Items != null && ((Items.Any(item => item.IsDirty)) || (_removesPayScales != null && _removesPayScales.Any())))
            {
                var isInvalid = Items.Where(item => item.IsDirty).ToList().Any(x => !x.Validate());
                if (!isInvalid)
                {
                    await SaveDataAsync();
                }
            }
        }
        private async Task SaveDataAsync()
        {
            List<PayrollPeriodTransactionDetail> entityList = new List<PayrollPeriodTransactionDetail>();
            entityList.AddRange(Items.Where(item => item.IsDirty).Select(x => x.Entity).ToList());
            // Removed rows are flagged as cancelled and appended after the dirty rows, so one
            // request carries both edits and removals.
            _removesPayScales.ForEach(item => item.IsMarkedCancelled = true);
            entityList.AddRange(_removesPayScales.Select(x => x.Entity).ToList());

            base.ReleaseCurrentCancelationToken();
            var token = base.GetCurrentCancellationToken();
            base.AddIsBusy();
            try
            {
                // The exclusion check only takes effect when a crew name was given; without one,
                // the save proceeds even if the crew is excluded.
                List<PayrollCrewIncludeExcludeDetail> excludedPpcIds = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPRIncludeExcludePpcIdList(_payId, false, token);
                if (!string.IsNullOrWhiteSpace(_crewFullName) && excludedPpcIds != null && excludedPpcIds.Any(x => x.PpcId == _ppcId))
                {
                    VMService.DialogService.Alert(string.Format("Operation cannot been performed for the crew '{0}' as it have been excluded for the current pay period.", _crewFullName));
                }
                else
                {
                    // Always sent as a single-crew save, with the off-signer flag taken from the
                    // constructor.
                    List<PayrollPeriodTransactionDetail> result = await VMService.DataService.GrossPayrollServiceCoreAPI.SaveCrewAdjustments_MV(new SaveCrewAdjustmentsRequest() { AdjustmentList = entityList, IsForBulkAdjustment = false, IsForOffSigners = _isFromCrewOffsignerScreen }, token);
                    // A null reply means failure, an empty list means success, and a non-empty
                    // list names adjustments that already exist for the crew.
                    if (result != null)
                    {
                        if (!result.Any())
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Information, string.Format("Adjustment for {0} have been updated successfully.", (!string.IsNullOrWhiteSpace(_crewFullName) ? _crewFullName : "")));
                            if (_isFromCrewOffsignerScreen)
                            {
                                // The message type chooses which screen refreshes under the shared
                                // token: the off-signer detail screen or the payroll item view.
                                Messenger.Default.Send<CrewDetailsOffsignersDetailViewModel>(null, "RefreshAfterCrewSummaryChangeToken");
                            }
                            else
                            {
                                Messenger.Default.Send<PayrollItemViewModel_MV>(null, "RefreshAfterCrewSummaryChangeToken");
                            }

                            if (_refreshCrewSummaryAfterSave != null)
                            {
                                _refreshCrewSummaryAfterSave(true);
                            }
                        }
                        else
                        {
                            // The duplicate names are joined with ", "; for example, results named
                            // A, B and C produce "A, B, C".
                            string adjustmentNames = string.Empty;
                            int count = 0;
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
                            // On conflicts the callback gets false, the same value used when
                            // leaving edit mode without saving.
                            _refreshCrewSummaryAfterSave?.Invoke(false);
                        }
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Save operation failed. Please try again later.");
                    }
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        //Select All  
        private void SelectAllAction()
        {
            if (Items != null)
            {
                // The current value is read once and applied to every row, including new rows.
                var isSelectAll = IsSelectAllRecords;
                Items.ToList().ForEach(x => x.IsSelected = isSelectAll);
            }
        }

        private void OnSelected()
        {
            // True only when the grid has rows and every non-new row is selected; new rows are
            // ignored. Example: a grid holding only unsaved rows gives true, because All over no
            // rows is true.
            this._isSelectAllRecords = Items != null && Items.Any() && Items.Where(x => !x.IsNew).All(x => x.IsSelected) ? true : false;
            RaisePropertyChanged(() => this.IsSelectAllRecords);

            RaiseCommandChanges();
        }

        #endregion

        /// <summary>
        /// Empties and drops the lists, the save command and both callbacks before base cleanup, so
        /// none of them survive the view model.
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
    }
}
