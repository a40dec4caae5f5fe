/*
 * Prepares a sales invoice header and its detail lines for four cases: copying an invoice,
 * reversing one as a partial credit note, building one from recharge-recovery data, and building
 * one from HOB data. In the copy flow, SetInvoiceHeaderForCopy takes header values and clears the
 * customer and reference fields, and SetInvoiceDetailsForCopy builds a new line from each source
 * line, trimming text and stripping some attribute flags. The client lookup handler keeps the
 * client ids and vessel flag in step with InvoiceLinesCollection. The two load methods run in a
 * fixed order: base currency, then customer lookup, then line copying. Cancellation in those steps
 * is swallowed, and AllowRechargeRecovery or AllowHOB is raised afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateSalesInvoiceWizardViewModels;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public partial class SalesInvoiceHeaderWrapperViewModel : InvoiceHeaderTemporaryMainViewModel
    {
        /// <summary>
        /// Always returns a new object, never the argument itself; a null argument yields an empty
        /// line rather than null. Values are copied field by field, and several are then adjusted,
        /// so the result is not an exact clone of the source.
        /// </summary>
        public InvoiceDetailTemporaryMain SetInvoiceDetailsForCopy(InvoiceDetailTemporaryMain invoiceDetailLine)
        {
            InvoiceDetailTemporaryMain invoiceDetailLineViewModel = new InvoiceDetailTemporaryMain();
            if (invoiceDetailLine != null)
            {
                invoiceDetailLineViewModel.AccountId = invoiceDetailLine.AccountId;
                invoiceDetailLineViewModel.Amount = invoiceDetailLine.Amount;
                invoiceDetailLineViewModel.AmountInEuro = invoiceDetailLine.AmountInEuro;
                invoiceDetailLineViewModel.AmountInUsd = invoiceDetailLine.AmountInUsd;
                invoiceDetailLineViewModel.Attribute = invoiceDetailLine.Attribute;
                invoiceDetailLineViewModel.BaseAmount = invoiceDetailLine.BaseAmount;
                invoiceDetailLineViewModel.DiscountAmount = invoiceDetailLine.DiscountAmount;
                invoiceDetailLineViewModel.DiscountPercentage = invoiceDetailLine.DiscountPercentage;
                invoiceDetailLineViewModel.MultipliedBy = invoiceDetailLine.MultipliedBy;
                invoiceDetailLineViewModel.CurrencyId = invoiceDetailLine.CurrencyId;
                invoiceDetailLineViewModel.IsCurrencyReadOnly = invoiceDetailLine.IsCurrencyReadOnly;
                // When IsCopy is set, the copied line is dated with the current local time,
                // re-tagged as DateTimeKind.Unspecified; otherwise it keeps the source date.
                invoiceDetailLineViewModel.Date = IsCopy ? new DateTime(DateTime.Now.Ticks, DateTimeKind.Unspecified) : invoiceDetailLine.Date;
                invoiceDetailLineViewModel.GoodsOrServicesIndicator = invoiceDetailLine.GoodsOrServicesIndicator;
                invoiceDetailLineViewModel.HeaderCurrencyAmount = invoiceDetailLine.HeaderCurrencyAmount;
                // Caps the description at 512 characters, so a 600-character text keeps its first
                // 512 and a null stays null.
                invoiceDetailLineViewModel.ItemDescription = invoiceDetailLine.ItemDescription !=null && invoiceDetailLine.ItemDescription.Length > 512 ?
                    invoiceDetailLine.ItemDescription.Substring(0, 512) : invoiceDetailLine.ItemDescription;
                // Caps the reference at 64 characters the same way; it may still be cleared below
                // if certain attribute flags are present.
                invoiceDetailLineViewModel.ItemReference = invoiceDetailLine.ItemReference!=null && invoiceDetailLine.ItemReference.Length > 64 ?
                    invoiceDetailLine.ItemReference.Substring(0, 64) : invoiceDetailLine.ItemReference;
                invoiceDetailLineViewModel.LineNumber = invoiceDetailLine.LineNumber;
                invoiceDetailLineViewModel.Quantity = invoiceDetailLine.Quantity;
                invoiceDetailLineViewModel.Rate = invoiceDetailLine.Rate;
                invoiceDetailLineViewModel.TaxAmount = invoiceDetailLine.TaxAmount;
                invoiceDetailLineViewModel.TaxCode = invoiceDetailLine.TaxCode;
                invoiceDetailLineViewModel.UnitOfMeasure = invoiceDetailLine.UnitOfMeasure;

                // Handle Applicable Account Auxiliaries

                invoiceDetailLineViewModel.ApplicableAccountAuxiliaries = invoiceDetailLine.ApplicableAccountAuxiliaries;
                // Because ?? binds tighter than ?:, each line reads as (flag ?? false) ? value :
                // null, so an auxiliary survives only when its flag is explicitly true. The flags
                // pair with fields by position, not by name: Department feeds General1, Employee
                // General2, Project General3, Group VesselAux, Expense Seasonal, Aux7 Nationality,
                // Aux8 Rank and Aux9 ShortCode.
                invoiceDetailLineViewModel.AuxiliaryVessel = invoiceDetailLine.ApplicableAccountAuxiliaries.Vessel ?? false ? invoiceDetailLine.AuxiliaryVessel : null;
                invoiceDetailLineViewModel.AuxiliaryGeneral1 = invoiceDetailLine.ApplicableAccountAuxiliaries.Department ?? false ? invoiceDetailLine.AuxiliaryGeneral1 : null;
                invoiceDetailLineViewModel.AuxiliaryGeneral2 = invoiceDetailLine.ApplicableAccountAuxiliaries.Employee ?? false ? invoiceDetailLine.AuxiliaryGeneral2 : null;
                invoiceDetailLineViewModel.AuxiliaryGeneral3 = invoiceDetailLine.ApplicableAccountAuxiliaries.Project ?? false ? invoiceDetailLine.AuxiliaryGeneral3 : null;
                invoiceDetailLineViewModel.AuxiliaryVesselAux = invoiceDetailLine.ApplicableAccountAuxiliaries.Group ?? false ? invoiceDetailLine.AuxiliaryVesselAux : null;
                invoiceDetailLineViewModel.AuxiliarySeasonal = invoiceDetailLine.ApplicableAccountAuxiliaries.Expense ?? false ? invoiceDetailLine.AuxiliarySeasonal : null;
                invoiceDetailLineViewModel.AuxiliaryNationality = invoiceDetailLine.ApplicableAccountAuxiliaries.Aux7 ?? false ? invoiceDetailLine.AuxiliaryNationality : null;
                invoiceDetailLineViewModel.AuxiliaryRank = invoiceDetailLine.ApplicableAccountAuxiliaries.Aux8 ?? false ? invoiceDetailLine.AuxiliaryRank : null;
                invoiceDetailLineViewModel.AuxiliaryShortCode = invoiceDetailLine.ApplicableAccountAuxiliaries.Aux9 ?? false ? invoiceDetailLine.AuxiliaryShortCode : null;
                invoiceDetailLineViewModel.AuxiliaryHfmc1 = invoiceDetailLine.ApplicableAccountAuxiliaries.Hfmc1 ?? false ? invoiceDetailLine.AuxiliaryHfmc1 : null;
                invoiceDetailLineViewModel.AuxiliaryHfmc3 = invoiceDetailLine.ApplicableAccountAuxiliaries.Hfmc3 ?? false ? invoiceDetailLine.AuxiliaryHfmc3 : null;

                // BLL Validations
                invoiceDetailLineViewModel.IsVessel = invoiceDetailLine.IsVessel;
                invoiceDetailLineViewModel.IsProject = invoiceDetailLine.IsProject;
                invoiceDetailLineViewModel.IsGroup = invoiceDetailLine.IsGroup;
                invoiceDetailLineViewModel.IsExpense = invoiceDetailLine.IsExpense;
                invoiceDetailLineViewModel.IsEmployee = invoiceDetailLine.IsEmployee;
                invoiceDetailLineViewModel.IsDepartment = invoiceDetailLine.IsDepartment;
                invoiceDetailLineViewModel.IsAuxVessel = invoiceDetailLine.IsAuxVessel;
                invoiceDetailLineViewModel.IsAuxSeasonal = invoiceDetailLine.IsAuxSeasonal;
                invoiceDetailLineViewModel.IsAuxRank = invoiceDetailLine.IsAuxRank;
                invoiceDetailLineViewModel.IsAuxNationality = invoiceDetailLine.IsAuxNationality;
                invoiceDetailLineViewModel.IsAuxGeneral3 = invoiceDetailLine.IsAuxGeneral3;
                invoiceDetailLineViewModel.IsAuxGeneral1 = invoiceDetailLine.IsAuxGeneral1;
                invoiceDetailLineViewModel.IsAux9 = invoiceDetailLine.IsAux9;
                invoiceDetailLineViewModel.IsAux8 = invoiceDetailLine.IsAux8;
                invoiceDetailLineViewModel.IsAux7 = invoiceDetailLine.IsAux7;
                invoiceDetailLineViewModel.IsAuxHfmc1 = invoiceDetailLine.IsAuxHfmc1;
                invoiceDetailLineViewModel.IsAuxHfmc3 = invoiceDetailLine.IsAuxHfmc3;

                // Reads the source line's attribute bit value against the invoice-detail attribute
                // definitions, so the three flags below can be tested and removed.
                AttributeManager<TemporaryInvoiceDetailAttribute> manager = new AttributeManager<TemporaryInvoiceDetailAttribute>(AttributeDefinitionsForInvoiceDetail,invoiceDetailLine.Attribute);
                if (manager.AttributeExists(TemporaryInvoiceDetailAttribute.GPROpsAttribute) ||
                    manager.AttributeExists(TemporaryInvoiceDetailAttribute.InvoiceAdHocLine) ||
                    manager.AttributeExists(TemporaryInvoiceDetailAttribute.PendingInvoiceResolutionAttribute))
                {
                    // Lines carrying any of these three flags lose their item reference in the
                    // copy, even after the truncation above.
                    invoiceDetailLineViewModel.ItemReference = null;
                }

                // Overrides the read-only flag copied earlier, so the currency is always editable
                // on a copied line.
                invoiceDetailLineViewModel.IsCurrencyReadOnly = false;
                manager.RemoveAttribute(TemporaryInvoiceDetailAttribute.GPROpsAttribute);
                manager.RemoveAttribute(TemporaryInvoiceDetailAttribute.InvoiceAdHocLine);
                manager.RemoveAttribute(TemporaryInvoiceDetailAttribute.PendingInvoiceResolutionAttribute);
                // Replaces the attribute copied earlier with the value left after the three flags
                // are removed; for example, a line with only InvoiceAdHocLine set ends with that
                // bit cleared.
                invoiceDetailLineViewModel.Attribute = (int)manager.CurrentAttributeValue;
            }
            return invoiceDetailLineViewModel;
        }
        /// <summary>
        /// Resets the client vessel flag first, so a cleared or rejected selection leaves it false.
        /// </summary>
        private void ClientLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            _isClientCompanyTypeVessel = false;
            if (selectedItem != null && selectedItem.Entity != null)
            {
                // Rejects a client equal to the current customer; the lookup is cleared and the
                // method returns before any client id changes.
                if (selectedItem.Entity.CompanyId == CustomerCompanyId)
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.WarningMessage, "Customer and Client cannot be same." );
                    ClientLookup.Clear();
                    return;
                }

                ClientCompanyId = selectedItem.Entity.CompanyId;
                ClientAccountingCompanyId = selectedItem.Entity.AccountingCompanyId;
                ClientCompanyName = selectedItem.Entity.CompanyName;
                // Marks the client as a vessel when its assigned company types contain the key of
                // CompanyTypeEnum.Vessel.
                _isClientCompanyTypeVessel = selectedItem.Entity.CompanyTypeAssigned.Contains(
                    EnumsHelper.GetKeyValue(CompanyTypeEnum.Vessel));

                if (InvoiceLinesCollection != null)
                {
                    // Pushes both customer and client ids and both vessel flags to the lines, so
                    // line-level defaults follow the new client.
                    InvoiceLinesCollection.SetCustomerDetails(CustomerCompanyId, CustomerAccountingCompanyId, ClientAccountingCompanyId, ClientCompanyId, _isCustomerCompanyTypeVessel,
                        _isClientCompanyTypeVessel);
                }
                // After a client is set the invoice is indirect, so a customer that is not
                // AP-valid is rejected and cleared, while the client stays selected.
                if (CustomerLookup.SelectedItem != null && CustomerLookup.SelectedItem.Entity.IsAPValid == false)
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.WarningMessage, "For indirect invoice customer must always be internal group company and AP enabled." );
                    CustomerLookup.Clear();
                }
            }
            else
            {
                // Only the ids are cleared here; ClientCompanyName keeps its previous value.
                ClientAccountingCompanyId = null;
                ClientCompanyId = null;

                if (InvoiceLinesCollection != null)
                {
                    // The lines are still updated so they lose the client ids; the vessel flag
                    // passed here is the false set at the top.
                    InvoiceLinesCollection.SetCustomerDetails(CustomerCompanyId, CustomerAccountingCompanyId, ClientAccountingCompanyId, ClientCompanyId, _isCustomerCompanyTypeVessel,
                                    _isClientCompanyTypeVessel);
                }
            }
        }
        /// <summary>
        /// Loads a source header into this view model for a new copy. A null header changes
        /// nothing.
        /// </summary>
        public void SetInvoiceHeaderForCopy(InvoiceHeaderTemporaryMain header)
        {

            if (header != null)
            {
                Attribute = header.Attribute;
                CurrencyId = header.CurrencyId;
                DefaultTaxCode = header.DefaultTaxCode;
                // Treats a null preamble as empty for the length test, so null passes through and
                // a 120-character preamble keeps its first 96.
                InvoiceAddressPreamblePreamble = (header.InvoiceAddressPreamblePreamble ?? "").Length > 96 ? 
                    header.InvoiceAddressPreamblePreamble.Substring(0, 96) : header.InvoiceAddressPreamblePreamble;
                // A copied invoice is always dated today at midnight, with Unspecified kind.
                InvoiceDate = DateTime.SpecifyKind(DateTime.Now.Date,DateTimeKind.Unspecified);
                InvoiceDocumentId = header.InvoiceDocumentId;
                DepartmentId = header.DepartmentId;
                // Notifies bindings of SelectedInvoiceRouting once DepartmentId has been assigned.
                RaisePropertyChanged(() => SelectedInvoiceRouting);
                PaymentTerm = header.PaymentTerm;
                SupplierAccountingCompanyId = header.SupplierAccountingCompanyId;
                SupplierBankId = header.SupplierBankId;
                SupplierCompanyId = header.SupplierCompanyId;
                // With IsCopy set, the tax point takes the current time rather than the source
                // value.
                TaxPointDate = IsCopy ? new DateTime(DateTime.Now.Ticks, DateTimeKind.Unspecified) : header.TaxPointDate;
                TemplateId = header.TemplateId;
                TotalAmount = header.TotalAmount;
                // The client ids set here are set to null again below, so the copied header ends
                // with no client.
                ClientAccountingCompanyId = header.ClientAccountingCompanyId;
                ClientCompanyId = header.ClientCompanyId;
                // Do not get from Reference
                IssueDate = null;
                CustomerAccountingCompanyId = null;
                CustomerCompanyId = null;
                CustomerCompanyName = null;
                CustomerReferenceNumber = null;
                ClientAccountingCompanyId = null;
                ClientCompanyId = null;
                InvoiceNoteNote = null;
                PoNumber = null;
                VoucherNumber = null;

                // Keeps the source invoice id so the new invoice can refer back to what it was
                // copied from.
                CopyInvoiceId = header.InvoiceId;
            }
        }

        /// <summary>
        /// Turns the invoice loaded in this view model into a partial credit note against itself.
        /// The parent attribute and total are captured first, before any other field changes.
        /// </summary>
        public void SetReverseCreditNoteProperties(string reverseReason,string reasonId)
        {
            _reversalParentInvoiceAttribute = Attribute;
            ReversalParentInvoiceTotalAmount = TotalAmount;
            IsPartialCreditInvoice = true;
            IsCreditInvoice = true;
            InvoiceDate = DateTime.SpecifyKind(DateTime.Now.Date, DateTimeKind.Unspecified);
            // Prefixes the existing note with a reversal header. For example, invoice "A1" with
            // note "x" gives "PARTIAL CREDIT NOTE REVERSING INVOICE A1", a dashed line, then "x".
            // The result is capped at 2000 characters, so a long existing note is cut at its end.
            var noteReference = $"PARTIAL CREDIT NOTE REVERSING INVOICE {InvoiceNumber ?? string.Empty}\n --------------------------- \n{InvoiceNoteNote ?? string.Empty}";
            if (noteReference != null)
            {
                InvoiceNoteNote = noteReference.Length > 2000 ? noteReference.Substring(0, 2000) : noteReference;
            }

            if (InvoiceAddressPreamblePreamble != null)
            {
                // Applies the same 96-character cap used by the copy path.
                InvoiceAddressPreamblePreamble = InvoiceAddressPreamblePreamble.Length > 96 ? InvoiceAddressPreamblePreamble.Substring(0, 96) : InvoiceAddressPreamblePreamble;
            }

            PoNumber = PoNumber;
            VoucherNumber = null;
            IssueDate = null;
            // Must run before InvoiceId is nulled on the next line, or the link to the reversed
            // invoice would be lost.
            ReversedInvoiceId = InvoiceId;
            InvoiceId = null;
            InvoiceNumber = null;
            InvoiceDocumentId = null;
            // Stores the caller's reason text and category id for the credit note.
            InvoiceCreditNoteReason = reverseReason;
            InvoiceCreditNoteReasonCategoryId = reasonId;
            // Notifies bindings of Indirect after the credit-note fields change.
            RaisePropertyChanged(() => Indirect);
        }
        /// <summary>
        /// Matches the line's tax code string against TaxCodeId. If the list has no match,
        /// SelectedTaxCode becomes null; a blank code or an empty or null list leaves it unchanged.
        /// </summary>
        public void SetSelectedTaxCode(InvoiceDetailTemporaryMainWrapperViewModel invoiceLine)
        {
            if(invoiceLine!=null && !string.IsNullOrWhiteSpace(invoiceLine.TaxCode))
            {
                if(TaxCodeList != null && TaxCodeList.Any())
                {
                    invoiceLine.SelectedTaxCode =TaxCodeList.FirstOrDefault(x=>x.TaxCodeId == invoiceLine.TaxCode);
                }
            }
        }

        /// <summary>
        /// Does nothing but raise the notification when there is no line collection. Cancellation
        /// in either await skips the remaining step silently, and AllowRechargeRecovery is still
        /// raised. Any other exception propagates and skips the notification.
        /// </summary>
        public async Task LoadRechargeRecoveryLines(CancellationToken token)
        {
            if(InvoiceLinesCollection!=null)
            {
                SetCurrency();
                try
                {
                    await SetCustomerForRechargeRecoveryInvoice(token);
                    // Runs after the customer step, so the lines are copied once the customer
                    // lookup has been set.
                    await CopyRechareRecoveryLinesToInvoiceDetailLines(RechargeRecoveryInvoiceDetails, token);
                }
                catch (OperationCanceledException)
                {
                }
            }
            RaisePropertyChanged(() => AllowRechargeRecovery);
        }
        /// <summary>
        /// Follows the same order and cancellation handling as the recharge-recovery load, using
        /// the HOB customer, HOB lines and AllowHOB.
        /// </summary>
        public async Task LoadHOBLines(CancellationToken token)
        {
            if (InvoiceLinesCollection != null)
            {
                SetCurrency();
                try
                {
                    await SetCustomerForHOBInvoice(token);
                    await CopyHOBToInvoiceDetailLines(HOBInvoiceDetails, token);
                }
                catch (OperationCanceledException)
                {
                }
            }
            RaisePropertyChanged(() => AllowHOB);
        }

        /// <summary>
        /// Set the currency to invoice 
        /// </summary>
        private void SetCurrency()
        {
            // Recharge-recovery and HOB invoices both start in the base currency before the
            // customer and lines are set.
            SetSelectedCurrencyValue(BaseCurrency);
        }
        /// <summary>
        /// Searches for AP-valid companies of the customer types, matching the summary's company
        /// name, then selects the customer and derives the address preamble. A missing summary
        /// searches without a name and skips selection.
        /// </summary>
        private async Task SetCustomerForRechargeRecoveryInvoice(CancellationToken token)
        {
            CompanySearchRequest companySearchRequest = new CompanySearchRequest();
            if (RechargeRecoveryInvoiceSummary != null)
            {
                companySearchRequest.CompanyName = RechargeRecoveryInvoiceSummary.CompanyName;
            }
            companySearchRequest.FetchAPValid = true;
            companySearchRequest.CompanyTypeIds = _customerTypesForSearch;
            PagedRequest request = new PagedRequest();

            PagedResponse<List<CompanySearchResponse>> data = null;
            AccountingCompanyDetail additionalDetails = null;
            // Raises the busy indicator; the finally block lowers it again even on cancellation or
            // failure.
            AddIsBusy();
            try
            {

                // Uses a default PagedRequest, so only the first page of results is examined. If
                // the search is cancelled, data stays null and the selection block below is
                // skipped.
                data = await VMService.DataService.ShipsureMaintainerService.SearchCompaniesPaged(new SearchCompaniesPagedRequest
                {
                    SearchRequest = companySearchRequest,
                    PageRequest = request
                }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            
            if (data != null && data.Result != null && data.Result.Any() && CustomerLookup != null && RechargeRecoveryInvoiceSummary != null)
            {
                // Selects the first result whose CompanyId equals the summary's recharge company.
                if (data.Result.Any(x => x.CompanyId == RechargeRecoveryInvoiceSummary.RechargeCompanyId))
                {
                    CustomerLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(data.Result.Where(x=>x.CompanyId== RechargeRecoveryInvoiceSummary.RechargeCompanyId).First());
                }
                // Checked second, so an accounting-company match replaces a company-id match when
                // both exist.
                if (data.Result.Any(x => x.AccountingCompanyId == RechargeRecoveryInvoiceSummary.AccountingCompanyId))
                {
                    CustomerLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(data.Result.Where(x => x.AccountingCompanyId == RechargeRecoveryInvoiceSummary.AccountingCompanyId).First());
                }
                try
                {
                    AddIsBusy();
                    // If neither match was found, SelectedItem may still be null or hold an
                    // earlier choice; the details are loaded for whatever the lookup holds, if anything.
                    if (CustomerLookup.SelectedItem != null)
                    {
                        // Loads customer details by company id and additional info by accounting
                        // company id, in that order, under a second busy scope.
                        await GetCustomerCompanyDetails(CustomerLookup.SelectedItem.Entity.CompanyId, token);
                        additionalDetails = await GetCustomerCompanyAdditionalInfo(CustomerLookup.SelectedItem.Entity.AccountingCompanyId, token);
                    }

                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (additionalDetails != null)
                {
                    // Builds the preamble from the accounting company name and the selected
                    // customer's vessel name. For example, name "N" and vessel "V" give "The
                    // Masters and Owners N of V.", which is then capped at 96 characters.
                    string addressPreamble = $"The Masters and Owners {additionalDetails.AccountingCompanyName ?? ""} of {CustomerLookup.SelectedItem.Entity.VesselName}.";
                    InvoiceAddressPreamblePreamble = string.IsNullOrWhiteSpace(addressPreamble) || addressPreamble.Length <= 96 ?
                        addressPreamble : addressPreamble.Substring(0, 96);
                }
            }

        }

    }
}
