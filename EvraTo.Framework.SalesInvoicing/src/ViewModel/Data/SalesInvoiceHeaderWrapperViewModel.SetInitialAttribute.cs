/*
 * Builds invoice detail lines from heads-on-billing input, fetches unit-of-measure, company and
 * currency-rate data, and sets up the invoice header attribute value for add, edit, copy and
 * reverse modes. SetInitialAttribute stores the header attribute definitions and, when reversing,
 * a snapshot of the original header attribute in ReversedInvoiceAttribute.
 * UpdateParentInvoiceAttributeInReverse depends on both, so it only does anything after
 * SetInitialAttribute has run with a non-null result. The header attribute is read into private
 * flag fields, adjusted through _attributeManager and written back to Attribute, with change
 * notifications raised so bound views refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Account;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateSalesInvoiceWizardViewModels;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public partial class SalesInvoiceHeaderWrapperViewModel : InvoiceHeaderTemporaryMainViewModel
    {
        /// <summary>
        /// Creates a new invoice line and, only when headsOnBillingLine is non-null, fills it.
        /// Account and rate come from headsOnBillingLine, while quantity, description, currency,
        /// tax and auxiliary fields come from line. When headsOnBillingLine is null, line is never
        /// read and the returned line keeps its constructor defaults.
        /// </summary>
        private InvoiceDetailTemporaryMain SetInvoiceDetailsForHOB(HOBBillingInputDetailsResponseViewModel headsOnBillingLine, HOBBillingLinesByHBIIdResponse line)
        {
            // Used only as the MultipliedBy factor, so each line is multiplied by 1 and the
            // quantity comes from HBI_Qty alone.
            var qty = 1;
            var invoiceLine = new InvoiceDetailTemporaryMain();
            // The manager is seeded with the new line's starting Attribute value, so it starts
            // from the line's default flags before any are added.
            var attributeManager = new AttributeManager<TemporaryInvoiceDetailAttribute>(AttributeDefinitionsForInvoiceDetail, invoiceLine.Attribute);
            if (headsOnBillingLine != null)
            {
                invoiceLine.AccountId = headsOnBillingLine.AccountCode;
                invoiceLine.Quantity = (double)line.HBI_Qty;
                invoiceLine.Rate = headsOnBillingLine.HBI_PerItemRate;
                // The line date is the invoice date when one is set, otherwise today. Both
                // branches mark the value as Unspecified so it carries no local or UTC kind.
                if (InvoiceDate.HasValue)
                {
                    invoiceLine.Date = DateTime.SpecifyKind(InvoiceDate.Value, DateTimeKind.Unspecified);
                }
                else
                {
                    invoiceLine.Date = DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Unspecified);
                }

                invoiceLine.UnitOfMeasure = "Each";
                invoiceLine.MultipliedBy = qty;
                invoiceLine.ItemDescription = line.HBI_Desc;
                invoiceLine.HBI_ID = line.HBI_Id;
                invoiceLine.CurrencyId = line.HBI_CurId;
                invoiceLine.TaxCode = line.HBI_TAX_ID;
                invoiceLine.AuxiliaryVessel = line.HBA_Vessel;
                invoiceLine.AuxiliaryGeneral1 = line.HBA_AuxGen1;
                invoiceLine.AuxiliaryGeneral2 = line.HBA_AuxGen2;
                invoiceLine.AuxiliaryGeneral3 = line.HBA_AuxGen3;
                invoiceLine.AuxiliaryVesselAux = line.HBA_AuxVessel;
                invoiceLine.AuxiliarySeasonal = line.HBA_Seasonal;
                invoiceLine.AuxiliaryNationality = line.HBA_Nationality;
                invoiceLine.AuxiliaryRank = line.HBA_Rank;
                invoiceLine.AuxiliaryShortCode = line.AUO_ShortCode;
                invoiceLine.AuxiliaryHfmc1 = line.HBA_HFMC1;
                invoiceLine.AuxiliaryHfmc3 = line.HBA_HFMC3;
                invoiceLine.ItemReference = "HOB";
                // The Hbi attribute is added only when the line carries an HBI id. An empty or
                // null HBI_Id leaves the attribute value unchanged.
                if (!string.IsNullOrEmpty(invoiceLine.HBI_ID))
                {
                    attributeManager.AddAttribute(TemporaryInvoiceDetailAttribute.Hbi);
                }

                // Writes the manager's value back to the line; without this the Hbi flag added
                // above would not reach the line.
                invoiceLine.Attribute = (int)attributeManager.CurrentAttributeValue;
            }

            return invoiceLine;
        }

        /// <summary>
        /// Get Unit Of Measure list.
        /// </summary>
        /// <param name="cancelToken">Cancellation Token.</param>
        /// <returns>List of UnitOfMeasureMain.</returns>
        private async Task<List<UnitOfMeasureMain>> GetUnitOfMeasureListList(CancellationToken cancelToken)
        {
            // Passes the token straight through; unlike GetCurrencyRate, cancellation and other
            // exceptions are not caught here.
            var unitOfMeasureList = await VMService.DataService.AccountsServiceCoreAPI.GetUnitOfMeasureList(cancelToken);

            return unitOfMeasureList;
        }

        private async Task<EntityAccountingCompanyDetail> GetEntityAccountingCompanyByCoyId(string coyId, CancellationToken cancelToken)
        {
            // Thin pass-through to the accounts service; any exception propagates to the caller.
            var entityAccountingComp = await VMService.DataService.AccountsServiceCoreAPI.GetEntityAccountingCompanyByCoyId(coyId, cancelToken);
            return entityAccountingComp;
        }

        /// <summary>
        /// Get the effective currency rates for the currencies in use.
        /// </summary>
        /// <param name="invoiceDetailTemporaries">invoice lines</param>
        /// <param name="token">cancellation token</param>
        /// <returns>List of CurrencyHistoryDetail.</returns>
        public async Task<List<CurrencyHistoryDetail>> GetCurrencyRate(
            InvoiceDetailLinesCollectionViewModel invoiceDetailTemporaries, CancellationToken token)
        {
            // USD and SGD are always requested, whatever currencies the lines or header use.
            var currencyIds = new List<string>
            {
                CurrencyConstants.USD.GetKeyValue(),
                CurrencyConstants.SGD.GetKeyValue()
            };
            if (invoiceDetailTemporaries != null && invoiceDetailTemporaries.Any())
            {
                // Each source is de-duplicated on its own, and overlaps between sources are
                // removed later. For example, lines in EUR, EUR and USD give USD, SGD, EUR, EUR,
                // USD at this point.
                currencyIds.AddRange(invoiceDetailTemporaries.Select(i => i.CurrencyId).Distinct().ToList());
            }

            if (FullCurrencyList != null && FullCurrencyList.Any())
            {
                currencyIds.AddRange(FullCurrencyList.Select(i => i.Identifier).Distinct().ToList());
            }

            // The header and base currencies are added only when non-empty, so an unset currency
            // never becomes a request key.
            if (!string.IsNullOrEmpty(_headerCurrency))
            {
                currencyIds.Add(_headerCurrency);
            }
            if (!string.IsNullOrEmpty(BaseCurrency))
            {
                currencyIds.Add(BaseCurrency);
            }
            // Final de-duplication across all sources; the example above becomes USD, SGD, EUR.
            currencyIds = currencyIds.Distinct().ToList();

            var rateEntityList = new List<CurrencyHistoryDetail>();
            try
            {
                // get the rate
                rateEntityList = await VMService.DataService.AccountsServiceCoreAPI.GetEffectiveCurrHistoryByDate(
                    currencyIds, DateTime.Now, token);
            }
            catch (OperationCanceledException)
            {
                // Ignore the Exception
            }

            return rateEntityList;
        }

        /// <summary>
        /// Reading headerTableAttributes.Result blocks the calling thread until the task completes.
        /// If the task or its result is null, nothing is set, including the stored definitions, and
        /// the credit-state update and value-change notifications are skipped.
        /// </summary>
        private void SetInitialAttribute(bool isCreateCreditNote, Task<List<TableAttribute>> headerTableAttributes)
        {
            if (headerTableAttributes != null && headerTableAttributes.Result != null)
            {
                // Kept so UpdateParentInvoiceAttributeInReverse can rebuild a manager later.
                _attributeDefinitionsForInvoiceHeader = headerTableAttributes.Result;
                // Add mode starts from an empty attribute value and only adds the company-master
                // and heads-on-billing flags as the mode fields require.
                if (IsAdd)
                {
                    _attributeManager = new AttributeManager<TemporaryInvoiceHeaderAttribute>(headerTableAttributes
                        .Result);
                    // IsCreditInvoice is set only when creating a credit note; a false argument
                    // leaves its current value in place.
                    if (isCreateCreditNote)
                    {
                        IsCreditInvoice = isCreateCreditNote;
                    }
                    if (_isMasterRequired)
                    {
                        _attributeManager.AddAttribute(TemporaryInvoiceHeaderAttribute.CompanyMasterDetails);
                    }

                    if (_isHOB)
                    {
                        _attributeManager.AddAttribute(TemporaryInvoiceHeaderAttribute.HeadsOnBilling);
                    }

                    Attribute = (int)_attributeManager.CurrentAttributeValue;
                }
                else
                {
                    // Edit, copy and reverse modes start from the existing header Attribute, so
                    // every flag below is read from or changed on the stored value.
                    _attributeManager = new AttributeManager<TemporaryInvoiceHeaderAttribute>(
                        headerTableAttributes
                            .Result,
                        Attribute);
                    _indirect = _attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.Indirect);
                    if (_indirect == true)
                    {
                        // Reinitialising the lookup to agents only could clear the selection, so
                        // the current customer is saved first and restored afterwards.
                        var indirectCompanyId = CustomerLookup.SelectedItem;
                        InitialiseCustomerLookup(new List<CompanyTypeEnum>
                        {
                            CompanyTypeEnum.Agent
                        });
                        CustomerLookup.SelectedItem = indirectCompanyId;
                    }

                    if (IsReverse)
                    {
                        // Snapshots the original invoice's attribute before the status flags are
                        // removed. UpdateParentInvoiceAttributeInReverse later builds the parent
                        // invoice's new value from this snapshot.
                        ReversedInvoiceAttribute = (int)_attributeManager.CurrentAttributeValue;
                        _attributeManager.RemoveAttribute(TemporaryInvoiceHeaderAttribute.Approved);
                        _attributeManager.RemoveAttribute(TemporaryInvoiceHeaderAttribute.Final);
                        _attributeManager.RemoveAttribute(TemporaryInvoiceHeaderAttribute.MultiPart);
                        _attributeManager.RemoveAttribute(TemporaryInvoiceHeaderAttribute.Invoiced);
                        _attributeManager.AddAttribute(TemporaryInvoiceHeaderAttribute.CreditNoteFlag);
                        _attributeManager.AddAttribute(TemporaryInvoiceHeaderAttribute.Editable);
                        _attributeManager.AddAttribute(TemporaryInvoiceHeaderAttribute.Reversed);
                    }

                    // Copies skip the AP-invoice setup. Otherwise IsCreateAPEnabled ends equal to
                    // whether AddToAPFLG is set.
                    if (!IsCopy)
                    {
                        _createAPInvoice = _attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.AddToAPFLG);
                        if (_createAPInvoice == true)
                        {
                            IsCreateAPEnabled = true;
                        }
                        IsCreateAPEnabled = _createAPInvoice;

                        // If the flag is set, CreateAPInvoice is forced on. If not, it is turned
                        // off, but the option is re-enabled when the selected customer entity has
                        // IsAPValid. For example, with no flag and an AP-valid customer,
                        // CreateAPInvoice is false and IsCreateAPEnabled is true.
                        if (IsCreateAPEnabled)
                        {
                            if (CreateAPInvoice == false)
                            {
                                CreateAPInvoice = true;
                            }
                        }
                        else
                        {
                            CreateAPInvoice = false;

                            if (CustomerLookup?.SelectedItem?.Entity != null && CustomerLookup.SelectedItem.Entity.IsAPValid == true)
                            {
                                IsCreateAPEnabled = true;
                            }
                        }
                    }
                    // These display flags are read after the reverse changes above but before the
                    // copy changes below. Reverse never touches them, and copy does not remove
                    // them.
                    _goods = _attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.Goods);
                    _forceOwnerAddress = _attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute
                        .ForceOwnerAddress);
                    _showLineItemDate = _attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute
                        .ShowLineItemDate);
                    _showZeroTotalLines = _attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute
                        .ShowZeroTotalLines);
                    _removeCoverInvoice = _attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute
                        .RemoveCoverInvoice);

                    _isAuxMissing = _attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.AuxMissing);
                    _hideReference = _attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.HideReference);

                    if (IsCopy)
                    {
                        // On copy, CompanyMasterDetails survives only when master details are
                        // still required. Status, printing, reversal and AP flags are cleared, and
                        // Editable is added so the new copy can be changed.
                        if (!_isMasterRequired)
                        {
                            _attributeManager.RemoveAttribute(TemporaryInvoiceHeaderAttribute.CompanyMasterDetails);
                        }

                        _attributeManager.RemoveAttribute(TemporaryInvoiceHeaderAttribute.BankDetails);
                        _attributeManager.RemoveAttribute(TemporaryInvoiceHeaderAttribute.Final);
                        _attributeManager.RemoveAttribute(TemporaryInvoiceHeaderAttribute.Approved);
                        _attributeManager.RemoveAttribute(TemporaryInvoiceHeaderAttribute.Invoiced);
                        _attributeManager.RemoveAttribute(TemporaryInvoiceHeaderAttribute.MultiPart);
                        _attributeManager.RemoveAttribute(TemporaryInvoiceHeaderAttribute.Printed);
                        _attributeManager.RemoveAttribute(TemporaryInvoiceHeaderAttribute
                            .PartialCreditNoteGiven);
                        _attributeManager.RemoveAttribute(TemporaryInvoiceHeaderAttribute.Reversed);
                        _attributeManager.RemoveAttribute(TemporaryInvoiceHeaderAttribute.AddToAPFLG);

                        _attributeManager.AddAttribute(TemporaryInvoiceHeaderAttribute.Editable);
                    }

                    if (IsReverse)
                    {
                        // A reversal is always treated as a single-part partial credit, whatever
                        // the stored flags say. Other modes read multi-part and credit-note state
                        // from the attribute value.
                        _isMultiPart = false;
                        _isCreditInvoice = true;
                        IsPartialCreditInvoice = true;
                    }
                    else
                    {
                        _isMultiPart = _attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.MultiPart);
                        _isCreditInvoice =
                            _attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.CreditNoteFlag);
                        IsPartialCreditInvoice = false;
                    }

                    // Only a plain edit marks the invoice as coming from a sales order. This never
                    // sets IsSalesOrderInvoice back to false.
                    if (!IsCopy && !IsReverse)
                    {
                        if (_attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.FromSalesOrder))
                        {
                            IsSalesOrderInvoice = true;
                        }
                    }

                    // Copies and reversals drop FromSalesOrder, so the new invoice is not tagged
                    // as sales-order based.
                    if (IsCopy || IsReverse)
                    {
                        if (_attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.FromSalesOrder))
                        {
                            _attributeManager.RemoveAttribute(TemporaryInvoiceHeaderAttribute.FromSalesOrder);
                        }
                    }

                    // The backing fields above were assigned directly, so change notifications are
                    // raised here for the bound properties.
                    RaisePropertyChanged(() => CreateAPInvoice);
                    RaisePropertyChanged(() => Goods);
                    RaisePropertyChanged(() => ForceOwnerAddress);
                    RaisePropertyChanged(() => ShowLineItemDate);
                    RaisePropertyChanged(() => ShowZeroTotalLines);
                    RaisePropertyChanged(() => RemoveCoverInvoice);
                    RaisePropertyChanged(() => Indirect);
                    RaisePropertyChanged(() => IsMultiPart);
                    RaisePropertyChanged(() => IsCreditInvoice);
                    RaisePropertyChanged(() => IsInvoiceTypeVisible);
                    RaisePropertyChanged(() => FunctionalAmountColor);
                    RaisePropertyChanged(() => CreditNoteCode);
                    RaisePropertyChanged(() => IsAuxMissing);
                    RaisePropertyChanged(() => HideReference);

                    // Writes the adjusted value back to the header; this runs after every copy or
                    // reverse change above.
                    Attribute = (int)_attributeManager.CurrentAttributeValue;
                }
                // Runs for both add and edit paths, so invoice lines pick up any credit state set
                // above.
                UpdateIsCreditChange();
                RaiseValueChanges();
            }
        }

        /// <summary>
        /// Updating IsCredit property in Collection ViewModel based on invoice type - Credit/Partial Credit Invoice
        /// </summary>
        private void UpdateIsCreditChange()
        {
            if (InvoiceLinesCollection != null)
            {
                // Lines are treated as credit when any of the three states holds. For example, a
                // reversal sets this true even if CreditNoteFlag was absent.
                InvoiceLinesCollection.SetIsCreditProperty(IsCreditInvoice || IsReverse || IsPartialCreditInvoice);
            }
        }

        public void UpdateParentInvoiceAttributeInReverse()
        {
            // Does nothing until SetInitialAttribute has stored the definitions. It starts from
            // the snapshot in ReversedInvoiceAttribute, not from the current header Attribute.
            if (_attributeDefinitionsForInvoiceHeader != null)
            {
                var attributeManager = new AttributeManager<TemporaryInvoiceHeaderAttribute>(
                            _attributeDefinitionsForInvoiceHeader, ReversedInvoiceAttribute);

                attributeManager.AddAttribute(TemporaryInvoiceHeaderAttribute.PartialCreditNoteGiven);

                // With TotalAmount 500 and OutStandingAmount 500 the difference is 0, so
                // PartialCreditNoteGiven is swapped for Reversed. With OutStandingAmount 200 the
                // difference is 300, so only PartialCreditNoteGiven stays.
                if ((TotalAmount - OutStandingAmount) == 0)
                {
                    attributeManager.RemoveAttribute(TemporaryInvoiceHeaderAttribute.PartialCreditNoteGiven);
                    attributeManager.AddAttribute(TemporaryInvoiceHeaderAttribute.Reversed);
                }
                // The result is stored back into ReversedInvoiceAttribute; the current header
                // Attribute is not changed.
                ReversedInvoiceAttribute = (int)attributeManager.CurrentAttributeValue;
            }
        }
    }
}
