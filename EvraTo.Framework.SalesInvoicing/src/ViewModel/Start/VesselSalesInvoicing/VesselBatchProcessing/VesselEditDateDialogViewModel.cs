/*
 * A dialog that sets one new date on a list of vessel sales invoices in a single service request.
 * Refresh reads the invoice ids and a caller name from a dictionary parameter. Save checks that a
 * date is present, sends the ids and date to the accounts service and alerts success or failure.
 * It then closes the dialog and sends an MvvmLight message chosen by the caller name. Changing
 * EditDate marks the dialog dirty, and CanClose refuses while IsBusy is set.
 */
#region References

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Text;

using Telerik.Windows.Controls;

using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Common.Search;
using EvraTo.Framework.Resource.Images;
using System.Linq.Expressions;
using CommonServiceLocator;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
#endregion

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.VesselBatchProcessing
{
    public class VesselEditDateDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Starts as today's date with DateTimeKind.Unspecified. A null value fails the validation
        /// rule.
        /// </summary>
        DateTime? _editDate;
        /// <summary>
        /// Comes from the "InvoiceId" entry. It stays null if that entry is missing or is not a
        /// List&lt;string&gt;.
        /// </summary>
        List<string> _invoiceList;
        /// <summary>
        /// Compared exactly with "Invoice Operations" and "Issue Batch Processing". Any other
        /// value, or null, sends no message after saving.
        /// </summary>
        string _callerModule;

        #endregion

        #region Properties

        public DateTime? EditDate
        {
            get { return _editDate; }
            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // date does not mark the dialog dirty.
                if (Set(() => EditDate, ref _editDate, value))
                {
                    AddIsDirty();
                }
            }
        }

        #endregion

        #region Commands

        RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save)); }
        }

        #endregion

        #region Constructor and Destructor

        public VesselEditDateDialogViewModel()
            : base("Edit Date", "Edit Date")
        {
            // At design time the date goes through the setter. At runtime the field is written
            // directly and the change raised by hand, so the default date does not call
            // AddIsDirty; validation rules are registered only at runtime.
            if (IsInDesignMode)
            {

                EditDate = DateTime.Now.Date;
            }
            else
            {
                _editDate = DateTime.SpecifyKind(DateTime.Now.Date, DateTimeKind.Unspecified);
                RaisePropertyChanged(() => EditDate);
                AddValidationRules();
            }
        }

        #endregion

        #region Methods

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // A parameter that is not an IDictionary<string, object> is ignored, leaving the
                // caller and the invoice list as they were.
                var content = parameter as IDictionary<string, object>;

                if (content != null)
                {
                    if (content.ContainsKey("SalesInvoicing"))
                    {
                        _callerModule = content["SalesInvoicing"].ToString();
                    }
                    if (content.ContainsKey("InvoiceId"))
                    {
                        _invoiceList = content["InvoiceId"] as List<string>;
                    }
                }
            }
            base.Refresh(parameter);
        }

        private async void Save()
        {
            // Nothing is sent unless validation passes. The rule registered in AddValidationRules
            // fails when EditDate is null.
            if (Validate())
            {
                bool updated = false;
                var token = CreateCurrentCancelationToken();
                AddIsBusy();

                try
                {
                    // A cancelled call leaves updated false, so the error alert is shown.
                    updated = await VMService.DataService.AccountsServiceCoreAPI.EditVesselSalesInvoiceDate(new EditVesselSalesInvoiceDateRequest { InvIds = _invoiceList, DateTime = EditDate.Value }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                    // The dirty flag is cleared in finally, whatever the outcome of the request.
                    ClearIsDirty();
                }
                if (updated)
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Confirmation, "Invoice(s) date updated successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Invoice(s) date not updated.");
                }
                
                // The dialog closes whether or not the update succeeded, and the refresh message
                // is sent only after closing.
                CloseAfterSave();

                //send message to initial search view model to refresh the results
                if (_callerModule == "Invoice Operations")
                {
                    // The payload is null. The string is the MvvmLight token, so only recipients
                    // registered with that exact token receive it.
                    Messenger.Default.Send<VesselSalesInvoiceHeaderWrapperViewModel>(null, "Refresh vessel sales invoice list without changing search parameter");
                }
                else if (_callerModule == "Issue Batch Processing")
                {
                    Messenger.Default.Send<VesselSalesInvoiceHeaderWrapperViewModel>(null, "Issue Batch Processing");
                }
            }
        }

        private void AddValidationRules()
        {
            var propertyName = GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => EditDate);

            // Registers the rule only once per property name, so calling this again does not add a
            // duplicate.
            if (!ValidationRules.ContainsKey(propertyName))
            {
                ValidationRules.Add(propertyName, () =>
                {
                    if (!EditDate.HasValue)
                    {
                        return "Invoice date is missing.";
                    }
                    return null;
                });
            }
        }
        public override bool CanClose()
        {
            // For example, closing is refused between AddIsBusy and RemoveIsBusy in Save while the
            // service call is running.
            return !IsBusy;
        }

        public override void Cleanup()
        {
            if (_invoiceList != null)
            {
                // The list is the same object the caller put in the dictionary (the cast does not
                // copy it), so clearing it also empties the caller's list.
                _invoiceList.Clear();
                _invoiceList = null;
            }
            EditDate = null;
            _saveCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
