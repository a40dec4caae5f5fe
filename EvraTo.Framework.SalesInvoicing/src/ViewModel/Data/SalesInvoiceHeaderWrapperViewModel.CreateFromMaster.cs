/*
 * Switches the sales invoice customer lookup between indirect and direct modes, and copies a
 * chosen master invoice into this header and its lines. IndirectCheckedUnchecked rebuilds the
 * customer lookup through InitialiseCustomerLookup with a company-type filter. It keeps the
 * current customer only when that customer qualifies as a shipping agent, and in indirect mode
 * moves a dropped customer to the client lookup. CreateFromMaster opens the master template
 * dialog, asking first when existing lines would be replaced. AttachActionAfterSelectingMaster
 * stores the chosen master in _convertedMasterInvoice, whose OnChanged event drives
 * SetInvoiceAttributeAfterSelectingMaster. It then calls SetMasterInvoiceDetails, which fills
 * InvoiceDetails, before BindInvoiceLines rebuilds the line collection from it.
 */
#region Using

using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateSalesInvoiceWizardViewModels;

#endregion


namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public partial class SalesInvoiceHeaderWrapperViewModel : InvoiceHeaderTemporaryMainViewModel
    {
        /// <summary>
        /// Rebuilds the customer lookup to match the Indirect flag. Indirect limits it to shipping
        /// agents, while direct allows principals, shipping agents and others. The previous
        /// selection survives only if it qualifies as a shipping agent, and the checks for that
        /// differ between the two branches.
        /// </summary>
        void IndirectCheckedUnchecked()
        {
            if (Indirect)
            {
                // Confirmation is needed only when editing a multi-part invoice that has not yet
                // been marked changed and whose selected customer is still the original company.
                // Every other case goes straight to the else branch without a dialog.
                if (IsEdit &&
                    IsMultiPart &&
                     !IsMultiPartInvoiceChanged &&
                    CustomerLookup.SelectedItem != null && CustomerLookup.SelectedItem.Entity != null && _oldCustomer != null &&
                    CustomerLookup.SelectedItem.Entity.CompanyId == _oldCustomer.Entity.CompanyId)
                {
                    DialogParameters prms = new DialogParameters
                    {
                        OkButtonContent = "Yes",
                        CancelButtonContent = "No",
                        Content = "Selected invoice is part of group.\nChanges made will break the group & delete all non-issued invoices in the group.\nAre you sure you want to make changes?",
                        Closed = (userSelection) =>
                        {
                            // On Yes, the group is marked changed and the lookup is rebuilt for
                            // shipping agents. The old customer is restored only if the first
                            // loaded company detail is a shipping agent with the old customer's
                            // CmpId and the old customer is AP-valid; otherwise the selection is
                            // emptied.
                            if (userSelection.HasValue && userSelection.Value)
                            {
                                IsMultiPartInvoiceChanged = true;
                                InitialiseCustomerLookup(new List<CompanyTypeEnum>
                                { CompanyTypeEnum.ShippingAgent });
                                if (_selectedCustomerLookupCompanyDetails.FirstOrDefault().CmtId == CompanyTypeEnum.ShippingAgent.GetKeyValue() &&
                                    _oldCustomer.Entity.CompanyId == _selectedCustomerLookupCompanyDetails.FirstOrDefault().CmpId && _oldCustomer.Entity.IsAPValid == true)
                                {
                                    CustomerLookup.SelectedItem = _oldCustomer;
                                }
                                else
                                {
                                    CustomerLookup.SelectedItem = null;
                                }
                            }
                            else
                            {
                                // A No answer, or a dialog closed with no value, puts the old
                                // customer back and sets Indirect to false, undoing the tick.
                                CustomerLookup.SelectedItem = _oldCustomer;
                                Indirect = false;
                            }
                        }
                    };
                    VMService.DialogService.Confirm(prms);
                }
                else
                {
                    // The current selection is captured here because InitialiseCustomerLookup
                    // clears the existing lookup and replaces CustomerLookup with a new instance.
                    BaseScrollItem<CompanySearchResponse> selectedCustomerItem = CustomerLookup.SelectedItem;

                    BaseScrollItem<CompanySearchResponse> selectedSATaxItem = null;
                    // In this branch any shipping-agent entry in the company details qualifies,
                    // not just the first one, and the customer must also be AP-valid.
                    if (CustomerLookup != null && CustomerLookup.SelectedItem != null && CustomerLookup.SelectedItem.Entity != null && _selectedCustomerLookupCompanyDetails != null && _selectedCustomerLookupCompanyDetails.Any())
                        if (_selectedCustomerLookupCompanyDetails.Any(x => x.CmtId == CompanyTypeEnum.ShippingAgent.GetKeyValue()) &&
                              CustomerLookup.SelectedItem.Entity.IsAPValid == true)
                        {
                            selectedSATaxItem = CustomerLookup.SelectedItem;
                        }
                    InitialiseCustomerLookup(new List<CompanyTypeEnum>
                    { CompanyTypeEnum.ShippingAgent });
                    CustomerLookup.SelectedItem = selectedSATaxItem;

                    // Example: a principal selected before ticking Indirect leaves
                    // selectedSATaxItem null, so it is not kept as customer and becomes the client
                    // selection instead.
                    if (ClientLookup != null &&
                        CustomerLookup.SelectedItem == null && selectedCustomerItem != null)
                    {
                        ClientLookup.SelectedItem = selectedCustomerItem;
                    }
                }
            }
            else
            {
                // The direct branch keeps the selection only when the first company detail is a
                // shipping agent, with no AP-validity check.
                BaseScrollItem<CompanySearchResponse> selectedSATaxItem = null;
                if (CustomerLookup != null && CustomerLookup.SelectedItem != null && CustomerLookup.SelectedItem.Entity != null && _selectedCustomerLookupCompanyDetails != null &&
                    _selectedCustomerLookupCompanyDetails.Any() && _selectedCustomerLookupCompanyDetails.FirstOrDefault().CmtId == CompanyTypeEnum.ShippingAgent.GetKeyValue())
                {
                    selectedSATaxItem = CustomerLookup.SelectedItem;
                }
                // Only SA can be indirect customers
                InitialiseCustomerLookup(new List<CompanyTypeEnum>
                {CompanyTypeEnum.Principal, CompanyTypeEnum.ShippingAgent, CompanyTypeEnum.Others
                });
                CustomerLookup.SelectedItem = selectedSATaxItem;

                // Leaving indirect mode clears the client lookup and both client ids, so no client
                // carries over to a direct invoice.
                if (ClientLookup != null)
                {
                    ClientLookup.Clear();
                    ClientCompanyId = null;
                    ClientAccountingCompanyId = null;

                }
            }
        }

        /// <summary>
        /// Gathers the header values the master template dialog receives into a dictionary keyed by
        /// plain strings, so renaming a key changes what the dialog gets. When lines already exist,
        /// the user must confirm first, because choosing a master replaces them.
        /// </summary>
        private void CreateFromMaster()
        {
            Dictionary<string, object> srDetailsData = new Dictionary<string, object>();
            srDetailsData.Add("InvoiceDate", InvoiceDate);
            srDetailsData.Add("ClientCmpId", ClientCompanyId);
            srDetailsData.Add("ClientCoyId", ClientAccountingCompanyId);
            srDetailsData.Add("IsCustomerCompanyTypeVessel", _isCustomerCompanyTypeVessel);
            srDetailsData.Add("IsClientCompanyTypeVessel", _isClientCompanyTypeVessel);

            if ((InvoiceDetails != null && InvoiceDetails.Any()) || (InvoiceLinesCollection != null && InvoiceLinesCollection.Any()))
            {
                DialogParameters prms = new DialogParameters
                {
                    Content = "Invoice lines step contains line(s), changing/selecting the master invoice will clear this line(s).\nAre you sure you want to clear existing line(s)?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = delegate (bool? returnValue)
                    {
                        // Only Yes sets IsMasterChanged and opens the dialog; No or a dismissed
                        // dialog leaves the lines alone and opens nothing.
                        if (returnValue.HasValue && returnValue.Value)
                        {
                            IsMasterChanged = true;
                            VMService.ModuleNavigationService.SalesInvoicing.CreateFromMasterTemplateDialogView(NavigationContext, CoyId, ChartHeaderId, SupplierCompanyName, BaseCurrency, CustomerCompanyId,
                                                                                                     CustomerAccountingCompanyId, srDetailsData);
                        }
                    }
                };
                // This repeats the outer condition, so inside this branch the confirmation is
                // always shown.
                if ((InvoiceDetails != null && InvoiceDetails.Any()) || (InvoiceLinesCollection != null && InvoiceLinesCollection.Any()))
                {
                    VMService.DialogService.Confirm(prms);
                }
            }
            else
            {
                VMService.ModuleNavigationService.SalesInvoicing.CreateFromMasterTemplateDialogView(NavigationContext, CoyId, ChartHeaderId, SupplierCompanyName, BaseCurrency, CustomerCompanyId,
                                                                                                    CustomerAccountingCompanyId, srDetailsData);
            }

        }

        /// <summary>
        /// A null item does nothing. Otherwise the master's OnChanged is hooked to resync header
        /// flags, the master is stored for that handler, and its values are copied.
        /// SetMasterInvoiceDetails must run before BindInvoiceLines because it assigns the
        /// InvoiceDetails that BindInvoiceLines reads.
        /// </summary>
        private void AttachActionAfterSelectingMaster(SalesInvoiceHeaderWrapperViewModel item)
        {
            if (item != null)
            {
                item.OnChanged += SetInvoiceAttributeAfterSelectingMaster;

                _convertedMasterInvoice = item;

                SetMasterInvoiceDetails(item);
                RaisePropertyChanged(() => SelectedInvoiceRouting);

                if (IsMasterChanged)
                {
                    IsMasterChanged = true;
                }

                BindInvoiceLines();
            }
        }

        /// <summary>
        /// Rebuilds InvoiceLinesCollection from InvoiceDetails. It stamps dates and customer
        /// details on the details, builds a new collection, wires each line's callbacks, numbers
        /// the lines, flags tax and read-only-currency lines, applies tax codes, and restores the
        /// currency and unit lists.
        /// </summary>
        private void BindInvoiceLines()
        {
            List<UnitOfMeasureMain> oldUom = null;

            if (InvoiceLinesCollection != null)
            {
                // The unit-of-measure list is saved before clearing because the new collection is
                // created without it and is given it back near the end.
                oldUom = InvoiceLinesCollection.UnitOfMeasureList;

                InvoiceLinesCollection.Clear();
            }
            if (InvoiceDetails != null && InvoiceDetails.Any())
            {
                foreach (var line in InvoiceDetails)
                {

                    // Every line gets the invoice date, or today when none is set. Its kind is set
                    // to Unspecified, dropping any Local or Utc marking the value carried.
                    if (InvoiceDate.HasValue)
                    {
                        line.Date = DateTime.SpecifyKind(InvoiceDate.Value, DateTimeKind.Unspecified);
                    }
                    else
                    {
                        line.Date = DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Unspecified);
                    }

                    line.CalculateInitailTaxPercentage(line.TaxAmount.GetValueOrDefault()); // for getting the percentage of the total tax amount
                    line.SetCustomerDetails(CustomerCompanyId, CustomerAccountingCompanyId, ClientAccountingCompanyId, ClientCompanyId, _isCustomerCompanyTypeVessel, _isClientCompanyTypeVessel);

                }
            }

            // The credit flag argument reduces to IsCreditInvoice || IsReverse ||
            // IsPartialCreditInvoice. For example, a plain invoice that is not reversed passes
            // false, and a reversed one passes true.
            InvoiceLinesCollection = new InvoiceLinesEditableCollectionViewModel(NavigationContext, InvoiceDetails.ToList(), SupplierAccountingCompanyId, ChartHeaderId, RaiseValueChanges, CurrencyId, BaseCurrency, InvoiceDate, RaiseValueChanges, UpdateTotalHeaderAmount,
                                                                                 !(!IsCreditInvoice && !IsReverse) || IsPartialCreditInvoice,
                                                                                  AttributeDefinitionsForInvoiceDetail, _defaultTaxAccount, SetSelectedTaxCode);

            if (InvoiceLinesCollection != null && InvoiceLinesCollection.Any())
            {
                // Lines are numbered from 1 in collection order, so three lines get 1, 2 and 3.
                int lineNumber = 1;
                foreach (var line in InvoiceLinesCollection)
                {
                    line.UpdateAccountSelectedItem();
                    line.AttachMultiPartDetailsChangedAction(InvoiceLinesCollection.ChangeEditStatus);
                    line.SetAuxMissingAttributeValue(true);
                    line.AttachAuxChangedAction(InvoiceLinesCollection.CheckForAuxMissing);
                    line.AddTaxAction(InvoiceLinesCollection.UpdateTaxLine);
                    line.AttachOnLineTotalChanged(UpdateTotalHeaderAmount);
                    line.LineNumber = lineNumber++;
                    // Lines are flagged as tax lines or read-only currency only when attribute
                    // definitions are loaded; without them both flags keep their existing values.
                    if (AttributeDefinitionsForInvoiceDetail != null)
                    {
                        AttributeManager<TemporaryInvoiceDetailAttribute> attributeManager = new AttributeManager<TemporaryInvoiceDetailAttribute>(AttributeDefinitionsForInvoiceDetail, line.Attribute);

                        if (attributeManager.AttributeExists(TemporaryInvoiceDetailAttribute.Tax))
                        {
                            line.IsTaxLine = true;
                        }
                        if (attributeManager.AttributeExists(TemporaryInvoiceDetailAttribute.CurrencyReadOnly))
                        {
                            line.IsCurrencyReadOnly = true;
                        }
                    }

                    // These three calls sit inside the loop, so they repeat once per line; with
                    // three lines UpdateTaxLine runs three times.
                    InvoiceLinesCollection.SetCustomerDetails(CustomerCompanyId, CustomerAccountingCompanyId, ClientAccountingCompanyId, ClientCompanyId, _isCustomerCompanyTypeVessel, _isClientCompanyTypeVessel);
                    InvoiceLinesCollection.UpdateTaxLine();
                    RaiseCommandChanges();
                }
            }


            // Each line gets the tax code whose TaxCodeId equals its TaxCode. When nothing
            // matches, FirstOrDefault passes null to SetTaxCode.
            if (InvoiceLinesCollection != null && InvoiceLinesCollection.Any() && TaxCodeList != null && TaxCodeList.Any())
            {
                foreach (var line in InvoiceLinesCollection)
                {
                    TaxCodeAndRateViewModel taxCodeItem = TaxCodeList.Where(x => x.TaxCodeId == line.TaxCode).FirstOrDefault();
                    line.SetTaxCode(taxCodeItem);
                }
            }
            // The full currency list and the saved unit list are put back on the new collection.
            // The unit list is null if there was no collection before.
            InvoiceLinesCollection.CurrencyList = FullCurrencyList;
            InvoiceLinesCollection.UnitOfMeasureList = oldUom;

            // SetStartMarkDirty is called last, after every value above has been set on the lines.
            if (InvoiceLinesCollection != null)
            {
                foreach (var wrapper in InvoiceLinesCollection)
                {
                    wrapper.SetStartMarkDirty();
                }
            }
        }

        /// <summary>
        /// Copies the master's header settings into this invoice. Attribute flags are read only
        /// when header attribute definitions are loaded; the template, department, note, payment
        /// term, default tax code, lines, preamble and currency are copied either way.
        /// </summary>
        private void SetMasterInvoiceDetails(SalesInvoiceHeaderWrapperViewModel selectedMaster)
        {
            if (selectedMaster != null)
            {
                if (_attributeDefinitionsForInvoiceHeader != null)
                {
                    AttributeManager<TemporaryInvoiceHeaderAttribute> atm = new AttributeManager<TemporaryInvoiceHeaderAttribute>(_attributeDefinitionsForInvoiceHeader, selectedMaster.Attribute);

                    //Existing attributes have to be added here
                    CreateAPInvoice = atm.AttributeExists(TemporaryInvoiceHeaderAttribute.CreateAPInvoice);
                    Goods = atm.AttributeExists(TemporaryInvoiceHeaderAttribute.Goods);
                    ForceOwnerAddress = atm.AttributeExists(TemporaryInvoiceHeaderAttribute.ForceOwnerAddress);
                    // ShowLineItemDate is read from the WithoutCharge attribute, and HideReference
                    // from HideReferenceCreateAP.
                    ShowLineItemDate = atm.AttributeExists(TemporaryInvoiceHeaderAttribute.WithoutCharge);
                    ShowZeroTotalLines = atm.AttributeExists(TemporaryInvoiceHeaderAttribute.ShowZeroTotalLines);
                    RemoveCoverInvoice = atm.AttributeExists(TemporaryInvoiceHeaderAttribute.RemoveCoverInvoice);
                    HideReference = atm.AttributeExists(TemporaryInvoiceHeaderAttribute.HideReferenceCreateAP);

                }
                // A TemplateId that matches no InvoiceTemplateTypes member falls back to Custom.
                SelectedInvoiceTemplateValue = EnumsHelper.HasValidEnumById<InvoiceTemplateTypes>(selectedMaster.TemplateId) ? EnumsHelper.GetEnumById<InvoiceTemplateTypes>(selectedMaster.TemplateId) : InvoiceTemplateTypes.Custom;
                DepartmentId = selectedMaster.DepartmentId;
                InvoiceNoteNote = selectedMaster.InvoiceNoteNote;
                PaymentTermValue = selectedMaster.PaymentTermValue;
                DefaultTaxCode = selectedMaster.DefaultTaxCode;
                InvoiceDetails = selectedMaster.InvoiceDetails;

                foreach (var line in InvoiceDetails)
                {
                    // A line's unit of measure is cleared when its description is not in the
                    // current collection's unit list. With no collection or an empty list, units
                    // are kept as they are.
                    if (InvoiceLinesCollection != null && InvoiceLinesCollection.UnitOfMeasureList != null && InvoiceLinesCollection.UnitOfMeasureList.Any())
                    {
                        bool doesUomExists = InvoiceLinesCollection.UnitOfMeasureList.Select(x => x.UnitOfMeasureDesciption).Contains(line.UnitOfMeasure);
                        if (!doesUomExists)
                        {
                            line.UnitOfMeasure = null;
                        }
                    }

                }

                // Auxiliaries are cleared on every copied line, so none carry over from the
                // master.
                InvoiceDetails.ToList().ForEach(x => x.ClearAuxiliaries());
                InvoiceAddressPreamblePreamble = selectedMaster.InvoiceAddressPreamblePreamble;

                // The header currency callback is assigned before CurrencyId changes below.
                SetHeaderCurrency = OnHeaderCurrencyChanged;

                // The master's currency is used only when exactly one entry in CurrencyList has
                // its id. An empty list, no match, or duplicate matches all leave CurrencyId null.
                if (CurrencyList != null && CurrencyList.Any() && CurrencyList.Where(x => x.Identifier == selectedMaster.CurrencyId).Count() == 1)
                {
                    CurrencyId = selectedMaster.CurrencyId;
                }
                else
                {
                    CurrencyId = null;
                }
            }
        }

        /// <summary>
        /// Passes the header currency to the line collection with the flag set to true. It does
        /// nothing while no collection exists yet.
        /// </summary>
        public void OnHeaderCurrencyChanged(string headerCurrency)
        {
            if (InvoiceLinesCollection != null)
            {
                InvoiceLinesCollection.SetHeaderCurrency(headerCurrency,true);
            }
        }

        /// <summary>
        /// Resyncs eight header flags from the stored master, including Indirect, which
        /// SetMasterInvoiceDetails does not copy. Each setter runs only when the value actually
        /// differs, so unchanged flags raise nothing.
        /// </summary>
        private void SetInvoiceAttributeAfterSelectingMaster()
        {
            if (_convertedMasterInvoice != null)
            {

                if (CreateAPInvoice != _convertedMasterInvoice.CreateAPInvoice)
                {
                    CreateAPInvoice = _convertedMasterInvoice.CreateAPInvoice;
                }
                if (ForceOwnerAddress != _convertedMasterInvoice.ForceOwnerAddress)
                {
                    ForceOwnerAddress = _convertedMasterInvoice.ForceOwnerAddress;
                }
                if (Goods != _convertedMasterInvoice.Goods)
                {
                    Goods = _convertedMasterInvoice.Goods;
                }
                if (ShowLineItemDate != _convertedMasterInvoice.ShowLineItemDate)
                {
                    ShowLineItemDate = _convertedMasterInvoice.ShowLineItemDate;
                }
                if (ShowZeroTotalLines != _convertedMasterInvoice.ShowZeroTotalLines)
                {
                    ShowZeroTotalLines = _convertedMasterInvoice.ShowZeroTotalLines;
                }
                if (RemoveCoverInvoice != _convertedMasterInvoice.RemoveCoverInvoice)
                {
                    RemoveCoverInvoice = _convertedMasterInvoice.RemoveCoverInvoice;
                }
                if (Indirect != _convertedMasterInvoice.Indirect)
                {
                    Indirect = _convertedMasterInvoice.Indirect;
                }
                if (HideReference != _convertedMasterInvoice.HideReference)
                {
                    HideReference = _convertedMasterInvoice.HideReference;
                }
            }
        }

        /// <summary>
        /// Clears the selection on the current lookup if one is set, then replaces the lookup with
        /// a new one. The new lookup is filtered to the given company types, AP-valid and activated
        /// accounting companies, shows credit and includes inter-company entries. Callers must save
        /// any selection they want to keep before calling.
        /// </summary>
        private void InitialiseCustomerLookup(List<CompanyTypeEnum> listOfCompanyTypes)
        {
            if (CustomerLookup.SelectedItem != null)
            {
                CustomerLookup.Clear();
            }
            CustomerLookup = null;
            CustomerLookup = new CompanyLookupControlViewModel(NavigationContext,
                new CompanyLookupParameters { CompanyTypes = listOfCompanyTypes, FetchAPValid = true, FetchOnlyActivatedAccountingCompanies = true, ShowCredit = true, FetchInterCompany = true },
                CustomerLookup_SelectedItemChanged);
        }
    }
}
