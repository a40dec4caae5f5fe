/*
 * View model state and sales order loading for a sales invoice header. Its properties are bindable
 * header fields and boolean flags; when a flag's value really changes, its setter records it with
 * ChangeAttributeValue under a TemporaryInvoiceHeaderAttribute. GetSalesOrderDetails fetches the
 * order's customer and general details at the same time. The customer part selects the customer in
 * the lookup and builds an address preamble, and the general part may select a project.
 * GetSalesOrderLineDetails turns each sales order line into an invoice detail line, adds spare
 * part data, and appends the lines after the highest existing line number. Each service call made
 * directly here is wrapped in AddIsBusy/RemoveIsBusy and ignores cancellation, so the result stays
 * null and the steps that depend on it are skipped.
 */
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.ViewModel;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.FactoryClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.ShipSure.DAL.TypedViewClasses;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateSalesInvoiceWizardViewModels;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public partial class SalesInvoiceHeaderWrapperViewModel : InvoiceHeaderTemporaryMainViewModel
    {
        #region Events
        public event EventHandler OnCurrencySelection;

        public event EventHandler OnCustomerCompanySelection;

        #endregion
        #region Variables

        #endregion

        #region Properties
        /// <summary>
        /// Accounting company key. It is sent with SalesOrderNo in the sales order customer,
        /// general and line detail requests below.
        /// </summary>
        public string CoyId
        {
            get { return _coyId; }
            set
            {
                Set(() => CoyId, ref _coyId, value);
            }
        }

        public bool SetSelectedItem { get; set; }

        public bool ShowAttachments { get; set; }

        public string ChartHeaderId
        {
            get { return _chartHeaderId; }
            set
            {
                Set(() => ChartHeaderId, ref _chartHeaderId, value);
            }
        }

        /// <summary>
        /// The setter also raises a change for InvoicingCompany, so bindings on that property
        /// refresh whenever the supplier name changes.
        /// </summary>
        public string SupplierCompanyName
        {
            get { return _supplierCompanyName; }
            set
            {
                Set(() => SupplierCompanyName, ref _supplierCompanyName, value);
                RaisePropertyChanged(() => InvoicingCompany);
            }
        }

        public SpecialisedObservableCollection<InvoiceDetailTemporaryMainWrapperViewModel> InvoiceDetails
        {
            get
            {
                return _invoiceDetails;
            }

            set
            {
                Set(() => InvoiceDetails, ref _invoiceDetails, value);
            }
        }

        public List<AccountingCompanyBankDetail> BankList
        {
            get
            {
                return _bankList;
            }

            set
            {
                Set(() => BankList, ref _bankList, value);
            }
        }

        /// <summary>
        /// Worked out on every read, with no backing field. New rows are allowed only once a
        /// customer company and a currency are both set and the invoice is not a reversed edit.
        /// </summary>
        public bool CanUserAddNewRows
        {
            get
            {
                return CustomerCompanyId != null && CurrencyId != null && !IsReversedEdit;
            }
        }

        public bool IsbankEnabled
        {
            get { return _isbankEnabled; }
            set { Set(() => IsbankEnabled, ref _isbankEnabled, value); }
        }

        #region Attributes

        /// <summary>
        /// Switching this flag on is refused with an alert while IsPOAvailable is true. Switching
        /// it off is always accepted. ChangeAttributeValue runs only when Set reports that the
        /// stored value actually changed.
        /// </summary>
        public bool CreateAPInvoice
        {
            get
            {
                return _createAPInvoice;
            }

            set
            {
                if (IsPOAvailable && value)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Standard, "Cannot modify 'Currency' & 'Create A/P Invoice' when 'Vessel PO No.' is available.");
                }
                else
                {

                    if (Set(() => CreateAPInvoice, ref _createAPInvoice, value))
                    {
                        ChangeAttributeValue(_createAPInvoice, TemporaryInvoiceHeaderAttribute.CreateAPInvoice);
                    }
                }
            }
        }

        /// <summary>
        /// Set returns true only when the new value differs from the stored one. Assigning the
        /// current value again therefore leaves the attribute untouched, and the same holds for the
        /// other flag setters below.
        /// </summary>
        public bool ForceOwnerAddress
        {
            get
            {
                return _forceOwnerAddress;
            }

            set
            {
                if (Set(() => ForceOwnerAddress, ref _forceOwnerAddress, value))
                {
                    ChangeAttributeValue(_forceOwnerAddress, TemporaryInvoiceHeaderAttribute.ForceOwnerAddress);
                }
            }
        }

        public bool Goods
        {
            get
            {
                return _goods;
            }

            set
            {
                if (Set(() => Goods, ref _goods, value))
                {
                    ChangeAttributeValue(_goods, TemporaryInvoiceHeaderAttribute.Goods);
                }
            }
        }

        public bool ShowLineItemDate
        {
            get
            {
                return _showLineItemDate;
            }

            set
            {
                if (Set(() => ShowLineItemDate, ref _showLineItemDate, value))
                {
                    ChangeAttributeValue(_showLineItemDate, TemporaryInvoiceHeaderAttribute.ShowLineItemDate);
                }
            }
        }

        public bool ShowZeroTotalLines
        {
            get
            {
                return _showZeroTotalLines;
            }

            set
            {
                if (Set(() => ShowZeroTotalLines, ref _showZeroTotalLines, value))
                {
                    ChangeAttributeValue(_showZeroTotalLines, TemporaryInvoiceHeaderAttribute.ShowZeroTotalLines);
                }
            }
        }

        public bool RemoveCoverInvoice
        {
            get
            {
                return _removeCoverInvoice;
            }

            set
            {
                if (Set(() => RemoveCoverInvoice, ref _removeCoverInvoice, value))
                {
                    ChangeAttributeValue(_removeCoverInvoice, TemporaryInvoiceHeaderAttribute.RemoveCoverInvoice);
                }
            }
        }

        public bool Indirect
        {
            get
            {
                return _indirect;
            }

            set
            {
                if (Set(() => Indirect, ref _indirect, value))
                {
                    ChangeAttributeValue(_indirect, TemporaryInvoiceHeaderAttribute.Indirect);
                }
            }
        }

        /// <summary>
        /// A real change also refreshes FunctionalAmountColor and CreditNoteCode, so bindings on
        /// those two properties update along with the credit flag.
        /// </summary>
        public bool IsCreditInvoice
        {
            get
            {
                return _isCreditInvoice;
            }

            set
            {
                if (Set(() => IsCreditInvoice, ref _isCreditInvoice, value))
                {
                    ChangeAttributeValue(_isCreditInvoice, TemporaryInvoiceHeaderAttribute.CreditInvoice);
                    RaisePropertyChanged(() => FunctionalAmountColor);
                    RaisePropertyChanged(() => CreditNoteCode);
                }
            }
        }

        /// <summary>
        /// Not stored as an attribute. It still makes lines built in GetSalesOrderLineDetails count
        /// as credit lines.
        /// </summary>
        public bool IsPartialCreditInvoice
        {
            get
            {
                return _isPartialCreditInvoice;
            }

            set
            {
                Set(() => IsPartialCreditInvoice, ref _isPartialCreditInvoice, value);
            }
        }

        /// <summary>
        /// Stored under the ShowAccountDescription attribute, not under an attribute named after
        /// this property.
        /// </summary>
        public bool IsAuxMissing
        {
            get
            {
                return _isAuxMissing;
            }

            set
            {
                if (Set(() => IsAuxMissing, ref _isAuxMissing, value))
                {
                    ChangeAttributeValue(_isAuxMissing, TemporaryInvoiceHeaderAttribute.ShowAccountDescription);
                }
            }
        }

        public bool IsAttributeVisible
        {
            get
            {
                return _isAttributeVisible;
            }

            set
            {
                Set(() => IsAttributeVisible, ref _isAttributeVisible, value);
            }
        }

        #endregion
        /// <summary>
        /// Read-only. It returns _isMasterRequired and raises no change notification of its own.
        /// </summary>
        public bool IsInvoiceTypeVisible
        {
            get
            {
                return _isMasterRequired;
            }
        }
        /// <summary>
        /// Finds the bank in BankList whose BankId equals SupplierBankId and returns its name. If
        /// several match, the first wins. A null or empty list, or no match, gives an empty string.
        /// </summary>
        public string SelectedBank
        {
            get
            {
                if (BankList != null && BankList.Any())
                {
                    AccountingCompanyBankDetail bank = BankList.Where(x => x.BankId == this.SupplierBankId).FirstOrDefault();
                    if (bank != null)
                    {
                        return bank.BankName;
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// In add mode the description is looked up in the InvoiceRouting property, otherwise in
        /// the _invoiceRoutingList field. The match is by DepartmentId. A blank DepartmentId or no
        /// match gives an empty string.
        /// </summary>
        public string SelectedInvoiceRouting
        {
            get
            {
                if (IsAdd)
                {
                    if (InvoiceRouting != null && InvoiceRouting.Any() && !string.IsNullOrEmpty(DepartmentId))
                    {
                        Lookup route = InvoiceRouting.Where(x => x.Identifier == DepartmentId).FirstOrDefault();
                        if (route != null)
                        {
                            return route.Description;
                        }
                    }
                }
                else
                {
                    if (_invoiceRoutingList != null && _invoiceRoutingList.Any() && !string.IsNullOrEmpty(DepartmentId))
                    {
                        Lookup route = _invoiceRoutingList.Where(x => x.Identifier == DepartmentId).FirstOrDefault();
                        if (route != null)
                        {
                            return route.Description;
                        }
                    }
                }
                return string.Empty;
            }
        }

        public List<string> DeletedInvoiceDetailLineRowGuid
        {
            get
            {
                return _deletedInvoiceDetailLineRowGuid;
            }

            set
            {
                Set(() => DeletedInvoiceDetailLineRowGuid, ref _deletedInvoiceDetailLineRowGuid, value);
            }
        }

        public CreateScheduleRequestViewModel ScheduleRequest
        {
            get
            {
                return _scheduleRequest;
            }

            set
            {
                Set(() => ScheduleRequest, ref _scheduleRequest, value);
            }
        }

        public bool IsMasterChanged
        {
            get
            {
                return _isMasterChanged;
            }

            set
            {
                Set(() => IsMasterChanged, ref _isMasterChanged, value);
            }
        }
        #endregion

        #region Purchase Order Details
        /// <summary>
        /// Write-only. A null order clears PoNumber. A non-null order first clears _purchaseOrder,
        /// so IsPOAvailable reads false while CreateAPInvoice is reset and CurrencyId is copied
        /// from the order. Only after that is the new order stored.
        /// </summary>
        private PurchOrderDetails PurchaseOrder
        {
            set
            {
                if (value == null)
                {
                    PoNumber = null;
                }
                else
                {
                    _purchaseOrder = null;
                    CreateAPInvoice = false;
                    CurrencyId = value.CurId;
                }
                _purchaseOrder = value;
            }
        }

        /// <summary>
        /// True only when all three hold: a non-blank PO number, a customer accounting company, and
        /// a stored purchase order.
        /// </summary>
        public bool IsPOAvailable
        {
            get
            {
                return !string.IsNullOrWhiteSpace(PoNumber) && CustomerAccountingCompanyId != null && _purchaseOrder != null;
            }
        }

        #endregion

        /// <summary>
        /// The customer and general lookups run concurrently. The attribute and tax code steps wait
        /// until both have finished.
        /// </summary>
        public async Task GetSalesOrderDetails(CancellationToken token)
        {
            await Task.WhenAll(GetSOCustomerDetails(token), GetSOGeneralDetails(token));
            if (_attributeManager != null)
            {
                // Adds ProcessBillingPlan to the attribute manager and copies the manager's
                // combined value into Attribute.
                _attributeManager.AddAttribute(TemporaryInvoiceHeaderAttribute.ProcessBillingPlan);
                Attribute = (int)_attributeManager.CurrentAttributeValue;
            }
            // DefaultTaxCode is cleared and then announced explicitly, so views bound to it
            // refresh.
            DefaultTaxCode = null;
            RaisePropertyChanged(() => DefaultTaxCode);
        }

        private async Task GetSOCustomerDetails(CancellationToken token)
        {
            SalesOrderCustomerDetail customerDetail = null;
            AddIsBusy();
            try
            {
                customerDetail = await VMService.DataService.SalesOrderServiceCoreAPI.GetSalesOrderCustomerDetail(CoyId, SalesOrderNo, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // If the call was cancelled or returned nothing, customerDetail is null and none of
            // the customer fields are touched.
            if (customerDetail != null)
            {
                CustomerCompanyId = customerDetail.CustCmpId;
                CustomerAccountingCompanyId = customerDetail.CustCoyId;
                // Keeps at most the first 20 characters. A 25-character reference keeps its first
                // 20, and a null reference stays null.
                CustomerReferenceNumber = ((customerDetail.CustReference != null) && (customerDetail.CustReference.Length > 20)) ? customerDetail.CustReference.Substring(0, 20) : customerDetail.CustReference;
                // The customer lookup is resolved before PoNumber is assigned, so the PO number is
                // the last field set from the order.
                await SetCustomerForSalesOrder(token);
                PoNumber = customerDetail.CustOrderNumber;
            }
        }

        private async Task SetCustomerForSalesOrder(CancellationToken token)
        {
            // The search uses the customer company and accounting company ids. It is limited to
            // activated accounting companies of the configured customer types, and asks for A/P
            // validity and intercompany companies.
            CompanySearchRequest searchRequest = new CompanySearchRequest()
            {
                CompanyId = CustomerCompanyId,
                CompanyName = CustomerAccountingCompanyId,
                FetchAPValid = true,
                FetchOnlyActivatedAccountingCompanies = true,
                FetchIntercompany = true,
                CompanyTypeIds = _customerTypesForSearch
            };
            // The PagedRequest is sent with its default values, so the customer match below is
            // looked for only within the page that comes back.
            PagedRequest request = new PagedRequest();
            PagedResponse<List<CompanySearchResponse>> data = null;
            AddIsBusy();
            try
            {
                data = await VMService.DataService.ShipsureMaintainerService.SearchCompaniesPaged(new EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request.SearchCompaniesPagedRequest { SearchRequest = searchRequest, PageRequest = request }, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // Nothing is selected unless results came back and CustomerLookup exists. The chosen
            // result is the first one whose CompanyId equals CustomerCompanyId.
            if (data != null && data.Result != null && data.Result.Any() && CustomerLookup != null)
            {
                CompanySearchResponse customer = data.Result.Where(x => x.CompanyId == CustomerCompanyId).FirstOrDefault();
                if (customer != null)
                {
                    // The same wrapper goes into _oldCustomer and into the lookup selection, and
                    // the selection then drives the company detail calls.
                    _oldCustomer = new BaseScrollItem<CompanySearchResponse>(customer, NavigationContext);
                    CustomerLookup.SelectedItem = _oldCustomer;
                    await GetCustomerCompanyDetails(CustomerCompanyId, token);
                    AccountingCompanyDetail additionalDetails = await GetCustomerCompanyAdditionalInfo(CustomerLookup.SelectedItem.Entity.AccountingCompanyId, token);
                    if (additionalDetails != null)
                    {
                        string addressPreamble = string.Format("The Masters and Owners {0} of {1}.", (additionalDetails.AccountingCompanyName ?? ""), (CustomerLookup.SelectedItem.Entity.VesselName ?? ""));
                        InvoiceAddressPreamblePreamble = (string.IsNullOrWhiteSpace(addressPreamble) || addressPreamble.Length <= 96) ? addressPreamble : addressPreamble.Substring(0, 96);
                    }
                }
            }
        }

        private async Task GetSOGeneralDetails(CancellationToken token)
        {
            SalesOrderGeneralDetail generalDetail = null;
            AddIsBusy();
            try
            {
                generalDetail = await VMService.DataService.SalesOrderServiceCoreAPI.GetSalesOrderGeneralDetail(CoyId, SalesOrderNo, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // On cancellation or an empty reply, generalDetail is null and ProjectId and the note
            // are left unchanged.
            if (generalDetail != null)
            {
                ProjectId = generalDetail.ProjectId;
                // The order name becomes the invoice note. A project lookup follows only when the
                // order carries a non-blank project id.
                InvoiceNoteNote = generalDetail.OrderName;
                if (!string.IsNullOrWhiteSpace(ProjectId))
                {
                    await GetSOProjectDetails(token);
                }
            }
        }

        /// <summary>
        /// Public, so it can also be called on its own. A blank ProjectId skips it entirely. A
        /// cancelled call, a missing project or an inactive project all clear ProjectId.
        /// </summary>
        public async Task GetSOProjectDetails(CancellationToken token)
        {
            EntProjectDetail projectDetail = null;
            if (!string.IsNullOrWhiteSpace(ProjectId))
            {
                AddIsBusy();
                try
                {
                    projectDetail = await VMService.DataService.SalesOrderServiceCoreAPI.GetEntityProjectDetailsById(ProjectId, token);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
                if (projectDetail != null && projectDetail.IsActive)
                {
                    // With no ProjectLookupControl, ProjectId is kept but nothing is shown as
                    // selected.
                    if (ProjectLookupControl != null)
                        ProjectLookupControl.SelectedItem = new EntityProjectLookupViewModel(new EntityProjectLookupSearchResponse { CoyId = projectDetail.CoyId, SopId = projectDetail.ProjectId, SopDesc = projectDetail.ProjectDesc }, NavigationContext);
                }
                else
                {
                    ProjectId = null;
                }
            }
        }

        /// <summary>
        /// Every line built here gets the constant multiplier 1.
        /// </summary>
        public async Task GetSalesOrderLineDetails(CancellationToken token)
        {
            int multipliedBy = 1;
            // The method does nothing when InvoiceLinesCollection is null, so no lines are added
            // and no notification is raised.
            if (InvoiceLinesCollection != null)
            {
                List<SalesOrderLineDetails> response = null;
                List<SparePartDetails> sparePartDetails = null;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.SalesOrderServiceCoreAPI.GetSaleOrderLineDetails(new SalesOrderRequest { AccountingCompanyId = CoyId, OrderNumber = SalesOrderNo }, token);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
                if (response != null && response.Any())
                {
                    // A single spare part request is made for the distinct EpiIds of all order
                    // lines, rather than one request per line.
                    sparePartDetails = await GetSparePartDetails(response.Select(x => x.EpiId).Distinct().ToList(), token);
                    int maxLineNumber = 0;
                    List<InvoiceDetailTemporaryMainWrapperViewModel> newLines = new List<InvoiceDetailTemporaryMainWrapperViewModel>();
                    foreach (var line in response)
                    {
                        if (line != null)
                        {
                            // A line whose EpiId has no spare part match gets a null unit of
                            // measure and a null item reference.
                            SparePartDetails sparePart = (sparePartDetails != null && sparePartDetails.Any()) ? sparePartDetails.FirstOrDefault(s => s.EpiId == line.EpiId) : null;
                            // InvoiceDate must have a value here. The description keeps at most
                            // 256 characters. A line counts as credit when the invoice is a
                            // credit, a partial credit or a reverse.
                            var invoiceLine = new InvoiceDetailTemporaryMainWrapperViewModel(NavigationContext, new InvoiceDetailTemporaryMain
                            {
                                Quantity = line.SorQuantity != null ? line.SorQuantity : null,
                                Rate = line.SorUnitPrice,
                                CurrencyId = CurrencyId,
                                Date = System.DateTime.SpecifyKind(InvoiceDate.Value, DateTimeKind.Unspecified),
                                UnitOfMeasure = sparePart?.UnitId,
                                MultipliedBy = multipliedBy,
                                ItemDescription = (line.SorText != null && line.SorText.Length > 256) ? line.SorText.Substring(0, 256) : line.SorText,
                                ItemReference = (sparePart != null) ? sparePart.EpiMakersRef : null,
                                DiscountPercentage = line.SorDiscount
                            }, ChartHeaderId, SupplierAccountingCompanyId, CurrencyId, BaseCurrency, onMultiPartDetailsChanged: null, onAuxValueChanged: InvoiceLinesCollection.CheckForAuxMissing, onLineTotalAmountChange: UpdateTotalHeaderAmount, isCreditInvoice: (IsCreditInvoice || IsPartialCreditInvoice) || IsReverse, deferredIncomeAccount: _deferredIncomeAccount, showServiceDateMandatoryRequired: ShowServiceDateMandatoryRequired);
                            invoiceLine.AttachOnLineTotalChanged(UpdateTotalHeaderAmount);
                            invoiceLine.HeaderCurrency = CurrencyId;
                            invoiceLine.BaseCurrency = BaseCurrency;
                            invoiceLine.UpdateAccountSelectedItem();
                            // Units are compared after trimming both sides and ignoring case, so "
                            // pcs" matches "PCS". Find returns null when no unit matches.
                            invoiceLine.SelectedUnitOfMeasure = invoiceLine.UnitOfMeasure != null ? InvoiceLinesCollection.UnitOfMeasureList.Find(x => string.Equals(x.UnitOfMeasureDesciption.Trim(), invoiceLine.UnitOfMeasure.Trim(), StringComparison.InvariantCultureIgnoreCase)) : null;
                            RaisePropertyChanged(() => invoiceLine.Amount);
                            if (maxLineNumber == 0 && InvoiceLinesCollection.Any())
                                maxLineNumber = InvoiceLinesCollection.Max(x => x.LineNumber);
                            maxLineNumber++;
                            invoiceLine.LineNumber = maxLineNumber;
                            newLines.Add(invoiceLine);
                        }
                    }
                    // New lines are collected first and added in one AddRange after the loop,
                    // rather than one at a time.
                    if (newLines.Any())
                    {
                        InvoiceLinesCollection.AddRange(newLines);
                    }
                    RaisePropertyChanged(() => InvoiceLinesCollection);
                }
            }
        }

        /// <summary>
        /// Returns null if the call is cancelled, and callers treat a null or empty result as
        /// having no spare part data.
        /// </summary>
        private async Task<List<SparePartDetails>> GetSparePartDetails(List<string> epiIds, CancellationToken cancelToken)
        {
            List<SparePartDetails> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.PurchasingDataserviceAPI.GetSparePartDetails(new EvraTo.Framework.Common.Model.Purchasing.GetEntityInventoryLocationsRequest() { EpiIds = epiIds }, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            return response;
        }

        /// <summary>
        /// Copies the selected project's id and description into the header. A null selection, or
        /// one with a blank SopId, clears both. In either case RaiseValueChanges runs afterwards.
        /// </summary>
        private void ProjectLookupControl_SelectedItemChanged(EntityProjectLookupViewModel selectedItem)
        {
            if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.SopId))
            {
                ProjectId = selectedItem.SopId;
                SOProjectName = selectedItem.SopDesc;
            }
            else
            {
                ProjectId = null;
                SOProjectName = null;
            }

            RaiseValueChanges();

        }
    }
}
