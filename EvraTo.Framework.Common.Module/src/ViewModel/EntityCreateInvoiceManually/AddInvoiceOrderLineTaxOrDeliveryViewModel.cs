/*
 * Drives a popup that adds a single tax or delivery line to a manually created invoice.
 * RefreshAsync reads the navigation dictionary and builds a fresh
 * EntityPOInvoiceOrderLineDetailViewModel set up for the chosen account type; for tax it also
 * loads tax codes while the dialog is busy. AddLineDetailCommand checks the currency of a delivery
 * account, validates the line, hands it to the caller's callback and closes the dialog. Close and
 * Cleanup release the line, the callback and the command.
 */
using System;

using System.Threading.Tasks;
using CefSharp;
using CefSharp.Wpf;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;

using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityCreateInvoiceManually
{
    public partial class AddInvoiceOrderLineTaxOrDeliveryViewModel : BaseNavigationViewModel
    {
        string _chhId;
        string _accountingCompanyId;

        InvoicePOAccountType _poAccType;

        EntityPOInvoiceOrderLineDetailViewModel _lineDetail;
        string currency;
        string baseCurrency;
        public string AccountingCompanyId
        {
            get => _accountingCompanyId;
            set => Set(() => AccountingCompanyId, ref _accountingCompanyId, value);
        }
        public EntityPOInvoiceOrderLineDetailViewModel LineDetail
        {
            get => _lineDetail;
            set => Set(() => LineDetail, ref _lineDetail, value);
        }

        /// <summary>
        /// Caller-supplied callback that receives the finished line; AddLineDetail passes the
        /// result back through it.
        /// </summary>
        Action<EntityPOInvoiceOrderLineDetailViewModel> LineAdded;

        RelayCommand _addLineDetailCommand;

        public RelayCommand AddLineDetailCommand => _addLineDetailCommand ??
            (_addLineDetailCommand = new RelayCommand(AddLineDetail, CanAddLineDetail));

        public override async Task RefreshAsync(object parameter)
        {
            var parameters = parameter as Dictionary<string, object>;
            string orderType = null;
            // Every key read below must be present, because the Dictionary indexer throws on a
            // missing key, and only OrderType tolerates a null value. With no dictionary the
            // fields keep their earlier values and orderType stays null.
            if (parameters != null)
            {
                AccountingCompanyId = parameters["InvoicedCoyId"].ToString();
                _chhId = Convert.ToString((parameters["CharterId"]));
                LineAdded = (Action<EntityPOInvoiceOrderLineDetailViewModel>)parameters["ActionToBePerformed"];
                _poAccType = (InvoicePOAccountType)parameters["AccountType"];
                orderType = parameters["OrderType"]?.ToString();
                currency = parameters["CurrencyId"].ToString();
                baseCurrency = parameters["BaseCurrency"].ToString();
            }

            SetTitle();
            
            LineDetail = new EntityPOInvoiceOrderLineDetailViewModel(NavigationContext, new EntityPOInvoiceOrderLineDetail(), true, true, orderType,false) { Currency = currency, BaseCurrency = baseCurrency };
            // The company is assigned before the lookups are initialised, and the account lookup
            // is given the charter id read above.
            LineDetail.AccountingCompanyId = AccountingCompanyId;
            LineDetail.InitializeAllAuxCodeLookUp();
            LineDetail.InitialiseAccountLookup(_chhId);
            LineDetail.POAccType = _poAccType.GetKeyValue();
            LineDetail.AddValidationForTaxOrDelivery();
            LineDetail.IsFromPopup = true;

            if (_poAccType == InvoicePOAccountType.Tax)
            {
                // While tax codes load, the busy flag makes CanAddLineDetail false, which disables
                // the add command. An exception from the load is caught and ignored, and finally
                // releases the busy flag either way.
                AddIsBusy();
                try
                {
                    await LineDetail.SetTaxCodeList(null);
                }
                catch (Exception) { }
                finally { RemoveIsBusy(); }
            }
            // This runs after every setup step above, including the awaited tax code load.
            LineDetail.SetStartMarkDirty();
        }

        public override void Close()
        {
            // The line is cleaned up before base.Close, and the reference is cleared so a second
            // Close skips it.
            if(_lineDetail != null)
            {
                _lineDetail.Cleanup();
                _lineDetail = null;
            }

            base.Close();
        }

        private void SetTitle()
        {
            // Any account type other than Tax gets the delivery title.
            Title = _poAccType == InvoicePOAccountType.Tax ? "Add Tax" : "Add Delivery";
        }

        private bool CanAddLineDetail()
        {
            return !IsBusy && LineDetail != null;
        }

        private void AddLineDetail()
        {
            if (_poAccType == InvoicePOAccountType.Delivery)
            {
                if (LineDetail != null && LineDetail.AccountCodeLookup != null)
                {
                    // Only delivery lines are checked. An account whose currency type is
                    // Transactional passes. Any other account fails if it is Fixed while the
                    // invoice and base currencies differ, or if its currency differs from the
                    // invoice currency. Example: a Fixed USD account on a USD invoice with base
                    // currency EUR fails the first test.
                    if (LineDetail.AccountCodeLookup.SelectedItem != null && LineDetail.AccountCodeLookup.SelectedItem.ChartCurrencyType != ChartDetailCurrencyType.Transactional
                    && ((LineDetail.AccountCodeLookup.SelectedItem.ChartCurrencyType == ChartDetailCurrencyType.Fixed && !String.Equals(currency, baseCurrency)) || !String.Equals(LineDetail.AccountCodeLookup.SelectedItem.ChartCurrencyId, currency)))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Selected {0} account is invalid due to invoice currency and account currency mismatch: {1}.", "Delivery", LineDetail.AccountCode));
                        return;
                    }
                }
            }
            
            // Validation runs only after the currency check, so a delivery currency mismatch is
            // reported even when other fields are also invalid.
            if (!LineDetail.Validate())
                return;

            // The callback receives this same LineDetail instance, and then the dialog closes.
            // With no callback the dialog still closes and the line goes nowhere.
            LineAdded?.Invoke(LineDetail);

            CloseAfterSave();
        }

        public override void Cleanup()
        {
            // Drops the caller's callback and the cached command before the base cleanup.
            LineAdded = null;
            _addLineDetailCommand = null;
            base.Cleanup();
        }
    }
}
