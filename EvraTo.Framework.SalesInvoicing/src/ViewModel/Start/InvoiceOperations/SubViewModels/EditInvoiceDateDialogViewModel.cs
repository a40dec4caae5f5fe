/*
 * Dialog that sets a new invoice date for a list of invoices and reports how many were changed.
 * Refresh receives the invoice ids and the caller's name from the navigation parameter, and the
 * date starts as today. Save validates, calls the accounts service with the date and ids, alerts
 * according to the ids that came back as not updated, signals the caller through the messenger,
 * and closes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    /// <summary>
    /// ViewModel for EditInvoiceDateDialogViewModel 
    /// </summary>
    public class EditInvoiceDateDialogViewModel : BaseNavigationViewModel
    {
        #region Private Variables
        DateTime? _editDate;
        List<string> _invoiceList;
        /// <summary>
        /// Name of the calling screen; decides which message Save sends so the right list reloads.
        /// </summary>
        string _callerModule;
        #endregion

        #region Public Properties
        public DateTime? EditDate
        {
            get { return _editDate; }
            set
            {
                if (Set(() => EditDate, ref _editDate, value))
                {
                    // Only real changes mark the dialog dirty.
                    AddIsDirty();
                }
            }
        }
        #endregion

        #region Commands
        private RelayCommand _saveCommand;
        /// <summary>
        /// Save Changes
        /// </summary>
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save)); }
        }
        #endregion

        #region Constructor
        public EditInvoiceDateDialogViewModel() : base("Edit Date", "Edit Date", null)
        {
            if (IsInDesignMode == true)
            {
                EditDate = DateTime.Now.Date;
            }
            else
            {
                // Writes the backing field directly so the starting date does not mark the dialog
                // dirty; the kind is Unspecified so only the date part is sent on.
                _editDate = DateTime.SpecifyKind(DateTime.Now.Date, DateTimeKind.Unspecified);
                RaisePropertyChanged(() => EditDate);
                AddValidationRules();
            }
        }
        #endregion

        #region Protected Methods
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                IDictionary<string, object> data = parameter as IDictionary<string, object>;
                if (data != null)
                {
                    if (data.ContainsKey("SalesInvoicing"))
                    {
                        // The caller's name is stored under the key "SalesInvoicing", and the ids
                        // under "InvoiceId" as a List of strings.
                        _callerModule = data["SalesInvoicing"].ToString();
                    }
                    if (data.ContainsKey("InvoiceId"))
                    {
                        _invoiceList = data["InvoiceId"] as List<string>;
                    }
                }
            }
            base.Refresh(parameter);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Save changes to API
        /// </summary>
        private async void Save()
        {
            if (Validate())
            {
                List<string> invoiceNotUpdated = null;
                // Each save gets its own cancellation token for the service call.
                var token = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    // The service returns the ids it could not update; on cancellation the result
                    // stays null, so no alert is shown and the dialog stays open.
                    invoiceNotUpdated = await VMService.DataService.AccountsServiceCoreAPI.EditSalesInvoiceDate(new Common.Model.Finance.EditSalesInvoiceDateRequest() { NewInvoiceDate = EditDate.Value, ListOfInvoiceIds = _invoiceList }, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                if (invoiceNotUpdated != null)
                {
                    // For example, with 5 invoices sent: 5 returned gives the error, 2 returned
                    // gives "updated for 3 invoice(s)", and an empty list gives the full success
                    // message.
                    if (_invoiceList.Count() == invoiceNotUpdated.Count())
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Invoice(s) date not updated.");
                    else if (invoiceNotUpdated.Any() && _invoiceList.Count() != invoiceNotUpdated.Count())
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, $"Invoice date updated for {_invoiceList.Count() - invoiceNotUpdated.Count()} invoice(s).");
                    else
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Invoice(s) date updated successfully.");
                    // Only these two caller names send a refresh message; any other caller gets no
                    // notice before the dialog closes.
                    if (_callerModule == "Invoice Operations")
                    {
                        Messenger.Default.Send<SalesInvoiceHeaderWrapperViewModel>(null, "Refresh invoice list without changing search parameter");
                    }
                    else if (_callerModule == "Issue Batch Processing")
                    {
                        Messenger.Default.Send<SalesInvoiceHeaderWrapperViewModel>(null, "Issue Batch Processing");
                    }
                    CloseAfterSave();
                }
            }
        }


        private void AddValidationRules()
        {
            var propEdit = ObservableObject.GetPropertyName(() => EditDate);
            if (!ValidationRules.ContainsKey(propEdit))
            {
                // The only rule: a date must be set before Save calls the service.
                ValidationRules.Add(propEdit, () =>
                {
                    if (!EditDate.HasValue)
                        return "Invoice date is missing.";
                    else
                        return null;
                });
            }
        }
        #endregion

        #region Overriden Methods
        public override void Cleanup()
        {
            #region Cleanup Commands
            _saveCommand = null;
            #endregion

            base.Cleanup();
        }

        #endregion
    }
}
