/*
 * Takes a promise-date request from the navigation parameters and sends it to the finance API when
 * the user saves. Refresh stores the request and re-evaluates the save command, which is enabled
 * only when the request lists at least one invoice voucher id. SaveAsync marks the dialog busy and
 * awaits the API call. It then reports the outcome, broadcasts a refresh message on success and
 * closes the dialog either way.
 */
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger.Vessel
{
    public class AddVessPromisedPaymtDateDialogViewModel : BaseNavigationViewModel
    {
        private PromiseDateRequest _promiseDateReq;
        public PromiseDateRequest PromiseDateReq
        {
            get => _promiseDateReq;
            set => Set(() => PromiseDateReq, ref _promiseDateReq, value);
        }
        /// <summary>
        /// Today's date at midnight, recomputed on every read.
        /// </summary>
        public DateTime SelectableDateStart
        {
            get
            {
                return DateTime.Now.Date;
            }
        }
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // Created on first read, so RaiseCommandChanges must handle a null command.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(ExecuteSave, CanExecuteSave)); }
        }

        public AddVessPromisedPaymtDateDialogViewModel() : base("Update Promised Payment Date", "Update Promised Payment Date")
        {

        }

        protected override void Refresh(object parameter)
        {
            // Any parameter other than a dictionary leaves PromiseDateReq unchanged, while a
            // matching key whose value is not a PromiseDateRequest sets it to null through the as
            // cast.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
                if (parameters.ContainsKey("NavigationParameterObject"))
                {
                    PromiseDateReq = parameters["NavigationParameterObject"] as PromiseDateRequest;
                }

            }

            // Without this the save command keeps the enabled state it had for the previous
            // request.
            this.RaiseCommandChanges();
        }
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null) _saveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        private bool CanExecuteSave()
        {
            // A request with an empty id list, for example zero vouchers, disables saving just
            // like a null request.
            bool result = this.PromiseDateReq != null &&
                          this.PromiseDateReq.InvoiceCoyVoucherIds != null &&
                          this.PromiseDateReq.InvoiceCoyVoucherIds.Any();
            return result;
        }
        private void ExecuteSave()
        {
            // Checked again because ExecuteSave can be reached without going through the command's
            // guard.
            if (CanExecuteSave())
            {
                // The task is not awaited, so ExecuteSave returns at once while SaveAsync
                // continues.
                var task = SaveAsync();

            }
            else
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot perform save operation as data seems to be invalid.");
            }

        }

        private async Task SaveAsync()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.GetCurrentCancellationToken();
            bool response = false;
            try
            {
                response = await base.VMService.DataService.SSFinanceAPI.SaveInvoicePaymentPromisedDate(PromiseDateReq, token);

            }
            catch (OperationCanceledException)
            {
                //Ignore silently
            }
            finally
            {
                // Runs on success, cancellation or failure, so the busy count stays balanced.
                this.RemoveIsBusy();
            }

            // A cancelled call leaves response false, so it is reported as a failure.
            if (response)
            {
                // Sends this dialog's ID, tagged with the refresh token string, to any registered
                // listeners.
                Messenger.Default.Send<string>(base.ID, "RefreshVesselPurchaseLedgerToken");
                base.VMService.DialogService.AlertOnUI(MessageType.Success, "Promised Payment date for selected invoice(s) have been saved successfully.");
            }
            else
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Warning, "Failed to save Promised Payment date for selected invoice(s).");
            }

            // Closes after both success and failure.
            base.CloseAfterSave();
        }

        public override void Cleanup()
        {
            this._saveCommand = null;
            this._promiseDateReq = null;
            base.Cleanup();
        }

    }
}
