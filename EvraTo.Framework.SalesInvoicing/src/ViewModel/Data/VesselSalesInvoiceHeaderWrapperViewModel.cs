/*
 * Presents a temporary vessel sales invoice header to the invoice screen, together with its lines,
 * its customer lookup and its supplier banks. The constructor copies the screen's settings, builds
 * the child view models, subscribes to line-item messages for its navigation context and starts
 * resolving any customer already stored. GetAllServiceData then loads routing, attribute
 * definitions, templates and banks in parallel. The boolean flags are kept in step with the
 * header's Attribute bitmask through _attributeManager, which exists only after that load.
 * Validate checks totals against the credit flag, then the property rules and the lines. Cleanup
 * undoes the subscription and releases the children.
 */
#region Using Directives
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.CreateSalesInvoice;
using EvraTo.DataServices.Shared;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using EvraTo.Contracts.DtoClasses;
#endregion

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    /// <summary>
    /// Most boolean flags here mirror bits of the inherited Attribute value. Their setters update
    /// the bitmask only when Set reports a real change, and only once _attributeManager exists.
    /// Before that, a change is held in the backing field alone.
    /// </summary>
    public class VesselSalesInvoiceHeaderWrapperViewModel : VessInvoiceHeaderTemporaryMainViewModel
    {
        private List<string> _deletedIndIds;
        public List<string> DeletedIndIds
        {
            get
            {
                return _deletedIndIds;
            }
            set
            {
                Set(() => DeletedIndIds, ref _deletedIndIds, value);
            }
        }
        /// <summary>
        /// The local and base currencies are passed to the line collection and stamped on every
        /// line added through AddBasicLineItem.
        /// </summary>
        private string _localCurrency;
        /// <summary>
        /// Callback for the owning screen. It is invoked when the line collection raises command
        /// changes or when the header's attribute changes, and it is cleared in Cleanup.
        /// </summary>
        public Action OnValueChanges;
        public Action<string> SetHeaderCurrency;
        private string _baseCurrency;
        private bool _isInEditMode;
        private bool _isInCopyMode;
        /// <summary>
        /// Table name passed to GetTableAttributesByName to fetch the attribute definitions that
        /// _attributeManager is built from.
        /// </summary>
        private const string vesInvHeader = "VESINVHEADER";

        /// <summary>
        /// Stays null until PrepareAttributeManager gets a non-null result. While it is null,
        /// ChangeAttributeValue does nothing, and ValidateHeader cannot check the bits for a
        /// non-zero total.
        /// </summary>
        private AttributeManager<TemporaryInvoiceHeaderAttribute> _attributeManager;

        private bool _isCreditNote;

        public bool IsCreditNote
        {
            get
            {
                return _isCreditNote;
            }
            set
            {
                Set(() => IsCreditNote, ref _isCreditNote, value);
            }
        }

        private bool _isCreateAPEnabled;

        public bool IsCreateAPEnabled
        {
            get
            {
                return _isCreateAPEnabled;
            }
            set
            {
                Set(() => IsCreateAPEnabled, ref _isCreateAPEnabled, value);
            }
        }

        private bool _isMasterInvoice;

        public bool IsMasterInvoice
        {
            get
            {
                return _isMasterInvoice;
            }
            set
            {
                // Set returns false when the value is unchanged, so the HasMaster bit is touched
                // only on a real transition.
                if (Set(() => IsMasterInvoice, ref _isMasterInvoice, value))
                {
                    ChangeAttributeValue(_isMasterInvoice, TemporaryInvoiceHeaderAttribute.HasMaster);
                }
            }
        }

        private string _chartHeaderId;

        public string ChartHeaderId
        {
            get
            {
                return _chartHeaderId;
            }
            set
            {
                Set(() => ChartHeaderId, ref _chartHeaderId, value);
            }
        }

        private string _supplierCompanyName;

        public string SupplierCompanyName
        {
            get
            {
                return _supplierCompanyName;
            }
            set
            {
                Set(() => SupplierCompanyName, ref _supplierCompanyName, value);
            }
        }

        /// <summary>
        /// Holds every bank of the supplier, whatever its currency. BankList is the subset for the
        /// current header currency, rebuilt by BindBankList.
        /// </summary>
        private List<AccountingCompanyBankDetail> _supplierBankList;
        private List<AccountingCompanyBankDetail> _bankList;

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
        /// Computed from currency, customer and tax country. It raises no notification of its own,
        /// so the places that change these values raise it by hand.
        /// </summary>
        public bool CanUserAddNewRows
        {
            get
            {
                return CurrencyId != null &&
                     !string.IsNullOrEmpty(DestinationCompanyId) &&
                     !string.IsNullOrEmpty(CountryId);
            }
        }

        private bool _isbankEnabled;
        public bool IsbankEnabled
        {
            get
            {
                return _isbankEnabled;
            }
            set
            {
                Set(() => IsbankEnabled, ref _isbankEnabled, value);
            }
        }

        private bool _createAPInvoice;

        public bool CreateAPInvoice
        {
            get
            {
                return _createAPInvoice;
            }
            set
            {
                // Setting the flag true also enables the option. Setting it false leaves
                // IsCreateAPEnabled as it was.
                if (Set(() => CreateAPInvoice, ref _createAPInvoice, value))
                {
                    ChangeAttributeValue(_createAPInvoice, TemporaryInvoiceHeaderAttribute.CreateAP);
                }
                if (value)
                {
                    IsCreateAPEnabled = value;
                }
            }
        }

        private bool _forceOwnerAddress;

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
                    ChangeAttributeValue(_forceOwnerAddress, TemporaryInvoiceHeaderAttribute.ForceOwnersAddress);
                }
            }
        }

        private bool _goods;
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
        private bool _showLineItemDate;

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
        private bool _showZeroTotalLines;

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
        private bool _removeCoverInvoice;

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

        private bool _isAuxMissing;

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
                    ChangeAttributeValue(_isAuxMissing, TemporaryInvoiceHeaderAttribute.IsAuxMissing);
                }
            }
        }

        public bool _isAttributeVisible;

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



        public string SelectedBank
        {
            get
            {
                // Resolves the display name of the bank whose BankId equals BankDetailId. It
                // returns an empty string when no list is loaded or no bank matches.
                if (BankList != null && BankList.Any())
                {
                    var selectedDetails = BankList.Where(x => x.BankId == BankDetailId).FirstOrDefault();

                    if (selectedDetails != null)
                    {
                        return selectedDetails.BankName;
                    }
                }
                return string.Empty;
            }
        }

        public string SelectedInvoiceRouting
        {
            get
            {
                // Same pattern as SelectedBank: it finds the routing entry whose Identifier equals
                // DepartmentId and returns its Description, or an empty string.
                if (InvoiceRouting != null && InvoiceRouting.Any())
                {
                    if (!string.IsNullOrEmpty(DepartmentId))
                    {
                        var selectedDetails = InvoiceRouting.Where(x => x.Identifier == DepartmentId).FirstOrDefault();

                        if (selectedDetails != null)
                        {
                            return selectedDetails.Description;
                        }
                    }
                }

                return string.Empty;
            }
        }

        private List<Lookup> _invoiceRouting;

        public List<Lookup> InvoiceRouting
        {
            get
            {
                return _invoiceRouting;
            }
            set
            {
                Set(() => InvoiceRouting, ref _invoiceRouting, value);
            }
        }

        public CalloutViewModel<string, CompanyEntityDetails> InvoicingCompanyDetail { get; private set; }

        private List<VesselSalesInvoiceTemplateTypeViewModel> _invoiceTemplateTypesList;
        public List<VesselSalesInvoiceTemplateTypeViewModel> InvoiceTemplateTypesList
        {
            get
            {
                return _invoiceTemplateTypesList;
            }
            set
            {
                Set(() => InvoiceTemplateTypesList, ref _invoiceTemplateTypesList, value);
            }
        }

        private string _selectedInvoiceTemplateValue;

        public string SelectedInvoiceTemplateValue
        {
            get
            {
                return _selectedInvoiceTemplateValue;
            }
            set
            {
                Set(() => SelectedInvoiceTemplateValue, ref _selectedInvoiceTemplateValue, value);
            }
        }
        private VesselInvoiceLinesCollectionViewModel _salesInvoiceDetail;

        public VesselInvoiceLinesCollectionViewModel SalesInvoiceDetail
        {
            get
            {
                return _salesInvoiceDetail;
            }
            set
            {
                Set(() => SalesInvoiceDetail, ref _salesInvoiceDetail, value);
            }
        }

        private CompanyLookupControlViewModel _customerLookup;

        public CompanyLookupControlViewModel CustomerLookup
        {
            get
            {
                return _customerLookup;
            }
            set
            {
                Set(() => CustomerLookup, ref _customerLookup, value);
            }
        }

        private readonly bool _isReverseInvoice;

        /// <summary>
        /// The selected country.
        /// </summary>
        private CountryDetails _selectedCountry;

        /// <summary>
        /// Gets or sets the selected country.
        /// </summary>
        public CountryDetails SelectedCountry
        {
            get
            {
                return this._selectedCountry;
            }

            set
            {
                // The country's tax codes are rebound only when the selection really changes.
                if (this.Set(() => this.SelectedCountry, ref this._selectedCountry, value))
                {
                    this.OnSelectedCountryChanged();
                }
            }
        }

        /// <summary>
        /// Design-time constructor. It only guarantees a non-null DeletedIndIds; the lookups and
        /// the line collection are not created here.
        /// </summary>
        public VesselSalesInvoiceHeaderWrapperViewModel()
          : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (this.DeletedIndIds == null)
            {
                this.DeletedIndIds = new List<string>();
            }
        }

        /// <summary>
        /// Wraps a vessel sales invoice header with the settings the invoice screen opens it with.
        /// The lines are wrapped and loaded at once; OnRefreshComplete, when given, runs after
        /// they have loaded.
        /// </summary>
        public VesselSalesInvoiceHeaderWrapperViewModel(VesselSalesInvoiceHeaderWrapperParameters parameters)
            : base(parameters.Entity, parameters.Context, parameters.MarkIsDirty)
        {
            // These values go straight into backing fields, bypassing Set. That raises no
            // notifications and changes no attribute bits. PrepareAttributeManager later writes
            // the credit and master flags into the bitmask on the new-invoice path.
            this.OnValueChanges = parameters.OnValueChanges;
            this._baseCurrency = parameters.BaseCurrency;
            this._localCurrency = parameters.LocalCurrency;
            this._isInEditMode = parameters.IsInEditMode;
            this._isInCopyMode = parameters.IsCopyMode;
            this._isReverseInvoice = parameters.IsReverseInvoice;
            this._isCreditNote = parameters.IsCreditNote;
            this._isMasterInvoice = parameters.IsMasterInvoice;
            this._chartHeaderId = parameters.ChartHeaderId;
            this._supplierCompanyName = parameters.SupplierCompanyName;
            // The source company ids come from the parameters only when the entity has none, so a
            // stored header keeps its own supplier.
            if (string.IsNullOrWhiteSpace(this.Entity.SourceCompanyId))
            {
                this.Entity.SourceCompanyId = parameters.SourceCompanyId;
            }
            if (string.IsNullOrWhiteSpace(this.Entity.SourceCoyId))
            {
                this.Entity.SourceCoyId = parameters.SupplierCoyId;
            }
            this.DeletedIndIds = new List<string>();

            // Customer choices are limited to the four company types shown, with AP validity
            // fetched. Every selection is routed to CustomerLookup_SelectedItemChanged.
            this.CustomerLookup = new CompanyLookupControlViewModel(this.NavigationContext,
                new CompanyLookupParameters
                {
                    CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Customer, CompanyTypeEnum.EvraToCustomer, CompanyTypeEnum.EvraToCustomerApprovedAgent, CompanyTypeEnum.MasterOwner },
                    FetchAPValid = true,
                    FetchOnlyActivatedAccountingCompanies = true
                },
                this.CustomerLookup_SelectedItemChanged);
            // The callout fetches company entity details by company id on demand, through the
            // ShipsureMaintainer service.
            this.InvoicingCompanyDetail = new CalloutViewModel<string, CompanyEntityDetails>(this.NavigationContext, (companyId, token) => this.VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(companyId, token));
            this.SalesInvoiceDetail = new VesselInvoiceLinesCollectionViewModel(new VesselInvoiceLinesCollectionParameters
            {
                Context = this.NavigationContext,
                VessInvoiceDetailList = this.Entity.VessInvoiceDetailTemporaries,
                ChartHeaderId = parameters.ChartHeaderId,
                BaseCurrency = parameters.BaseCurrency,
                CoyId = parameters.SupplierCoyId,
                InvoiceDate = this.InvoiceDate,
                RaiseCommandChanges = this.OnRaiseCommandChange,
                LocalCurrency = parameters.LocalCurrency,
                IsReverseInvoice = parameters.IsReverseInvoice,
                OnRefreshAction = parameters.OnRefreshComplete,
                IsMasterInvoice = parameters.IsMasterInvoice
            });
            // The line collection is seeded with the customer and currency already on the header,
            // so lines see them before any lookup selection happens.
            this.SalesInvoiceDetail.CustomerCoyId = this.DestinationCoyId;
            this.SalesInvoiceDetail.CustomerCompanyId = this.DestinationCompanyId;
            this.SalesInvoiceDetail.HeaderCurrencyId = this.CurrencyId;

            // The registration is keyed by this navigation context's ID, so only line lists sent
            // with that token reach AddBasicLineItem. Cleanup unregisters with the same token and
            // handler.
            Messenger.Default.Register<List<VesselInvoiceDetailTemporaryMainWrapperViewModel>>(this, this.NavigationContext.ID, this.AddBasicLineItem);
            this.AddValidationRules();

            this.SalesInvoiceDetail.Refresh();
            if (!string.IsNullOrWhiteSpace(this.DestinationCompanyId))
            {
                // Started without awaiting, so the constructor returns before the stored customer
                // is shown in the lookup.
                _ = this.GetSelectedItem(this.DestinationCompanyId);
            }
        }

        /// <summary>
        /// Prepares incoming lines with the header's currencies, date and detail attributes,
        /// numbers them after the existing lines, then appends them all in one AddRange.
        /// </summary>
        private void AddBasicLineItem(List<VesselInvoiceDetailTemporaryMainWrapperViewModel> basicLineItems)
        {
            if (basicLineItems != null)
            {
                var nextLineNumber = 0;
                foreach (var invoiceLine in basicLineItems)
                {
                    invoiceLine.HeaderCurrency = this.CurrencyId;
                    invoiceLine.BaseCurrency = this._baseCurrency;
                    invoiceLine.LineItemDate = this.InvoiceDate;
                    invoiceLine.InvoiceDetailAttributesList = SalesInvoiceDetail.InvoiceDetailAttributesList;
                    invoiceLine.LocalCurrency = this._localCurrency;
                    if (SalesInvoiceDetail != null && SalesInvoiceDetail.UnitOfMeasureList != null && SalesInvoiceDetail.UnitOfMeasureList.Any())
                    {
                        // A line whose UOM description is not in the loaded list loses its UOM. A
                        // matching one gets the list entry as its selected unit. When no list is
                        // loaded, the UOM is left as it came.
                        if (!SalesInvoiceDetail.UnitOfMeasureList.Select(x => x.UnitOfMeasureDesciption).Contains(invoiceLine.LineItemUom))
                        {
                            invoiceLine.LineItemUom = null;
                        }
                        else
                        {
                            invoiceLine.SelectedUnitOfMeasure = SalesInvoiceDetail.UnitOfMeasureList.Where(z => z.UnitOfMeasureDesciption.Equals(invoiceLine.LineItemUom)).Select(x => x).FirstOrDefault();
                        }
                    }
                    if (nextLineNumber == 0 && SalesInvoiceDetail != null && SalesInvoiceDetail.Any())
                    {
                        nextLineNumber = SalesInvoiceDetail.Max(x => x.Invline);
                    }
                    nextLineNumber++;

                    invoiceLine.Invline = nextLineNumber;

                    // Each line binds its lookups, flags missing auxiliaries and is wired to the
                    // collection's UpdateTaxLine before it joins the collection.
                    invoiceLine.BindLookControls();
                    invoiceLine.CheckForAuxMissing();
                    invoiceLine.AddTaxAction(this.SalesInvoiceDetail.UpdateTaxLine);
                }

                SalesInvoiceDetail.AddRange(basicLineItems);
            }
        }

        /// <summary>
        /// Async void handler called from the SelectedCountry setter. Clearing the country sets
        /// CountryId to empty and clears the tax codes without loading new ones.
        /// </summary>
        private async void OnSelectedCountryChanged()
        {
            this.CountryId = this.SelectedCountry != null ? this.SelectedCountry.CntId : string.Empty;

            if (this.SalesInvoiceDetail != null)
            {
                this.SalesInvoiceDetail.ClearTaxCodeList();
                if (!string.IsNullOrWhiteSpace(CountryId))
                {
                    // Tax codes for the new country must be loaded before the existing lines are
                    // reassigned codes from them.
                    await this.SalesInvoiceDetail.BindTaxCode(this.CountryId);
                  
                    if(this.SalesInvoiceDetail.Any())
                    this.SalesInvoiceDetail.SetTaxCodeForDetailLines(); 
                }
                   
            }

            // Raised after the awaited tax work, because CountryId feeds CanUserAddNewRows.
            this.RaisePropertyChanged(() => CanUserAddNewRows);
        }

        /// <summary>
        /// Restores the lookup selection for a stored customer. With an accounting company id, it
        /// searches companies and picks the result whose CompanyId matches. Without one, it loads
        /// the company by id and builds a minimal search response.
        /// </summary>
        private async Task GetSelectedItem(string destinationCompanyId)
        {
            if (!string.IsNullOrWhiteSpace(this.DestinationCoyId))
            {
                CompanySearchRequest compReq = new CompanySearchRequest();
                // The search text is the accounting company id, not the company name. The match on
                // destinationCompanyId below then picks the exact company from the results.
                compReq.CompanyName = this.DestinationCoyId;
                compReq.FetchAPValid = true;
                compReq.FetchDefaultCredit = true;
                compReq.CompanyTypeIds = new List<string> { EnumsHelper.GetKeyValue(CompanyTypeEnum.Customer), EnumsHelper.GetKeyValue(CompanyTypeEnum.EvraToCustomer), 
                                                           EnumsHelper.GetKeyValue(CompanyTypeEnum.EvraToCustomerApprovedAgent), EnumsHelper.GetKeyValue(CompanyTypeEnum.MasterOwner) };

               
                PagedResponse<List<CompanySearchResponse>> companyList = null;
                try
                {
                    var cancellationToken = this.GetCurrentCancellationToken();
                    this.AddIsBusy();

                    companyList = await VMService.DataService.ShipsureMaintainerService.SearchCompaniesPaged(new SearchCompaniesPagedRequest
                    {
                        SearchRequest = compReq,
                        PageRequest = new PagedRequest()
                    }, cancellationToken);

                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    this.RemoveIsBusy();
                }
                // A cancelled search leaves companyList null, so nothing is selected and the
                // lookup stays empty.
                if (companyList != null && companyList.Result != null && companyList.Result.Any())
                {
                    var selectedDetails = companyList.Result.Where(x => x.CompanyId == destinationCompanyId).FirstOrDefault();

                    if (selectedDetails != null)
                    {
                        // For a reverse invoice, the found customer is given the header's own
                        // Create AP flag and payment term, so the selection carries the header's
                        // values rather than the customer defaults.
                        if (_isReverseInvoice)
                        {
                            selectedDetails.IsAPValid = this.CreateAPInvoice;
                            selectedDetails.CreditDays = this.PaymentTerm;
                        }

                        this.CustomerLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(selectedDetails, this.NavigationContext);
                    }
                }
            }
            else if (!string.IsNullOrWhiteSpace(destinationCompanyId))
            {
                CompanyRequestDetails details = null;

                try
                {
                    var cancellationToken = this.GetCurrentCancellationToken();
                    this.AddIsBusy();

                    details =await VMService.DataService.ShipsureMaintainerService.CompanyDetailsByCmpId(destinationCompanyId, cancellationToken);

                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (details != null)
                {
                    // AccountingCompanyId is copied from DestinationCoyId, which is blank on this
                    // branch.
                    this.CustomerLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse { CompanyName = details.CompanyName, CompanyId = details.CompanyId, AccountingCompanyId = this.DestinationCoyId }, this.NavigationContext);
                }
            }
        }

        private void OnRaiseCommandChange()
        {
            if (this.OnValueChanges != null)
            {
                this.OnValueChanges();
            }
        }

        /// <summary>
        /// Async void handler for the customer lookup. On a selection it copies the customer ids to
        /// the header and the lines and adjusts the AP options. Outside edit mode it also sets
        /// payment terms and the address preamble, and rejects a customer equal to the supplier. On
        /// a cleared selection it resets ids and AP flags.
        /// </summary>
        private async void CustomerLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                string addressPreamble = null;

                AccountingCompanyDetail additionalDetails = null;
                // A blank accounting company id is stored as null rather than as an empty string.
                this.DestinationCoyId = !String.IsNullOrWhiteSpace(selectedItem.Entity.AccountingCompanyId) ? selectedItem.Entity.AccountingCompanyId : null;
                this.DestinationCompanyId = selectedItem.Entity.CompanyId;
                if (this.SalesInvoiceDetail != null)
                {
                    this.SalesInvoiceDetail.CustomerCoyId = selectedItem.Entity.AccountingCompanyId;
                    this.SalesInvoiceDetail.CustomerCompanyId = selectedItem.Entity.CompanyId;
                }

                this.RaisePropertyChanged(() => CanUserAddNewRows);

                if (!this.IsMasterInvoice)
                {
                    // A missing IsAPValid counts as false. Create AP stays on only if it was
                    // already on and the customer is AP-valid.
                    this.IsCreateAPEnabled = selectedItem.Entity.IsAPValid.HasValue ? selectedItem.Entity.IsAPValid.Value : false;
                    this.CreateAPInvoice = selectedItem.Entity.IsAPValid.GetValueOrDefault() && this.CreateAPInvoice;
                }

                // Outside edit mode, the customer's defaults overwrite the header. In edit mode,
                // the saved payment term, preamble and AP flag are kept.
                if (!this._isInEditMode)
                {
                    // Negative credit days are clamped to zero: -5 becomes 0, and 30 stays 30.
                    this.PaymentTerm = Convert.ToInt32(selectedItem.Entity.CreditDays) >= 0 ? Convert.ToInt32(selectedItem.Entity.CreditDays) : 0;

                    // The preamble is built only when both the accounting company id and the
                    // vessel name are present. Otherwise it stays null.
                    if (!string.IsNullOrEmpty(CustomerLookup.SelectedItem.Entity.AccountingCompanyId) && !string.IsNullOrEmpty(CustomerLookup.SelectedItem.Entity.VesselName))
                    {
                        try
                        {
                            this.AddIsBusy();
                            additionalDetails = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(CustomerLookup.SelectedItem.Entity.AccountingCompanyId, this.GetCurrentCancellationToken());
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        finally
                        {
                            this.RemoveIsBusy();
                            if (additionalDetails != null)
                            {
                                addressPreamble = string.Format("The Masters and Owners {0} of {1}.", additionalDetails.AccountingCompanyName, selectedItem.Entity.VesselName);
                            }
                        }
                    }

                    // Master invoices may use the supplier as customer. Other invoices get a
                    // warning and have the lookup cleared.
                    if (selectedItem.Entity.CompanyId == this.SourceCompanyId && _isMasterInvoice == false)
                    {
                        this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, "Customer and supplier cannot be same.");
                        CustomerLookup.Clear();
                    }
                    else
                    {
                        // Preambles longer than 192 characters are cut to their first 191. For
                        // example, 200 characters become 191, while exactly 192 are kept, and null
                        // stays null.
                        this.Entity.InvoiceAddressPreamble = !(string.IsNullOrWhiteSpace(addressPreamble) || addressPreamble.Length <= 192) ? addressPreamble.Substring(0, 191) : addressPreamble;
                        this.RaisePropertyChanged(() => this.InvoiceAddressPreamble);
                        // Outside edit mode, an AP-valid customer switches Create AP on. An
                        // invalid one switches it off.
                        if (IsCreateAPEnabled)
                        {
                            if (!CreateAPInvoice)
                            {
                                CreateAPInvoice = true;
                            }
                        }
                        else
                        {
                            CreateAPInvoice = false;
                        }

                    }
                }
            }
            else
            {
                this.DestinationCompanyId = null;
                this.DestinationCoyId = null;
                IsCreateAPEnabled = false;
                CreateAPInvoice = false;
                if (this.SalesInvoiceDetail != null)
                {
                    this.SalesInvoiceDetail.CustomerCoyId = null;
                    this.SalesInvoiceDetail.CustomerCompanyId = null;
                }
            }

            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Runs the four loads concurrently under one token and one busy count. Callers should
        /// await it before Validate, since ValidateHeader relies on the attribute manager it
        /// builds.
        /// </summary>
        public async Task GetAllServiceData()
        {
            try
            {
                var cancellationToken = this.GetCurrentCancellationToken();
                this.AddIsBusy();

                await Task.WhenAll(new[] 
                    {
                        this.GetInvoiceRoutingList(cancellationToken),
                        this.PrepareAttributeManager(cancellationToken),
                        this.GetTemplateType(cancellationToken),
                        this.GetSupplierBanks(cancellationToken)
                    });
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        private async Task GetInvoiceRoutingList(CancellationToken token)
        {
            // Loads only when the list is null or empty. A failed or cancelled load leaves an
            // empty list, so a later call tries again.
            if (InvoiceRouting == null || (InvoiceRouting != null && !InvoiceRouting.Any()))
            {
                try
                {
                    var departmentFilter = new DepartmentFilter()
                    {
                        IsValidAPInvoice = true
                    };
                    this.InvoiceRouting = await this.VMService.DataService.SSSharedAPI.GetDepartmentList(departmentFilter, fetchDefaults: false, cancellationToken: token);
                }
                catch (OperationCanceledException)
                {

                }
                if (InvoiceRouting != null)
                {
                    // Departments are those valid for AP invoices, sorted by description for
                    // display.
                    this.InvoiceRouting = InvoiceRouting.OrderBy(x => x.Description).ToList();
                }
                else
                {
                    this.InvoiceRouting = new List<Lookup>();
                }
            }
        }

        /// <summary>
        /// Adds or removes one bit, then copies the manager's whole value into Attribute. It does
        /// nothing before the manager is built.
        /// </summary>
        private void ChangeAttributeValue(bool attributeAdded, TemporaryInvoiceHeaderAttribute attribute)
        {
            if (this._attributeManager != null)
            {
                if (attributeAdded)
                {
                    this._attributeManager.AddAttribute(attribute);
                }
                else
                {
                    this._attributeManager.RemoveAttribute(attribute);
                }
                this.Attribute = (int)this._attributeManager.CurrentAttributeValue;
            }
        }

        /// <summary>
        /// Runs once per instance. It builds the manager from the VESINVHEADER definitions and the
        /// stored Attribute, always adds UserInputAttribute, then sets the flag properties from the
        /// bits. Finally it adjusts bits by mode: new, edit, copy or reverse.
        /// </summary>
        private async Task PrepareAttributeManager(CancellationToken token)
        {
            if (_attributeManager == null)
            {
                IList<TableAttribute> result = null;
                try
                {
                    result = await this.VMService.DataService.SSSharedAPI.GetTableAttributesByName(vesInvHeader, token);

                }
                catch (OperationCanceledException)
                {

                }
                if (result != null)
                {
                    _attributeManager = new AttributeManager<TemporaryInvoiceHeaderAttribute>(result, Attribute);
                    this._attributeManager.AddAttribute(TemporaryInvoiceHeaderAttribute.UserInputAttribute);
                    // Written to the entity directly, not through the Attribute property.
                    this.Entity.Attribute = (int)this._attributeManager.CurrentAttributeValue;
                    // A master invoice never keeps the CreateAP bit. Otherwise the Create AP
                    // checkbox follows the stored bit.
                    if (_isMasterInvoice && this._attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.CreateAP))
                    {
                        ChangeAttributeValue(false, TemporaryInvoiceHeaderAttribute.CreateAP);
                    }
                    else
                    {
                        this.CreateAPInvoice = this._attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.CreateAP);
                    }
                    // Each setter changes a bit only when its value differs, and the value read
                    // equals the bit, so these lines just sync the flags.
                    this.Goods = this._attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.Goods);
                    this.ForceOwnerAddress = this._attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.ForceOwnersAddress);
                    this.ShowLineItemDate = this._attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.ShowLineItemDate);
                    this.ShowZeroTotalLines = this._attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.ShowZeroTotalLines);
                    this.RemoveCoverInvoice = this._attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.RemoveCoverInvoice);
                    this.IsAuxMissing = this._attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.IsAuxMissing);

                    bool _awaitingApproval = this._attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.AwaitingApproval);
                    bool _approved = this._attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.Approved);
                    bool _issued = this._attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.Issued);
                    bool _disapproved = this._attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.Disapproved);

                    // Stored invoices take their master and credit state from the bits, overriding
                    // the constructor parameters.
                    if (_isInEditMode || _isInCopyMode || _isReverseInvoice)
                    {
                        this.IsMasterInvoice = this._attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.HasMaster);
                        this.IsCreditNote = this._attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.CreditField);
                        // A copy drops the workflow bits that are set, so it starts unapproved and
                        // unissued.
                        if (_isInCopyMode)
                        {
                            if (_awaitingApproval)
                            {
                                ChangeAttributeValue(false, TemporaryInvoiceHeaderAttribute.AwaitingApproval);
                            }
                            if (_approved)
                            {
                                ChangeAttributeValue(false, TemporaryInvoiceHeaderAttribute.Approved);
                            }
                            if (_issued)
                            {
                                ChangeAttributeValue(false, TemporaryInvoiceHeaderAttribute.Issued);
                            }
                            if (_disapproved)
                            {
                                ChangeAttributeValue(false, TemporaryInvoiceHeaderAttribute.Disapproved);
                            }
                        }
                        else if (_isReverseInvoice)
                        {
                            // Reversing flips the credit bit. Reversing a credit note yields an
                            // invoice, and reversing an invoice yields a credit note. IsCreditNote
                            // is then re-read so it matches the new bit.
                            ChangeAttributeValue(false, TemporaryInvoiceHeaderAttribute.Issued);
                            ChangeAttributeValue(false, TemporaryInvoiceHeaderAttribute.Reversed);
                            ChangeAttributeValue(!this.IsCreditNote, TemporaryInvoiceHeaderAttribute.CreditField);
                            this.IsCreditNote = this._attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.CreditField);
                        }
                    }
                    else
                    {
                        // A new header gets its credit and master bits here, because the
                        // constructor set those flags without their setters.
                        if (_isCreditNote)
                        {
                            ChangeAttributeValue(true, TemporaryInvoiceHeaderAttribute.CreditField);
                        }
                        if (_isMasterInvoice)
                        {
                            ChangeAttributeValue(true, TemporaryInvoiceHeaderAttribute.HasMaster);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The explicit removal also clears the HasMaster bit when the flag was already false and
        /// the setter made no change.
        /// </summary>
        public void RemoveMasterAttribute()
        {
            this.IsMasterInvoice = false;
            ChangeAttributeValue(false, TemporaryInvoiceHeaderAttribute.HasMaster);
        }

        private async Task GetTemplateType(CancellationToken token)
        {
            List<VesselSalesInvoiceTemplateType> invoiceTemplateTypes = null;
            try
            {
                invoiceTemplateTypes = await this.VMService.DataService.AccountsServiceCoreAPI.GetVesselSalesInvoiceTemplateType(token);
            }
            catch (OperationCanceledException)
            {

            }
            // An empty or cancelled load keeps any previously loaded template list.
            if (invoiceTemplateTypes != null && invoiceTemplateTypes.Any())
            {
                this.InvoiceTemplateTypesList = invoiceTemplateTypes.Select(x => new VesselSalesInvoiceTemplateTypeViewModel(x, base.NavigationContext)).ToList();
            }
        }

        /// <summary>
        /// Needs the entity's SourceCompanyId and does nothing without it. Unmasked bank details
        /// are requested, then filtered for the current currency.
        /// </summary>
        public async Task GetSupplierBanks(CancellationToken token)
        {
            this.AddIsBusy();
            try
            {
                if (Entity != null && !string.IsNullOrEmpty(this.Entity.SourceCompanyId))
                {

                    GetCompanyBankDetailsRequest req = new GetCompanyBankDetailsRequest();
                    req.CompanyId = this.Entity.SourceCompanyId;
                    req.IsMaskDetails = false;
                    this._supplierBankList = await base.VMService.DataService.AccountsServiceCoreAPI.GetCompanyBankDetails(req, token);
                    BindBankList(this.CurrencyId);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Does nothing while currency is null. Otherwise it filters the supplier banks by currency
        /// and auto-selects the bank when exactly one matches. It alerts when none match, or when
        /// the supplier has no banks at all. A supplier list that has not been loaded yet stays
        /// silent.
        /// </summary>
        private void BindBankList(string currency)
        {
            if (currency != null)
            {
                IsbankEnabled = true;
                if (this._supplierBankList != null && this._supplierBankList.Any())
                {
                    this.BankList = this._supplierBankList.Where(x => x.CurrencyId == currency).ToList();

                    // For example, supplier banks in USD, EUR and USD with currency EUR select the
                    // EUR bank automatically. With USD the user must pick one of two, and with GBP
                    // the alert is shown.
                    if (this.BankList.Any())
                    {
                        if (this.BankList.Count == 1)
                        {
                            this.BankDetailId = this.BankList.Select(x => x.BankId).FirstOrDefault();
                        }
                    }

                    if (!this.BankList.Any())
                    {
                        this.PONumber = null;
                        this.VMService.DialogService.Alert(string.Format(" Bank does not exist for currency '{0}'.", currency));
                    }
                    RaisePropertyChanged(() => CanUserAddNewRows);
                }
                else if (this._supplierBankList != null)
                {
                    this.VMService.DialogService.Alert("Bank does not exists for supplier.");
                }
            }
        }

        /// <summary>
        /// Each rule returns an error message, or null when the value passes.
        /// </summary>
        private void AddValidationRules()
        {
            this.AddPropertyValidation(() => this.CurrencyId,
                                  () =>
                                      string.IsNullOrWhiteSpace(this.CurrencyId)
                                          ? "Currency is Missing."
                                          : null);

            this.AddPropertyValidation(() => this.InvoiceDate,
                              () =>
                              {
                                  // Master invoices may omit the date and the approval routing.
                                  // Only master invoices require InvoiceNumber, which is reported
                                  // as the master name.
                                  if (this.InvoiceDate == null && !IsMasterInvoice)
                                  {
                                      return "Date is missing.";
                                  }
                                  return null;
                              }
                                );

            this.AddPropertyValidation(() => this.BankDetailId,
                     () =>
                     {
                         if (string.IsNullOrWhiteSpace(this.BankDetailId))
                         {
                             return "Bank is missing.";
                         }
                         return null;
                     }
                       );

            this.AddPropertyValidation(() => DestinationCompanyId,
                   () =>
                   {
                       if (string.IsNullOrWhiteSpace(DestinationCompanyId))
                       {
                           return "Customer is missing.";
                       }
                       return null;
                   }
                     );

            this.AddPropertyValidation(() => NoteDescription,
                  () =>
                  {
                      if (string.IsNullOrWhiteSpace(NoteDescription))
                      {
                          return "Description is missing.";
                      }
                      return null;
                  }
                    );

            this.AddPropertyValidation(() => DepartmentId,
                  () =>
                  {
                      if (string.IsNullOrWhiteSpace(DepartmentId) && IsMasterInvoice == false)
                      {
                          return "Approval Routing is missing.";
                      }
                      return null;
                  }
                    );

            this.AddPropertyValidation(() => InvoiceNumber,
                ()=>
                {
                    if(string.IsNullOrWhiteSpace(InvoiceNumber)  && _isMasterInvoice)
                    {
                        return "Master name is missing.";
                    }
                    return null;
                }
                );

            // PortId must be set; its message names the invoice template.
            this.AddPropertyValidation(() => PortId,
                 () =>
                 {
                     if (string.IsNullOrWhiteSpace(PortId))
                     {
                         return "Invoice template is missing.";
                     }
                     return null;
                 });

            this.AddPropertyValidation(() => this.SelectedCountry,
                     () =>
                     {
                         if (this.SelectedCountry == null)
                         {
                             return "Tax Regime is missing.";
                         }
                         return null;
                     });
        }

        public override bool Validate()
        {
            // The header is checked first. When it fails, the lines are not validated and their
            // alert is not shown.
            bool result = this.ValidateHeader() && this.ValidateDetails();
            return result;
        }
        /// <summary>
        /// Rejects a zero total. For headers without the HasMaster bit, the total's sign must match
        /// the credit bit: a credit note at -150 passes but at +150 fails, and a sales invoice at
        /// -150 fails. The property rules in base.Validate run only when these checks pass.
        /// </summary>
        public bool ValidateHeader()
        {
            bool canValidate = true;
            if (this.SalesInvoiceDetail.TotalHeaderAmount != 0)
            {
                if (!this._attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.HasMaster))
                {
                    if (this._attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.CreditField)
                        && this.SalesInvoiceDetail.TotalHeaderAmount > 0)
                    {
                        canValidate = false;
                        this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, "Total invoice amount cannot be positive for Credit Note.");
                    }
                    else if (!this._attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.CreditField)
                        && this.SalesInvoiceDetail.TotalHeaderAmount < 0)
                    {
                        canValidate = false;
                        this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, "Total invoice amount cannot be negative for Sales Invoice.");
                    }
                }
            }
            else
            {
                canValidate = false;
                this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, "Total invoice amount cannot be zero.");
            }
            return canValidate && base.Validate();
        }
        public bool ValidateDetails()
        {
            // At least one line is required. All stops at the first invalid line, so later lines
            // are not validated in that pass.
            bool result = this.SalesInvoiceDetail != null && this.SalesInvoiceDetail.Any() &&
                this.SalesInvoiceDetail.All(x => x.Validate());
            if (!result)
            {
                this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning,
                    "Mandatory details are missing.");
            }
            return result;
        }

        private void RaiseValueChanged()
        {
            if (this.OnValueChanges != null)
            {
                this.OnValueChanges();
            }
        }

        public override void AfterAttributeChanged()
        {
            this.RaiseValueChanged();
        }
        /// <summary>
        /// Async void. The lines take the new header currency and finish their update before the
        /// bank list is rebound for it.
        /// </summary>
        protected override async void AfterCurrencyIdChanged()
        {
            if (this.SalesInvoiceDetail != null)
            {
                this.SalesInvoiceDetail.HeaderCurrencyId = this.CurrencyId;

                await SalesInvoiceDetail.SetHeaderCurrency(this.CurrencyId,true);
            }
            BindBankList(this.CurrencyId);
        }

        public override void Cleanup()
        {
            // The token and handler must match the constructor's registration, or messages would
            // keep reaching this instance.
            Messenger.Default.Unregister<List<VesselInvoiceDetailTemporaryMainWrapperViewModel>>(this, this.NavigationContext.ID, this.AddBasicLineItem);
            if (this._salesInvoiceDetail != null)
            {
                this._salesInvoiceDetail.Cleanup();
                this._salesInvoiceDetail.Clear();
                this._salesInvoiceDetail = null;
            }
            if (this._invoiceRouting != null)
            {
                this._invoiceRouting.Clear();
                this._invoiceRouting = null;
            }
            if (this._bankList != null)
            {
                this._bankList.Clear();
                this._bankList = null;
            }
            if (this._supplierBankList != null)
            {
                this._supplierBankList.Clear();
                this._supplierBankList = null;
            }
            if (this._attributeManager != null)
            {
                this._attributeManager = null;
            }
            if (this.InvoicingCompanyDetail != null)
            {
                this.InvoicingCompanyDetail.Cleanup();
                this.InvoicingCompanyDetail = null;
            }
            if (this.CustomerLookup != null)
            {
                this.CustomerLookup.Cleanup();
                this.CustomerLookup.Clear();
                this.CustomerLookup = null;
            }
            // The owner's callback is dropped before base.Cleanup, so no change notification
            // reaches the screen after teardown.
            this.OnValueChanges = null;
            base.Cleanup();
        }
    }
}
