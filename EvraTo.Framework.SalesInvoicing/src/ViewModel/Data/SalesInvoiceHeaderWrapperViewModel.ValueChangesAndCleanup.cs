/*
 * Reacts to edits of the sales invoice header by re-raising value-change notifications, and does
 * extra work for a few fields. A new invoice copies its invoice date into the tax point date. A PO
 * number edit on a grouped invoice asks the user to confirm. Total amount and department edits
 * re-notify dependent display properties. RefreshAttributeVisibility folds several option flags
 * into one visibility flag. Cleanup releases child view models, collections, delegates, commands
 * and messenger registrations of this partial class, then hands over to the base cleanup.
 */
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{

    public partial class SalesInvoiceHeaderWrapperViewModel : InvoiceHeaderTemporaryMainViewModel
    {
        /// <summary>
        /// Raises value changes first, then may seed the tax point date from the new invoice date.
        /// </summary>
        protected override void AfterInvoiceDateChanged()
        {
            RaiseValueChanges();

            // Copies only for an unsaved invoice (empty or whitespace InvoiceId) with a date set
            // and no master required. For example, a new invoice dated to a given day gets the
            // same tax point date, while a saved invoice keeps whatever tax point date it already
            // has.
            if (string.IsNullOrWhiteSpace(InvoiceId) && InvoiceDate.HasValue && !_isMasterRequired)
            {
                TaxPointDate = InvoiceDate;
            }
        }
        /// <summary>
        /// This override and the other plain After...Changed overrides only forward the edit to
        /// RaiseValueChanges; they add no field-specific logic.
        /// </summary>
        protected override void AfterInvoiceNoteChanged()
        {
            RaiseValueChanges();
        }
        protected override void AfterInvoiceNumberChanged()
        {
            RaiseValueChanges();
        }
        protected override void AfterIssueDateChanged()
        {
            RaiseValueChanges();
        }

        protected override void AfterPaymentTermChanged()
        {
            RaiseValueChanges();
        }

        /// <summary>
        /// For a multi-part invoice, asks before letting a PO number edit break the group. Value
        /// changes are raised whatever the outcome of the condition.
        /// </summary>
        protected override void AfterPoNumberChanged()
        {
            // Prompts only when the invoice belongs to a group and the group has not already been
            // marked changed. The new PO number must also be non-empty and differ from
            // _oldPONumber. Once the user confirms, IsMultiPartInvoiceChanged is true and later
            // edits skip the prompt.
            if (IsMultiPart && !IsMultiPartInvoiceChanged && !string.IsNullOrEmpty(PoNumber) && PoNumber != _oldPONumber)
            {
                var dlgContent = new DialogParameters()
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "Selected invoice is part of group." + "\n" + "Changes made will break the group & delete all non-issued invoices in the group." + "\n" +
                    "Are you sure you want to make changes ?",
                    Closed = userSelection =>
                    {
                        // A null result or false counts as "No" and restores _oldPONumber. If that
                        // assignment runs this method again, PoNumber then equals _oldPONumber, so
                        // the condition fails and no second prompt appears.
                        if (userSelection != null && (bool)userSelection)
                        {
                            IsMultiPartInvoiceChanged = true;
                        }
                        else
                            PoNumber = _oldPONumber;
                    }
                };
                // The group is not broken here; confirming only sets IsMultiPartInvoiceChanged for
                // other code to act on.
                VMService.DialogService.Confirm(dlgContent);

            }
            RaiseValueChanges();
        }
        protected override void AfterSupplierBankIdChanged()
        {
            RaiseValueChanges();
        }
        protected override void AfterTaxPointDateChanged()
        {
            RaiseValueChanges();
        }

        protected override void AfterTemplateIdChanged()
        {
            RaiseValueChanges();
        }

        /// <summary>
        /// ShowNegativeSign and FunctionalAmountColor are re-notified so bindings that depend on
        /// the total refresh with it.
        /// </summary>
        protected override void AfterTotalAmountChanged()
        {
            this.RaisePropertyChanged(() => ShowNegativeSign);
            this.RaisePropertyChanged(() => FunctionalAmountColor);
            RaiseValueChanges();
        }
        /// <summary>
        /// The department edit re-notifies SelectedInvoiceRouting so its binding is read again
        /// after the department changes.
        /// </summary>
        protected override void AfterDepartmentIdChanged()
        {
            this.RaisePropertyChanged(() => SelectedInvoiceRouting);
            RaiseValueChanges();
        }
        protected override void AfterInhSrvPeriodFromChanged()
        {
            RaiseValueChanges();
        }
        protected override void AfterInhSrvPeriodToChanged()
        {
            RaiseValueChanges();
        }
        public void RefreshAttributeVisibility()
        {
            // True if any one of the seven flags is set. For example, Goods true with the rest
            // false makes attributes visible, and all seven false hides them.
            IsAttributeVisible = CreateAPInvoice || ForceOwnerAddress || Goods || ShowLineItemDate || ShowZeroTotalLines || RemoveCoverInvoice || HideReference;

        }

        /// <summary>
        /// Releases what this partial class holds so the view model and its children can be
        /// collected. Each block checks for null, so calling Cleanup on partly built state, or a
        /// second time, skips what is already gone.
        /// </summary>
        public override void Cleanup()
        {
            // Children get their own Cleanup before the collection is emptied, while they are
            // still reachable through it.
            if (_invoiceDetails != null)
            {
                _invoiceDetails.Cleanup();
                _invoiceDetails.Clear();
                _invoiceDetails = null;
            }

            if (_invoiceRoutingList != null)
            {
                _invoiceRoutingList.Clear();
                _invoiceRoutingList = null;
            }

            if (Documents != null)
            {
                Documents.Clear();
                Documents = null;
            }

            if (_bankList != null)
            {
                _bankList.Clear();
                _bankList = null;
            }

            if (_supplierBankList != null)
            {
                _supplierBankList.Clear();
                _supplierBankList = null;
            }

            // The attribute manager is only dereferenced; no cleanup is called on it.
            if (_attributeManager != null)
            {
                _attributeManager = null;
            }

            if (_deletedInvoiceDetailLineRowGuid != null)
            {
                _deletedInvoiceDetailLineRowGuid.Clear();
                _deletedInvoiceDetailLineRowGuid = null;
            }

            if (_scheduleRequest != null)
            {
                _scheduleRequest.Cleanup();
                _scheduleRequest = null;
            }

            if (InvoicingCompanyDetail != null)
            {
                InvoicingCompanyDetail.Cleanup();
                InvoicingCompanyDetail = null;
            }

            // Nulling these callbacks and the stored PO data drops references to outside handlers
            // so they do not keep this view model, or it them, alive.
            OnChanged = null;
            SetHeaderCurrency = null;
            _onEditPoChange = null;
            _purchaseOrder = null;

            OnCurrencySelection = null;
            OnCustomerCompanySelection = null;

            if (CustomerDetail != null)
            {
                CustomerDetail.Cleanup();
                CustomerDetail = null;
            }

            // Cached commands are dropped so they release any closures over this instance.
            _basicLineItemsCommand = null;
            _lineDuplicationCommand = null;
            _indirectCheckedUncheckedCommand = null;
            _createFromMasterCommand = null;
            _recoveriesAndRechargeCommand = null;
            // Unregisters with the same NavigationContext ID token used for the recharge/recovery
            // and HOB results. When NavigationContext is null the token passed is null.
            Messenger.Default.Unregister<IEnumerable<EntityRechargeRecoveryLinesResultViewModel>>(this, NavigationContext?.ID, AddFromRechargeRecovery);
            Messenger.Default.Unregister<IEnumerable<HOBBillingInputDetailsResponseViewModel>>(this, NavigationContext?.ID, AddFromHOB);

            // The HOB flag listener uses the fixed "IsHOB" token rather than the navigation ID.
            Messenger.Default.Unregister<bool>(this, "IsHOB", CheckIsHOB);

            _defInvRoutingForEntity = null;

            if (_customerLookup != null)
            {
                _customerLookup.Cleanup();
                _customerLookup = null;
            }

            if (_clientLookup != null)
            {
                _clientLookup.Cleanup();
                _clientLookup = null;
            }

            // Cleanup and clear currency list
            if (_currencyList != null)
            {
                _currencyList.Clear();
                _currencyList = null;
            }

            // Cleanup and clear invoice routing list
            if (_invoiceRouting != null)
            {
                _invoiceRouting.Clear();
                _invoiceRouting = null;
            }

            // Cleanup and clear tax code list
            if (_taxCodeList != null)
            {
                _taxCodeList.Clear();
                _taxCodeList = null;
            }

            // Cleanup invoice lines collection
            if (_invoiceLinesCollection != null)
            {
                // Items are cleaned up before the collection's own Cleanup so each line is
                // released while still reachable through it.
                _invoiceLinesCollection.CleanupItems();
                _invoiceLinesCollection.Cleanup();
                _invoiceLinesCollection = null;
            }

            // Cleanup and clear attributes lists
            if (_attributeDefinitionsForInvoiceHeader != null)
            {
                _attributeDefinitionsForInvoiceHeader.Clear();
                _attributeDefinitionsForInvoiceHeader = null;
            }
            if (AttributeDefinitionsForInvoiceDetail != null)
            {
                AttributeDefinitionsForInvoiceDetail.Clear();
                AttributeDefinitionsForInvoiceDetail = null;
            }

            // Clear selected lookup company details
            if (_selectedCustomerLookupCompanyDetails != null)
            {
                _selectedCustomerLookupCompanyDetails.Clear();
                _selectedCustomerLookupCompanyDetails = null;
            }

            // Cleanup converted master invoice
            if (_convertedMasterInvoice != null)
            {
                _convertedMasterInvoice.Cleanup();
                _convertedMasterInvoice = null;
            }

            // Cleanup old customer
            if (_oldCustomer != null)
            {
                _oldCustomer.Cleanup();
                _oldCustomer = null;
            }

            // Clear currency list
            if (FullCurrencyList != null)
            {
                FullCurrencyList.Clear();
                FullCurrencyList = null;
            }
            if (HOBInvoiceSummary != null)
            {
                HOBInvoiceSummary.Cleanup();
                HOBInvoiceSummary = null;
            }


            if (HOBInvoiceDetails != null)
            {
                HOBInvoiceDetails.Clear();
                HOBInvoiceDetails = null;
            }

            // Clear deferred income accounts
            if (_deferredIncomeAccount != null)
            {
                _deferredIncomeAccount.Clear();
                _deferredIncomeAccount = null;
            }

            if (_projectLookupControl != null)
            {
                _projectLookupControl.Cleanup();
                _projectLookupControl = null;
            }


            // Base cleanup runs last, after this class has released the state it adds on top of
            // the base view model.
            base.Cleanup();
        }
    }
}
