/*
 * Runs a dialog that rejects a sales order with a free-text reason. Refresh takes the order id,
 * company id and a refresh callback from a dictionary. Editing Reason marks the dialog dirty and
 * re-checks Save, which is enabled only for a reason that is not blank. Save sends a Rejected
 * status update with the reason text. On success it clears dirty flags up two navigation levels,
 * calls the callback and closes.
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
    public class EntityRejectReasonDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Callback supplied under "RefreshList" and invoked only after a successful status update.
        /// </summary>
        public Action RefreshList;

        private string _coyId;
        /// <summary>
        /// Order id from the "SelectedItem" parameter, sent as SalesOrderId.
        /// </summary>
        private string _sloId;
        private string _reason;

        private RelayCommand _saveCommand;
        #endregion

        #region Constructor
        public EntityRejectReasonDialogViewModel()
            : base("Quote Reject", "Quote Reject")
        {

        }
        #endregion

        #region Properties

        public string Reason
        {
            get { return _reason; }
            set
            {
                // Acts only on a real change; the dialog is marked dirty once, and later edits
                // only re-check the commands.
                if (Set(() => Reason, ref _reason, value))
                {
                    if (!IsDirty)
                    {
                        AddIsDirty();
                    }
                    RaisePropertyChanged(() => Reason);
                    RaiseCommandChanges();
                }
            }
        }

        public RelayCommand SaveCommand
        {
            // Lazily built with CanSave as its guard and rebuilt after Cleanup nulls the field.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        #endregion

        #region Methods

        private void AddValidationRules()
        {
            // Registers a rule that reports "Reason is missing." while Reason is null; an empty
            // string passes this rule but not CanSave.
            AddPropertyValidation(() => Reason, () =>
            {
                return Reason == null ? "Reason is missing." : null;
            });
        }

        private void Save()
        {
            // The task is not awaited; MoveToStage manages its busy state and cancellation itself.
            Task t = MoveToStage(CreateCurrentCancelationToken());
        }

        private async Task MoveToStage(CancellationToken token)
        {
            UpdateResponse<bool> result = null;
            try
            {
                this.AddIsBusy();

                // Only the free-text reason is sent; unlike the close dialog, no ReasonId is set.
                var request = new UpdateSalesOrderStatusRequest
                {
                    SalesOrderId = _sloId,
                    Status = EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Rejected),
                    RejectReasonDesc = Reason,
                };

                // ConfigureAwait(true) resumes on the captured context for the UI calls below.
                result = await VMService.DataService.SalesOrderServiceCoreAPI.UpdateSalesOrderStatus(request, token).ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            {
                // if someone cancels us, its OK, no message
                return;
            }
            finally
            {
                // Matches AddIsBusy on success, cancellation or any other exception.
                this.RemoveIsBusy();
            }

            // A null response or a false Result leaves the dialog open without a message.
            if (result != null && result.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Sales order status updated successfully.");
                this.ClearIsDirty();
                NavigationContext.ClearIsDirty();
                NavigationContext.ParentNavigationContext.ClearIsDirty();
                RefreshList?.Invoke();

                CloseAfterSave();
            }
        }

        private bool CanSave()
        {
            // Whitespace-only text such as "   " keeps Save disabled.
            return !string.IsNullOrWhiteSpace(Reason);
        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> keyValuePairs = parameter as Dictionary<string, object>;
                if (keyValuePairs != null)
                {
                    _sloId = keyValuePairs.ContainsKey("SelectedItem") ? Convert.ToString(keyValuePairs["SelectedItem"]) : null;
                    _coyId = keyValuePairs.ContainsKey("AccountingCompanyId") ? Convert.ToString(keyValuePairs["AccountingCompanyId"]) : null;
                    // "RefreshList" is read without a key check, so a missing key throws
                    // KeyNotFoundException; the two ids become null when their keys are absent.
                    RefreshList = (Action)keyValuePairs["RefreshList"];
                }
            }
            base.Refresh(parameter);
        }

        public override void RaiseCommandChanges()
        {
            // Avoids building the command just to raise its CanExecute change.
            if (_saveCommand != null) SaveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            // Assigning through the property runs the setter logic before the command field is
            // cleared.
            Reason = string.Empty;
            _saveCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
