/*
 * Holds the sales invoice header's display flags, validation rules, supplier bank binding,
 * purchase-order lookup and reactions to field changes. Most After...Changed overrides end in
 * RaiseValueChanges, which refreshes command availability, runs the attached OnChanged action and
 * recomputes the recharge and missing-aux flags from the lines. Supplier banks are cached in
 * _supplierBankList and filtered per currency by BindBankList, so a currency change clears the
 * bank and rebinds. A PO number triggers an asynchronous lookup (GetPO) that may ask the user to
 * accept a currency mismatch and can restore the previous number. Validate combines the header
 * rules registered in AddValidationRules with per-line validation.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Themes.Globalization;

#endregion

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    #region Header Specific Properties

    public partial class SalesInvoiceHeaderWrapperViewModel : InvoiceHeaderTemporaryMainViewModel
    {
        /// <summary>
        /// Adds or removes one attribute flag through _attributeManager and writes the combined
        /// value back to Attribute. If there is no manager, nothing happens and Attribute keeps its
        /// value.
        /// </summary>
        private void ChangeAttributeValue(bool attributeAdded, TemporaryInvoiceHeaderAttribute attribute)
        {
            if (_attributeManager != null)
            {
                if (attributeAdded)
                {
                    _attributeManager.AddAttribute(attribute);
                }
                else
                {
                    _attributeManager.RemoveAttribute(attribute);
                }
                Attribute = (int)_attributeManager.CurrentAttributeValue;
            }
        }
        /// <summary>
        /// Examples: a credit invoice totalling 50 gives IncreaseGood. A recharge/recovery credit
        /// invoice totalling -50 also gives IncreaseGood. A non-credit invoice is always Neutral.
        /// </summary>
        public KPI FunctionalAmountColor
        {
            get
            {
                if ((IsRechargeRecovery && IsCreditInvoice && TotalAmount < 0) || (IsCreditInvoice && TotalAmount > 0))
                {
                    return KPI.IncreaseGood;
                }

                return KPI.Neutral;
            }
        }

        public string CreditNoteCode => IsCreditInvoice ? "Cr" : string.Empty;

        public string InvoicingCompany => SupplierAccountingCompanyId + " - " + SupplierCompanyName;

        // Callouts
        public CalloutViewModel<string, CompanyEntityDetails> InvoicingCompanyDetail { get; private set; }

        public bool IsRechargeRecovery
        {
            get { return _isRechargeRecovery; }
            set { Set(() => IsRechargeRecovery, ref _isRechargeRecovery, value); }
        }

        /// <summary>
        /// Examples: a credit invoice with no recharge lines and a total of -20 shows "-". A
        /// recharge credit invoice totalling -20 shows nothing. Any credit invoice totalling +20
        /// shows "-". A zero total never shows a sign.
        /// </summary>
        public string ShowNegativeSign => (!IsRechargeRecovery && IsCreditInvoice && TotalAmount < 0) || (IsCreditInvoice && TotalAmount > 0) ? "-" : string.Empty;

        /// <summary>
        /// Builds a fresh key/description list from the enum on every read.
        /// </summary>
        public IEnumerable<KeyValuePair<InvoiceTemplateTypes, string>> InvoiceTemplateTypesList => EnumsHelper.GetEnumDataSource<InvoiceTemplateTypes>();

        public InvoiceTemplateTypes SelectedInvoiceTemplateValue
        {
            get { return _selectedInvoiceTemplateValue; }
            set
            {
                // Set returns true only when the value actually changes, so TemplateId is updated
                // only then. The SelectedInvoiceTemplateValue validation rule checks TemplateId,
                // not this enum.
                if (Set(() => SelectedInvoiceTemplateValue, ref _selectedInvoiceTemplateValue, value))
                {
                    TemplateId = EnumsHelper.GetKeyValue<InvoiceTemplateTypes>(value);
                }
            }
        }

        public List<SalesInvoicingSupportingDocumentWrapper> Documents { get; set; }

        public bool IsMultiPartInvoiceChanged { get; set; }

        public bool IsMultiPart
        {
            get { return _isMultiPart; }
            set
            {
                // Toggles the FromAxapta attribute flag and republishes Attribute. Unlike
                // ChangeAttributeValue there is no null check, so _attributeManager must exist
                // before this value changes.
                if (Set(() => IsMultiPart, ref _isMultiPart, value))
                {
                    if (_isMultiPart)
                    {
                        _attributeManager.AddAttribute(TemporaryInvoiceHeaderAttribute.FromAxapta);
                    }
                    else
                    {
                        _attributeManager.RemoveAttribute(TemporaryInvoiceHeaderAttribute.FromAxapta);
                    }
                    Attribute = (int)_attributeManager.CurrentAttributeValue;
                }
            }
        }

        public bool IsCreateAPEnabled
        {
            get { return _isCreateAPEnabled; }
            set
            {
                Set(() => IsCreateAPEnabled, ref _isCreateAPEnabled, value);
            }
        }

        public string ClientCompanyName
        {
            get { return _clientCompanyName; }
            set
            {
                Set(() => ClientCompanyName, ref _clientCompanyName, value);
            }
        }

        /// <summary>
        /// Clears the customer callout's current detail as a side effect and then always allows the
        /// call.
        /// </summary>
        private bool CanMakeCalloutCall(string arg)
        {
            if (CustomerDetail != null)
                CustomerDetail.Detail = null;
            return true;
        }

        /// <summary>
        /// Starts dirty tracking only if it is not already running, so repeated calls do not
        /// restart it.
        /// </summary>
        public void SetStartMarkingDirty()
        {
            if(!this.IsMarkDirty)
                SetStartMarkDirty();
        }
        /// <summary>
        ///     Changed Occured at attribute changed set from view
        /// </summary>
        /// <param name="attributeChangeAction"></param>

        public void AttachAttributeChangeAction(Action attributeChangeAction)
        {
            // Replaces any previously attached action. RaiseValueChanges invokes it on each header
            // value change.
            OnChanged = attributeChangeAction;
        }
        
        /// <summary>
        /// OnChanged runs before IsRechargeRecovery and IsAuxMissing are recomputed, so the
        /// callback sees the flag values from before this change. If InvoiceLinesCollection is
        /// null, both flags keep their old values.
        /// </summary>
        private void RaiseValueChanges()
        {
            RaisePropertyChanged(() => CanUserAddNewRows);

            BasicLineItemsCommand?.RaiseCanExecuteChanged();
            CreateFromMasterCommand?.RaiseCanExecuteChanged();
            LineDuplicationCommand?.RaiseCanExecuteChanged();
            RecoveriesAndRechargeCommand?.RaiseCanExecuteChanged();
            OnChanged?.Invoke();

            if (InvoiceLinesCollection != null)
            {
                // True if any line is a recovery, recharge or GL recovery. An empty collection
                // gives false.
                IsRechargeRecovery = InvoiceLinesCollection.Any(x => x.IsRecovery || x.IsRecharge || x.IsGLRecovery);
                IsAuxMissing = InvoiceLinesCollection.Any(x => x.IsAuxMissing);
            }
            RaiseCommandChanges();
        }

        public void SetInvoiceLineDetails(SpecialisedObservableCollection<InvoiceDetailTemporaryMainWrapperViewModel> invoiceLines)
        {
            InvoiceDetails = invoiceLines;
        }

        public void SetAttachments(List<SalesInvoicingSupportingDocumentWrapper> documents)
        {
            Documents = documents;
        }

        /// <summary>
        /// The busy counter is incremented here and always released in finally. A cancelled request
        /// is swallowed and leaves the previous _supplierBankList in place. Without an entity or
        /// supplier company id no request is made, but the busy counter is still paired.
        /// </summary>
        public async Task GetSupplierBanks()
        {
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                if (Entity != null && !string.IsNullOrEmpty(Entity.SupplierCompanyId))
                {
                    GetCompanyBankDetailsRequest req = new GetCompanyBankDetailsRequest();
                    req.CompanyId = Entity.SupplierCompanyId;
                    // Requests unmasked bank details, then filters them immediately for the
                    // current CurrencyId.
                    req.IsMaskDetails = false;
                    _supplierBankList = await VMService.DataService.AccountsServiceCoreAPI.GetCompanyBankDetails(req, token);

                    BindBankList(CurrencyId);
                }
            }
            catch (OperationCanceledException)
            {
                // Not to keep this exception
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Filters the cached supplier banks to the given currency. A null currency does nothing,
        /// and an empty or missing cache leaves BankList untouched. Example: the cache holds two
        /// USD banks and one EUR bank. For EUR, the single match is auto-selected and the PO is
        /// revalidated. For USD, both are listed and nothing is selected. For GBP, BankList becomes
        /// empty.
        /// </summary>
        public void BindBankList(string currency)
        {
            if (currency != null)
            {
                IsbankEnabled = !IsReversedEdit;

                if (_supplierBankList != null && _supplierBankList.Any())
                {
                    BankList = _supplierBankList.Where(x => x.CurrencyId == currency).ToList();
                    if (BankList.Count == 1)
                    {
                        SupplierBankId = BankList.Select(x => x.BankId).FirstOrDefault();
                        ValidatePONumber(this.PoNumber);
                    }

                    // An empty match raises the alert only once details have loaded, or when
                    // adding a sales-order invoice. The PO number is cleared before the alert is
                    // shown.
                    if (!BankList.Any() && (_isDetailsLoaded || (IsAdd && IsSalesOrderInvoice)))
                    {
                        PoNumber = null;
                        VMService.DialogService.Alert("Bank does not exist for currency '" + currency + "'.");
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the cached list without a service call, then binds it for the given currency.
        /// </summary>
        public void SetandBindSupplierBankList(string currency, List<AccountingCompanyBankDetail> bankList)
        {
            _supplierBankList = bankList;
            BindBankList(currency);
        }

        public void SetInvoiceRoutingList(List<Lookup> invoiceRoutingList)
        {
            _invoiceRoutingList = invoiceRoutingList;
        }

        #region Validation

        /// <summary>
        /// Each rule is keyed by property name and returns an error message, or null when valid.
        /// The InvoiceNumber rule applies only when _isMasterRequired is true, and the DepartmentId
        /// rule only when it is false, so exactly one of the two can fire.
        /// </summary>
        private void AddValidationRules()
        {
            ValidationRules.Add(nameof(CustomerCompanyId), () =>
            {
                if (string.IsNullOrWhiteSpace(CustomerCompanyId))
                {
                    return "Customer is missing.";
                }
                return null;
            });

            ValidationRules.Add(nameof(CurrencyId), () =>
            {
                if (string.IsNullOrWhiteSpace(CurrencyId))
                {
                    return "Currency is Missing.";
                }
                return null;
            });

            ValidationRules.Add(nameof(InvoiceDate), () =>
            {
                if (!InvoiceDate.HasValue)
                {
                    return "Date is missing.";
                }
                return null;
            });

            // This rule is attached to SelectedInvoiceTemplateValue but checks TemplateId, which
            // that property's setter keeps in step.
            ValidationRules.Add(nameof(SelectedInvoiceTemplateValue), () =>
            {
                if (string.IsNullOrWhiteSpace(TemplateId))
                {
                    return "Invoice template is missing.";
                }
                return null;
            });

            ValidationRules.Add(nameof(InvoiceNoteNote), () =>
            {
                if (string.IsNullOrWhiteSpace(InvoiceNoteNote))
                {
                    return "Description is missing.";
                }
                return null;
            });

            ValidationRules.Add(nameof(InvoiceNumber), () =>
            {
                if (string.IsNullOrWhiteSpace(InvoiceNumber) && _isMasterRequired)
                {
                    return "Master name is missing.";
                }
                return null;
            });

            // The client is mandatory only for indirect invoices.
            ValidationRules.Add(nameof(ClientCompanyId), () =>
            {
                if (string.IsNullOrWhiteSpace(ClientCompanyId) && Indirect)
                {
                    return "Client is missing.";
                }
                return null;
            });

            ValidationRules.Add(nameof(DepartmentId), () =>
            {
                if (string.IsNullOrWhiteSpace(DepartmentId) && !_isMasterRequired)
                {
                    return "Invoice Routing is missing.";
                }
                return null;
            });

            // Start date rules, in priority order: it is required when any line needs service
            // dates and the validations are shown, and it is required whenever an end date exists.
            // Example: From = 15th and To = 10th fails both this rule and the end-date rule, with
            // mirrored messages.
            AddPropertyValidation(() => InhSrvPeriodFrom, () =>
            {
                if (!InhSrvPeriodFrom.HasValue && InvoiceLinesCollection.Where(x => x.IsServiceDateMandatory).Any() && ShowServiceDateValidations)
                {
                    return "Service start date is missing.";
                }
                else if (InhSrvPeriodTo.HasValue && !InhSrvPeriodFrom.HasValue)
                {
                    return "Service start date is missing.";
                }
                else if (InhSrvPeriodFrom.HasValue && InhSrvPeriodTo.HasValue && InhSrvPeriodTo < InhSrvPeriodFrom)
                {
                    return "From date should be less than to date.";
                }
                return null;
            });

            // Mirrors the start-date rule. An end date is required when a start date exists or
            // when a line makes service dates mandatory.
            AddPropertyValidation(() => InhSrvPeriodTo, () =>
            {
                if (!InhSrvPeriodTo.HasValue && InvoiceLinesCollection.Where(x => x.IsServiceDateMandatory).Any() && ShowServiceDateValidations)
                {
                    return "Service end date is missing.";
                }
                else if (!InhSrvPeriodTo.HasValue && InhSrvPeriodFrom.HasValue)
                {
                    return "Service end date is missing.";
                }
                else if (InhSrvPeriodFrom.HasValue && InhSrvPeriodTo.HasValue && InhSrvPeriodTo < InhSrvPeriodFrom)
                {
                    return "To date should be greater than from date.";
                }
                return null;
            });
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so when the header fails, the details are not validated
        /// and the "Mandatory details" alert is not shown. dValid is always true and does not
        /// affect the result.
        /// </summary>
        public override bool Validate()
        {
            bool hValid = ValidateHeader() && ValidateDetails();
            bool dValid = true;
            return hValid && dValid;
        }

        public bool ValidateHeader()
        {
            bool hasMandatoryAttachments = true;
            // hasMandatoryAttachments is always true, so the result equals the base validation of
            // the registered rules.
            return base.Validate() && hasMandatoryAttachments;
        }

        public bool ValidateDetails()
        {
            // A null or empty detail list counts as invalid. All stops at the first line whose
            // Validate returns false, so later lines are not validated on that pass.
            var validDetails = InvoiceDetails != null && InvoiceDetails.Any() && InvoiceDetails.All(x => x.Validate());
            if (!validDetails)
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Mandatory details are missing.");
            }
            return validDetails;
        }

        /// <summary>
        /// Starts the PO lookup without awaiting it, so the caller continues before the result or
        /// any dialog. It is skipped when the PO number is blank or no customer accounting company
        /// is set.
        /// </summary>
        public void ValidatePONumber(string poNumber)
        {
            if (!string.IsNullOrWhiteSpace(poNumber) && !string.IsNullOrEmpty(CustomerAccountingCompanyId))
            {
                 Task task = GetPO(poNumber);
            }
        }

        #endregion Validation

        #region No Axapta Purchase Order

              
        /// <summary>
        /// Caches the deferred income accounts mapped to the supplier accounting company. On
        /// cancellation the earlier cache is kept, and the busy counter is always released.
        /// </summary>
        public async Task GetDeferredIncomeMappedAccount(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _deferredIncomeAccount = await VMService.DataService.SSFinanceAPI.GetDefferedIncomeMappedAcc(Entity.SupplierAccountingCompanyId, token);
            }
            catch (OperationCanceledException)
            {
                //Not to keep this exception
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Returns true when a line uses a mapped deferred income account while another line uses a
        /// different account. Only the first matching mapped account is compared. Example: mapped
        /// {A}, line accounts {A, B} gives true. Lines {A, A} give false. Lines {B} give false
        /// because nothing matches.
        /// </summary>
        public bool ValidateAccountDetails()
        {
            bool accountExists = false;
            string selecteDefferedIncomeAccount = null;

            if (_deferredIncomeAccount != null && _deferredIncomeAccount.Any())
            {
                if(InvoiceLinesCollection != null && InvoiceLinesCollection.Any())
                {
                    accountExists = _deferredIncomeAccount.Select(x => x.AccountCode).ToList().Where(y => InvoiceLinesCollection.Select(z => z.AccountId).Contains(y)).Any();
                }
            }
            if (accountExists)
            {
                selecteDefferedIncomeAccount = _deferredIncomeAccount.Select(x => x.AccountCode).Where(y => InvoiceLinesCollection.Select(z => z.AccountId).Contains(y)).FirstOrDefault();

                if (InvoiceLinesCollection != null && InvoiceLinesCollection.Any())
                {
                    ShowAccountValidation = InvoiceLinesCollection.Where(x => x.AccountId != selecteDefferedIncomeAccount).Any();
                }
            }
            else
            {
                ShowAccountValidation = false;
            }
            return ShowAccountValidation;
        }
        
        #endregion No Axapta Purchase Order

        /// <summary>
        /// Sets the service-date requirement flag when any line needs service dates. An empty or
        /// null line collection clears it.
        /// </summary>
        private void ShowServiceDateMandatoryRequired()
        {
            if (InvoiceLinesCollection != null && InvoiceLinesCollection.Any())
            {
                IsServiceDateMandatoryRequired = InvoiceLinesCollection.Where(x => x.IsServiceDateMandatory).Any();
            }
            else
            {
                IsServiceDateMandatoryRequired = false;
            }
        }

        /// <summary>
        /// Looks up the incoming value, not the current PoNumber, before the assignment completes.
        /// </summary>
        protected override void BeforePONumberChanging(ref string value)
        {
            ValidatePONumber(value);
        }

        #region Axapta Purchase Order

        /// <summary>
        /// Outcomes: if the number matches a PO still waiting for confirmation, CreateAPInvoice is
        /// cleared and nothing else happens. A live PO in a different currency asks for
        /// confirmation. A live PO in the same currency is applied directly. A missing, incomplete
        /// or deleted PO triggers the cleared alert and resets PurchaseOrder.
        /// </summary>
        private async Task GetPO(string poNumber)
        {
            if (_purchaseOrder != null && poNumber == _purchaseOrder.OrdOrderNo)
            {
                CreateAPInvoice = false;
                return;
            }

            PurchOrderDetails po = await GetPOAsync(poNumber);

            if (po != null && !string.IsNullOrWhiteSpace(po.CoyId) && !string.IsNullOrWhiteSpace(po.OrdOrderNo))
            {
                if (po.CurId != CurrencyId && po.OrdDeleted == 0)
                {
                    // Remembers the current pending PO number so that a No answer can put it back.
                    _previousPoNumber = (_purchaseOrder != null) ? _purchaseOrder.OrdOrderNo : null;
                    _purchaseOrder = po;
                    DialogParameters parameter = new DialogParameters()
                    {
                        Content = "'Vessel PO No.' currency differs from invoice header currency. Are you sure you want to continue?",
                        CancelButtonContent = "No",
                        OkButtonContent = "Yes",
                        Closed = response =>
                        {

                            // A null response, such as a dialog closed without choosing, is
                            // treated as No.
                            if ((response ?? false))
                            {
                                // _purchaseOrder is still set while PoNumber is assigned here, so
                                // a lookup re-entered for the same number stops at the
                                // early-return guard. It is cleared only afterwards.
                                PoNumber = _purchaseOrder.OrdOrderNo;
                                PurchaseOrder = _purchaseOrder;
                            }
                            else
                            {
                                PoNumber = _previousPoNumber;
                            }
                            _purchaseOrder = null;
                            // The edit callback receives true only for an explicit Yes.
                            _onEditPoChange?.Invoke(response.HasValue ? response.Value : false);
                        }
                    };
                    VMService.DialogService.Confirm(parameter);
                    return;
                }

                if (po.OrdDeleted == 0)
                {
                    PurchaseOrder = po;
                    PoNumber = po.OrdOrderNo;
                    return;
                }
            }

            // This branch is also reached when GetPOAsync returns null after a cancellation.
            VMService.DialogService.AlertOnUI(MessageType.Info, "'Vessel PO No.' cleared since not found for customer accounting company.");
            PurchaseOrder = null;
            _onEditPoChange?.Invoke(false);
        }

        private async Task<PurchOrderDetails> GetPOAsync(string poNumber)
        {
            // Releases the previous lookup's token before creating a new one, so only the latest
            // PO lookup is kept. The customer accounting company is the company key for the
            // request.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            PurchOrderDetails req = new PurchOrderDetails { CoyId = CustomerAccountingCompanyId, OrdOrderNo = poNumber };

            try
            {
                return await VMService.DataService.PurchasingDataserviceAPI.GetPurchaseOrderDetails(req, token);
            }
            catch (OperationCanceledException)
            {
                // A cancelled lookup yields null, which GetPO handles like a PO that was not
                // found.
                return null;
            }
        }  
        
        #endregion Axapta Purchase Order

        #region Value Changed Actions

        /// <summary>
        /// No adjustment is made to these company ids before they change.
        /// </summary>
        protected override void BeforeCustomerAccountingCompanyIdChanging(ref string value)
        {
        }

        protected override void BeforeCustomerComapnyIdChanging(ref string value)
        {
        }

        protected override void BeforeClientAccountingCompanyIdChanging(ref string value)
        {
        }

        protected override void BeforeClientCompanyIdChanging(ref string value)
        {
        }

        /// <summary>
        /// For a multipart invoice that has not yet been confirmed as changed, switching away from
        /// _headerCurrency asks whether to break the group. Yes sets IsMultiPartInvoiceChanged, so
        /// later currency changes do not ask again. No reassigns CurrencyId to _headerCurrency.
        /// When a PO is available, value is overwritten with the current currency, so the change is
        /// discarded with an info alert.
        /// </summary>
        protected override void BeforeCurrencyIdChanged(ref string value)
        {
            string currId = value;
            if (IsMultiPart && !IsMultiPartInvoiceChanged && !_headerCurrency.Equals(currId))
            {
                var dialogParam = new DialogParameters()
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "Selected invoice is part of group.\nChanges made will break the group & delete all non-issued invoices in the group.\nAre you sure you want to make changes?",
                    Closed = userSelection =>
                    {
                        if (userSelection.HasValue && userSelection.Value)
                        {
                            IsMultiPartInvoiceChanged = true;
                        }
                        else if (!_headerCurrency.Equals(currId))
                        {
                            CurrencyId = _headerCurrency;
                        }
                    }
                };
                VMService.DialogService.Confirm(dialogParam);
            }
            else if (IsPOAvailable)
            {
                value = base.CurrencyId;
                VMService.DialogService.AlertOnUI(MessageType.Info, "Cannot modify 'Currency' & 'Create A/P Invoice' when 'Vessel PO No.' is available.");
            }
        }

        protected override void AfterAttributeChanged()
        {
            RaiseValueChanges();
        }

        protected override void AfterCurrencyIdChanged()
        {
            // The selected bank is cleared before rebinding because BindBankList filters banks per
            // currency. A null currency disables bank selection.
            SupplierBankId = null;
            if (CurrencyId != null)
            {
                IsbankEnabled = !IsReversedEdit;
                BindBankList(CurrencyId);
            }
            else
            {
                IsbankEnabled = false;
            }

            // Notifies listeners of the new currency before the general value-change refresh runs.
            SetHeaderCurrency?.Invoke(CurrencyId);
            OnCurrencySelection?.Invoke(this, null);
            RaiseValueChanges();
        }

        protected override void AfterCustomerAccountingCompanyIdChanged()
        {
            // The PO is revalidated because GetPOAsync looks up the PO under the customer
            // accounting company.
            ValidatePONumber(PoNumber);
            RaiseValueChanges();
        }

        protected override void AfterCustomerCompanyIdChanged()
        {
            OnCustomerCompanySelection?.Invoke(this, null);
            RaiseValueChanges();
        }

        protected override void AfterClientCompanyIdChanged()
        {
            RaiseValueChanges();
        }

        protected override void AfterClientAccountingCompanyIdChanged()
        {
            RaiseValueChanges();
        }

        protected override void AfterCustomerReferenceNumberChanged()
        {
            RaiseValueChanges();
        }

        protected override void AfterDefaultTaxCodeChanged()
        {
            RaiseValueChanges();
            RaisePropertyChanged(() => TaxCodeToDisplay);
            // The default tax code is pushed to the lines only if it appears in TaxCodeList.
            // Example: with the default "V20" and a list containing V20, that entry is applied
            // through SetHeaderTaxCode. If "V20" is not in the list, the lines are left unchanged.
            if (!string.IsNullOrWhiteSpace(DefaultTaxCode) && TaxCodeList != null && TaxCodeList.Any() && TaxCodeList.Any(x => x.TaxCodeId == DefaultTaxCode) && InvoiceLinesCollection != null)
            {
                InvoiceLinesCollection.SetHeaderTaxCode(TaxCodeList.Where(x => x.TaxCodeId == DefaultTaxCode).First());
            }
        }

        #endregion Value Changed Actions

        protected override void AfterInvoiceAddressPreambleChanged()
        {
            RaiseValueChanges();
        }
    }
    #endregion Header Specific Properties
}
