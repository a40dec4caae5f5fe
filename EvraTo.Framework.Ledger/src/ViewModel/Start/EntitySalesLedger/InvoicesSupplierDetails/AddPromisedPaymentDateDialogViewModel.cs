using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger.InvoicesSupplierDetails
{
    /// <summary>
    /// Form view model of add promised payment date for Invoices
    /// </summary>
    public class AddPromisedPaymentDateDialogViewModel: BaseNavigationViewModel
    {
        #region Private Member(s)
        /// <summary>
        /// The Invoice extra info
        /// </summary>
        private IHExtraInfoRequestViewModel _invoiceExtraInfo;

        /// <summary>
        /// The refresh tab action
        /// </summary>
        private Action _refreshTabAction;

        /// <summary>
        /// The save command
        /// </summary>
        private RelayCommand _saveCommand;
        #endregion

        #region Public Propert(y/ies)
        /// <summary>
        /// Gets or sets the invoice extra info.
        /// </summary>
        /// <value>
        /// The invoice extra info.
        /// </value>
        public IHExtraInfoRequestViewModel InvoiceExtraInfo
        {
            get
            {
                return _invoiceExtraInfo;
            }
            set
            {
                Set(() => InvoiceExtraInfo, ref _invoiceExtraInfo, value);
            }
        }

        /// <summary>
        /// The minimum check for date selection in Date picker.
        /// </summary>
        /// <value>
        /// The selectable date start.
        /// </value>
        public DateTime SelectableDateStart
        {
            get
            {
                // Recomputed on each read, so the earliest date the picker allows is today's date
                // at the time of binding.
                return DateTime.Now.Date;
            }
        }

        /// <summary>
        /// Gets the save command.
        /// </summary>
        /// <value>
        /// The save command.
        /// </value>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(ExecuteSave, CanExecuteSave));
            }
        }
        #endregion

        #region Constructor(s)
        /// <summary>
        /// Initializes a new instance of the <see cref="AddPromisedPaymentDateDialogViewModel" />
        /// class.
        /// </summary>
        public AddPromisedPaymentDateDialogViewModel() : base("Update Promised Payment Date", "Update Promised Payment Date", null)
        {
        }
        #endregion

        #region Overrider Method(s)
        /// <summary>
        /// Overrider Method to Refreshes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void Refresh(object parameter)
        {
            // Any other parameter, or none, gives an empty request, so saving stays disabled until
            // voucher ids are added.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var param = parameter as Dictionary<string, object>;

                if (param.ContainsKey("NavigationParameterObject"))
                {
                    // A value of another type becomes null here and is passed to the view model
                    // constructor as null.
                    var invoiceExtraInfo = param["NavigationParameterObject"] as IHExtraInfoRequest;
                    InvoiceExtraInfo = new IHExtraInfoRequestViewModel(invoiceExtraInfo, NavigationContext);
                }
                else
                {
                    InvoiceExtraInfo = new IHExtraInfoRequestViewModel(NavigationContext);
                }

                if (param.ContainsKey("NavigationParameterAction"))
                {
                    // An optional callback that refreshes the calling tab once a save finishes.
                    _refreshTabAction = param["NavigationParameterAction"] as Action;
                }
            }
            else
            {
                InvoiceExtraInfo = new IHExtraInfoRequestViewModel(NavigationContext);
            }

            // The save command can be enabled only after InvoiceExtraInfo has been replaced, so
            // its state is raised here.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Raise changes for available commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        #endregion

        #region Method(s)
        /// <summary>
        /// Determines whether this instance can execute save.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance can execute save; otherwise, <c>false</c>.
        /// </returns>
        private bool CanExecuteSave()
        {
            // Saving needs at least one invoice voucher id; an empty list disables the command.
            return InvoiceExtraInfo != null && InvoiceExtraInfo.Entity != null && InvoiceExtraInfo.Entity.InvoiceVoucherIds != null 
                && InvoiceExtraInfo.Entity.InvoiceVoucherIds.Any();
        }

        /// <summary>
        /// Executes the save.
        /// </summary>
        private void ExecuteSave()
        {
            // The check is repeated because the command can run before its enabled state has been
            // refreshed.
            if (CanExecuteSave())
            {
                // The save runs without being awaited; any exception other than cancellation is
                // not observed here.
                var ret = SaveAsync();
            }
            else
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Cannot perform save operation as data seems to be invalid.");
            }
        }

        /// <summary>
        /// Save the promise Payment date.
        /// </summary>
        /// <returns></returns>
        private async Task SaveAsync()
        {
            AddIsBusy();
            // The previous token is released and a new one taken, so a cancellation left from an
            // earlier operation does not stop this save.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            UpdateResponse<bool> response = null;
            try
            {
                response = await VMService.DataService.AccountsServiceCoreAPI.SaveInvoiceHeaderExtraInfoPromisedDate(InvoiceExtraInfo.Entity, token);
            }
            catch (OperationCanceledException) { /*Do nothing we are already doting it at base viewmodel & vice versa*/ }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call leaves response null and is reported as a failure.
            if (response != null && response.Result)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Info, "Promised Payment date for selected invoice(s) have been saved successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Failed to save Promised Payment date for selected invoice(s).");
            }           

            // The request is cleaned up and the dialog closed whether the save worked or failed,
            // so a failed save cannot be retried from this dialog.
            CleanUpExtraInfo();

            // The calling tab is refreshed after both success and failure.
            if (_refreshTabAction != null)
            {
                _refreshTabAction.Invoke();
            }

            CloseAfterSave();
        }


        /// <summary>
        /// Does the necessary work when view model close.
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;
            _refreshTabAction = null;
            // Safe to call again after SaveAsync, because CleanUpExtraInfo checks for null first.
            CleanUpExtraInfo();
            base.Cleanup();
        }

        /// <summary>
        /// Cleanups the extra information.
        /// </summary>
        private void CleanUpExtraInfo()
        {
            if (InvoiceExtraInfo != null)
            {
                InvoiceExtraInfo.Cleanup();
                InvoiceExtraInfo = null;
            }
        }
        #endregion
    }
}
