/*
 * Backs an editable grid of extra-crew adjustment rows for one pay record and saves the changes in
 * one request. GetPayItemForPayElement loads the pay items flagged as required for letters, and
 * Create copies them into each new row. Deleting a row that was already saved keeps it in a
 * pending-removal list. Save sends the dirty rows plus those removed rows, flagged as cancelled,
 * under the pay and header ids given to the constructor. The outcome then drives a success alert,
 * a list of conflicting adjustments, or a failure alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    /// <summary>
    /// Each row is an ExtraCrewTransactionDetailViewModel, and TotalValue is recomputed after edits
    /// and deletes.
    /// </summary>
    internal class ExtraCrewInputEditableCollectionViewModel : BaseEditableCollection<ExtraCrewTransactionDetailViewModel>
    {
        #region Fields
        /// <summary>
        /// _payId and _pecId become PayId and ExtraCrewTranHeaderId of the save request;
        /// _crewFullName appears only in the success alert.
        /// </summary>
        private string _payId, _pecId, _crewFullName;
        /// <summary>
        /// Holds deleted rows that already had a TransactionId until a save succeeds, so the server
        /// can be told to cancel them.
        /// </summary>
        private List<ExtraCrewTransactionDetailViewModel> _removedPayScales;
        private Action _raiseCommandChangeAction;
        /// <summary>
        /// Invoked with false after a save that returns a result, and when edit mode is switched
        /// off.
        /// </summary>
        private Action<bool> _refreshCrewSummaryAfterSave;
        #endregion // Fields

        #region Properties
        /// <summary>
        /// Template pay items that every new row receives copies of; filled once by
        /// GetPayItemForPayElement.
        /// </summary>
        private SpecialisedObservableCollection<PayRollPayScaleItemDetail> _payItemForPayElememt;
        /// <summary>
        /// Property representing the collection of pay items to be selected for grid items
        /// </summary>
        public SpecialisedObservableCollection<PayRollPayScaleItemDetail> PayItemForPayElememt
        {
            get
            {
                return _payItemForPayElememt;
            }
            set
            {
                this.Set(() => this.PayItemForPayElememt, ref _payItemForPayElememt, value);
            }
        }

        private double? _totalValue;
        /// <summary>
        /// Property representing the total pay scale value in one pay scale
        /// </summary>
        public double? TotalValue
        {
            get
            {
                return _totalValue;
            }
            set
            {
                this.Set(() => this.TotalValue, ref _totalValue, value);
            }
        }

        private bool _isEditPayScale;
        /// <summary>
        /// property representing above than one item added for this transaction element Id
        /// </summary>
        public bool IsEditPayScale
        {
            get
            {
                return _isEditPayScale;
            }
            set
            {
                this.Set(() => this.IsEditPayScale, ref _isEditPayScale, value);
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _editPayscaleCommand;
        /// <summary>
        /// Gets the command for editing tags
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand EditPayscaleCommand
        {
            get
            {
                // Created lazily on first access; Cleanup clears the cached instance.
                return _editPayscaleCommand ?? (_editPayscaleCommand = new GalaSoft.MvvmLight.Command.RelayCommand(EditPayscale));
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _saveCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SaveCommand
        {
            // Enabled only while CanSaveData finds dirty rows or pending removals.
            get { return _saveCommand ?? (_saveCommand = new GalaSoft.MvvmLight.Command.RelayCommand(SaveData, CanSaveData)); }
        }

        #endregion // Properties

        #region Constructor
        public ExtraCrewInputEditableCollectionViewModel(INavigationContext navigationContext, string payId, string pecId, string crewFullName, Action<bool> refreshCrewSummaryAfterSave)
            : base(navigationContext)
        {
            this.PayItemForPayElememt = new SpecialisedObservableCollection<PayRollPayScaleItemDetail>();
            this._payId = payId;
            this._pecId = pecId;
            this._crewFullName = crewFullName;
            this.IsEditPayScale = false;
            this._refreshCrewSummaryAfterSave = refreshCrewSummaryAfterSave;
            this._removedPayScales = new List<ExtraCrewTransactionDetailViewModel>();
        }
        #endregion

        #region Abstract Methods

        /// <summary>
        /// Refreshes the data pertaining to this UI. 
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            //Refresh will be called by the container ViewModel that initialises this 
            return null;
        }

        #endregion // Abstract Methods

        #region Overrides

        /// <summary>
        /// Creates object.
        /// </summary>
        /// <returns>Pay Scale ViewModel</returns>
        public override object Create()
        {
            var vm = new ExtraCrewTransactionDetailViewModel(new ExtraCrewTransactionDetail(), this.NavigationContext);
            // The new row is numbered one past the current count: with 3 rows it gets 4, with none
            // it gets 1.
            int serialNum = this.Items.Any() ? this.Items.Count : 0;
            vm.SerialNumber = ++serialNum;

            vm.PayItems = new SpecialisedObservableCollection<PayRollPayScaleItemDetail>();

            // Each template is copied into a fresh PayRollPayScaleItemDetail, so rows never share
            // pay item instances. A row created before GetPayItemForPayElement has loaded gets an
            // empty PayItems list.
            foreach (var payElement in this.PayItemForPayElememt)
            {
                var payItem = new PayRollPayScaleItemDetail
                {
                    PayItemId = payElement.PayItemId,
                    PayItemDescription = payElement.PayItemDescription,
                    PayItemSequence = payElement.PayItemSequence,
                    IsNotIncludeInPayScaleTotal = payElement.IsNotIncludeInPayScaleTotal,
                    IsRequiredForLetter = payElement.IsRequiredForLetter,
                    IsDeduction = payElement.IsDeduction,
                    PayScaleColumnNumber = payElement.PayScaleColumnNumber
                };

                vm.PayItems.Add(payItem);
            }

            return vm;

        }

        /// <summary>
        /// Updates the selected item.
        /// </summary>
        /// <param name="item">Pay Scale ViewModel</param>
        protected override void UpdateItem(ExtraCrewTransactionDetailViewModel item)
        {
            // The total is refreshed before the base update so it reflects the edited value.
            GetTotalValue();
            base.UpdateItem(item);
        }

        /// <summary>
        /// Whether a selected item can be deleted.
        /// </summary>
        /// <returns>True or False</returns>
        protected override bool CanDelete()
        {
            return (SelectedItem != null);
        }

        /// <summary>
        /// Deletes an item from the collection
        /// </summary>
        protected override void ExecuteDelete()
        {
            if (Items != null && SelectedItem != null)
            {
                // Only rows with a TransactionId exist on the server and need a cancel on save;
                // rows that were never saved are just dropped.
                if (!string.IsNullOrEmpty(SelectedItem.TransactionId))
                {
                    this._removedPayScales.Add(SelectedItem);
                }

                SelectedItem.Cleanup();

                this.Remove(SelectedItem);
                // Marks the collection dirty because a removal is a pending change even with no
                // dirty rows left.
                this.AddIsDirty();

                GetTotalValue();
            }
        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            var result = base.InitialiseContextMenu();

            // Renames the inherited Delete menu entry to Remove; ToList forces the otherwise lazy
            // Select to run its assignment.
            result.Where(y => y.Label == "Delete").Select(x => x.Label = "Remove").ToList();


            return result;
        }

        /// <summary>
        /// Gets delete record message checking for the records attached to current record being checked for delete
        /// </summary>
        /// <returns>Delete Message</returns>
        public override string GetDeleteConfirmationMessage()
        {
            return Messages.RemoveAlertMessage;
        }

        /// <summary>
        /// Validates the selected item.
        /// </summary>
        /// <param name="item">Selected item.</param>
        /// <param name="oldValues">Old property values dictionary</param>
        /// <returns>True or False</returns>
        protected override bool ValidateItem(ExtraCrewTransactionDetailViewModel item, IDictionary<string, object> oldValues)
        {
            return (item != null && item.Validate());
        }

        /// <summary>
        /// When collection changed.
        /// </summary>
        /// <param name="e">NotifyCollection event arguments.</param>
        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (this._raiseCommandChangeAction != null)
            {
                this._raiseCommandChangeAction();
            }

            // Re-evaluates Save after any add or remove, since pending removals and new dirty rows
            // change whether it can run.
            RaiseCommandChanges();
            base.OnCollectionChanged(e);
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (this.SaveCommand != null)
                this.SaveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        #endregion // Overrides

        #region Methods

        /// <summary>
        /// Pay Item For element
        /// </summary>
        /// <returns>Pay Item for element</returns>
        public async Task GetPayItemForPayElement()
        {
            // Loads only when the collection exists and is empty, so repeated calls do not append
            // duplicates.
            if (this.PayItemForPayElememt != null && !this.PayItemForPayElememt.Any())
            {
                List<PayRollPayScaleItemDetail> data = new List<PayRollPayScaleItemDetail>();
                this.AddIsBusy();
                try
                {
                    // On cancellation the exception is swallowed and data stays the empty list,
                    // which leads to the Reset branch.
                    data = await this.VMService.DataService.CrewingDataserviceAPI.GetPayScaleItemNames(false, this.GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    // Dont popup any exceptions
                }

                this.RemoveIsBusy();

                // Only items marked IsRequiredForLetter become templates for rows.
                data = data.Where(x => x.IsRequiredForLetter).ToList();

                if (data != null && data.Any())
                {
                    this.PayItemForPayElememt.AddRange(data);
                }
                else
                {
                    if (this.PayItemForPayElememt != null)
                    {
                        this.PayItemForPayElememt.Reset();
                    }
                };
            }
        }

        /// <summary>
        /// Gets Total value
        /// </summary>
        public void GetTotalValue()
        {
            // Sums each row's Value as a double; with no rows the total is 0. For example, rows of
            // 100 and 250.5 give 350.5.
            TotalValue = this.Items.Any() ? Convert.ToDouble(this.Items.Select(x => x.Value).Sum()) : 0;
        }

        /// <summary>
        /// Toggles edit mode. Leaving edit mode also asks the owner to refresh the crew summary
        /// with false.
        /// </summary>
        private void EditPayscale()
        {
            if (IsEditPayScale == true)
            {
                IsEditPayScale = false;

                if (this._refreshCrewSummaryAfterSave != null)            
                    this._refreshCrewSummaryAfterSave(false);                
            }
            else
            {
                IsEditPayScale = true;
            }
        }

        private bool CanSaveData()
        {
            // True when Items exists and at least one row is dirty or at least one saved row
            // awaits removal.
            return Items != null && (this.Items.Any(item => item.IsDirty)
                || (this._removedPayScales != null && this._removedPayScales.Any()));
        }

        private async void SaveData()
        {
            if (Items != null && (this.Items.Any(item => item.IsDirty)
                || (this._removedPayScales != null && this._removedPayScales.Any())))
            {
                //validate items modified
                var isInvalid = this.Items.Where(item => item.IsDirty).ToList().Any(x => !x.Validate());
                if (!isInvalid)
                {
                    await this.SaveDataAsync();
                }
            }
        }

        private async Task SaveDataAsync()
        {
            var entityList = new List<ExtraCrewTransactionDetail>();
     
            // Only dirty rows are sent, as their underlying entities.
            var listInputs = this.Items.Where(item => item.IsDirty).Select(x => x.Entity).ToList();           
            
            // Removed rows travel in the same list as edits, told apart by IsMarkedCancelled.
            this._removedPayScales.ForEach(item => item.IsMarkedCancelled = true);
            listInputs.AddRange(this._removedPayScales.Select(x => x.Entity).ToList());
            // Any earlier token is released before a fresh one is taken for this save.
            this.ReleaseCurrentCancelationToken();

            var token = this.GetCurrentCancellationToken();
            this.AddIsBusy();
            try
            {
                var request = new ExtraCrewAdjustmentDetails()
                {
                    PayId = this._payId,
                    ExtraCrewTranHeaderId = this._pecId,
                    TransactionDetails = listInputs
                };                              

                var result = await this.VMService.DataService.GrossPayrollServiceCoreAPI.SaveExtraCrewInputs_MV(request, token);
                if (result != null)
                {
                    // An empty result means success. A non-empty result lists adjustments that
                    // already exist for this crew, and null means failure.
                    if (!result.Any())
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("Adjustment for {0} have been updated successfully.", !string.IsNullOrWhiteSpace(_crewFullName) ? _crewFullName : ""));

                        // Pending removals are cleared only on success; on the conflict path they
                        // stay flagged and are sent again by the next save.
                        this._removedPayScales.Clear();
                        RaiseCommandChanges();
                        
                        //Refresh Current DDCrewList
                        Messenger.Default.Send<EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll.PayrollItemViewModel>(null, "RefreshAfterCrewSummaryChangeToken");

                        if (this._refreshCrewSummaryAfterSave != null)
                            this._refreshCrewSummaryAfterSave(false);
                    }
                    else
                    {
                        //Show message for Updated adjustment names
                        string adjustmentNames = string.Empty;
                        int count = 0;

                        // Joins PayScaleName values with a comma and space; results named A and B
                        // give "A, B".
                        foreach (var item in result)
                        {
                            string itemName = item.PayScaleName;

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

                        this.VMService.DialogService.Alert(string.Format("Following adjustment(s) are already added for this crew: \n {0}", adjustmentNames));

                        if (this._refreshCrewSummaryAfterSave != null)
                            this._refreshCrewSummaryAfterSave(false);
                    }
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Failure, "Save operation failed. Please try again later.");
                }
            }
            catch (OperationCanceledException)
            {
                //Operation has been cancelled.
            }
            finally
            {
                // Runs on every path, including cancellation, so the busy counter raised above is
                // always balanced.
                this.RemoveIsBusy();
            }
        }
        #endregion // Methods

        #region Clean Up
        /// <summary>
        /// Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Cleans up the template collection and drops the pending-removal list before the base
            // cleanup.
            if (this._payItemForPayElememt != null)
            {
                this._payItemForPayElememt.Cleanup();
                this._payItemForPayElememt = null;
            }

            if (this._removedPayScales != null)
            {
                this._removedPayScales.Clear();
                this._removedPayScales = null;
            }

            this._saveCommand = null;
            this._editPayscaleCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
