/*
 * Runs a dialog that closes a sales order with a chosen reason and an optional description.
 * Refresh reads the order id, the company id, a refresh callback and the list of reasons from a
 * dictionary, then wraps the reasons in a selectable collection and listens for selection changes.
 * Choosing a reason or editing the description marks the dialog dirty and re-checks whether Save
 * can run, and Save stays disabled until a reason is selected. Save sends a Closed status update.
 * On success it clears dirty flags on this model and on two levels of navigation context, calls
 * the callback and closes.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls.Navigation;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using System.Threading;
using EvraTo.Framework.Common.Model;
using EvraTo.Contracts.Custom.Purchasing;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.Summary
{
    public class EntityCloseReasonDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Callback supplied by the opener through the Refresh parameters and invoked only after a
        /// successful status update.
        /// </summary>
        public Action RefreshList;

        private string _coyId;
        /// <summary>
        /// Order id read from the "SelectedItem" parameter and sent as SalesOrderId.
        /// </summary>
        private string _sloId;
        private string _description;

        private SpecialisedObservableCollection<PurchasingAttributeLookupCodeDetail> _closeReasonList;
        private RelayCommand _saveCommand;
        #endregion

        #region Constructor
        public EntityCloseReasonDialogViewModel()
            : base("Quote Close", "Quote Close")
        {

        }
        #endregion

        #region Properties

        public string Description
        {
            get { return _description; }
            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // text does not mark the dialog dirty.
                if (Set(() => Description, ref _description, value))
                {
                    AddIsDirty();
                    RaisePropertyChanged(() => Description);
                    RaiseCommandChanges();
                }
            }
        }

        public SpecialisedObservableCollection<PurchasingAttributeLookupCodeDetail> CloseReasonList
        {
            get { return _closeReasonList; }
            set { Set(() => CloseReasonList, ref _closeReasonList, value); }
        }

        public RelayCommand SaveCommand
        {
            // Created lazily with CanSave as its guard; Cleanup nulls the field, so the next
            // access builds a new command.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        #endregion

        #region Methods

        private void AddValidationRules()
        {
            // Registers a rule that reports "Reason is missing." while no reason is selected in
            // CloseReasonList.
            AddPropertyValidation(() => CloseReasonList.SelectedItem, () =>
            {
                return CloseReasonList.SelectedItem == null ? "Reason is missing." : null;
            });
        }

        private void Save()
        {
            // The returned task is not awaited; MoveToStage handles its own busy state and
            // cancellation.
            Task t = MoveToStage(CreateCurrentCancelationToken());
        }

        private async Task MoveToStage(CancellationToken token)
        {
            UpdateResponse<bool> result = null;
            try
            {
                this.AddIsBusy();

                // ReasonId reads SelectedItem without a null check; CanSave keeps the command
                // disabled until a reason is selected.
                var request = new UpdateSalesOrderStatusRequest
                {
                    SalesOrderId = _sloId,
                    Status = EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Closed),
                    ReasonId = CloseReasonList.SelectedItem.PatId,
                    CloseReasonDesc = Description,
                };

                // ConfigureAwait(true) resumes on the captured context, so the alert, dirty-flag
                // and close calls below run there.
                result = await VMService.DataService.SalesOrderServiceCoreAPI.UpdateSalesOrderStatus(request, token).ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            {
                // if someone cancels us, its OK, no message
                return;
            }
            finally
            {
                // Runs on success, cancellation and any other exception, so every AddIsBusy above
                // is matched.
                this.RemoveIsBusy();
            }

            // A null response or a false Result leaves the dialog open and shows nothing.
            if (result != null && result.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Sales order status updated successfully.");
                this.ClearIsDirty();
                NavigationContext.ClearIsDirty();
                // Dirty state is cleared on this model, its navigation context and that context's
                // parent before closing.
                NavigationContext.ParentNavigationContext.ClearIsDirty();
                RefreshList?.Invoke();

                CloseAfterSave();
            }
        }

        private bool CanSave()
        {
            return CloseReasonList != null && CloseReasonList.SelectedItem != null;
        }

        /// <summary>
        /// "SelectedItem" and "AccountingCompanyId" are optional and become null when absent.
        /// "RefreshList" and "CloseQuoteReasons" are read without a check, so a missing key throws
        /// KeyNotFoundException, and a value of another type throws InvalidCastException.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> keyValuePairs = parameter as Dictionary<string, object>;
                if (keyValuePairs != null)
                {
                    _sloId = keyValuePairs.ContainsKey("SelectedItem") ? Convert.ToString(keyValuePairs["SelectedItem"]) : null;
                    _coyId = keyValuePairs.ContainsKey("AccountingCompanyId") ? Convert.ToString(keyValuePairs["AccountingCompanyId"]) : null;
                    RefreshList = (Action)keyValuePairs["RefreshList"];

                    var CloseReasonListdata = (List<PurchasingAttributeLookupCodeDetail>)keyValuePairs["CloseQuoteReasons"];
                    // A null reason list keeps whatever CloseReasonList held before.
                    if (CloseReasonListdata != null)
                    {
                        CloseReasonList = new SpecialisedObservableCollection<PurchasingAttributeLookupCodeDetail>(CloseReasonListdata);
                        CloseReasonList.OnSelectedItemChanged += OnSelectedItemChanged;
                    }
                }
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Selecting a reason re-evaluates SaveCommand and marks the dialog dirty once.
        /// </summary>
        private void OnSelectedItemChanged(PurchasingAttributeLookupCodeDetail obj)
        {
            RaiseCommandChanges();
            if (!IsDirty)
            {
                AddIsDirty();
            }
        }

        public override void RaiseCommandChanges()
        {
            // Skips raising when the command has never been created, so raising does not build it.
            if (_saveCommand != null) SaveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            if (CloseReasonList != null)
            {
                // Unsubscribes before the collection is dropped so that it no longer calls back
                // into this model.
                CloseReasonList.OnSelectedItemChanged -= OnSelectedItemChanged;
            }
            CloseReasonList = null;
            Description = string.Empty;
            _saveCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
