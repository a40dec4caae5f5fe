/*
 * Loads one comparator invoice into an editable child view model, lets the user change its order
 * number, supplier, currency and attached PDF, and saves the changes through one of two remote
 * update calls. RefreshAsync reads the invoice id, a freight-order flag and a list-refresh
 * callback from its parameter. GetDetails then fills the child view model, the tax and credit-note
 * flags, credit days and the supplier lookup, while the initial-load flag stops setters from
 * marking the form dirty or starting an order lookup. After loading, a changed order number sets
 * IsOrdChange and runs GetOrderDetails, which checks order status and authorisation level, records
 * invalid-PO or invalid-FO flags, and rebuilds the supplier lookup and currency list. Save checks
 * those flags, proforma prepayments, the amount total and duplicates, then updates the invoice,
 * uploads any newly chosen file, invokes the refresh callback and closes.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.IO;
using System.Threading;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Setting;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using System.ComponentModel;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceComparator.SubViewModel
{
    /// <summary>
    /// Several private flags carry state between the asynchronous steps. _isInitialload is set
    /// while RefreshAsync loads. _isPoIssued is set to true before each order check and can be
    /// cleared by the authorisation checks. _isInvalidPo and _isInvalidFo keep the outcome of the
    /// last order check until SaveInvoice reads them. _oldResponseInvoiceDetails keeps the values
    /// as first loaded, and _oldInvoiceFileName keeps the stored document identifier shown when no
    /// new file is picked.
    /// </summary>
    public class EditComparatorViewModel : BaseNavigationViewModel
    {
        #region Private Members
        /// <summary>
        /// Defined an bool variable to indentify Order prpayment status
        /// </summary>
        bool _hasOrderPrepaymentInvoice;

        /// <summary>
        /// Defined an string variable to indentify Invoice Id
        /// </summary>
        string _invoiceId;
        /// <summary>
        /// Defines the _refreshComparatorList
        /// </summary>
        Action _refreshComparatorList;
        /// <summary>
        /// Defines the _comparatorInvoiceDetails
        /// </summary>
        EditInvoiceDetailViewModel _comparatorInvoiceDetails;
        /// <summary>
        /// Defines the _oldInvoiceFileName
        /// </summary>
        string _oldInvoiceFileName;
        /// <summary>
        /// Defines the _uploadInvoiceFileName
        /// </summary>
        string _uploadInvoiceFileName;
        /// <summary>
        /// Defines the _isTaxesApplicable
        /// </summary>
        bool _isTaxesApplicable;

        /// <summary>
        /// Defines the _isTax2Applicable
        /// </summary>
        bool _isTax2Applicable;

        /// <summary>
        /// Defines the _isTax3Applicable
        /// </summary>
        bool _isTax3Applicable;

        /// <summary>
        /// Defines the _isTax4Applicable
        /// </summary>
        bool _isTax4Applicable;

        /// <summary>
        /// Defines the _isCreditNote
        /// </summary>
        bool _isCreditNote;

        /// <summary>
        /// Defines the _isFreightOrder
        /// </summary>
        bool _isFreightOrder;

        /// <summary>
        /// Defines the _supplierLookup
        /// </summary>
        RelatedCompanyLookupControlViewModel _supplierLookup;

        /// <summary>
        /// Defines the _creditDays
        /// </summary>
        int? _creditDays;

        /// <summary>
        /// Defines the _currencyList
        /// </summary>
        List<string> _currencyList;

        /// <summary>
        /// Defines the _selectedCurrency
        /// </summary>
        string _selectedCurrency;
        /// <summary>
        /// Defines the _isOrdChange
        /// </summary>
        bool _isOrdChange;
        /// <summary>
        /// Defines the _orderDetail
        /// </summary>
        CreateInvoiceOrderDetails _orderDetail;
        /// <summary>
        /// Defines the _oldResponseInvoiceDetails
        /// </summary>
        EditInvoiceDetail _oldResponseInvoiceDetails;
        /// <summary>
        /// Defines the _isRightsToChangeOrder
        /// </summary>
        bool _isRightsToChangeOrder;
        /// <summary>
        /// Defines the _orderNumber
        /// </summary>
        string _orderNumber;
        /// <summary>
        /// Defines the _isPoIssued
        /// </summary>
        bool _isPoIssued;
        /// <summary>
        /// Defines the _isInvalidPo
        /// </summary>
        bool _isInvalidPo;
        /// <summary>
        /// Defines the _isInitialload
        /// </summary>
        bool _isInitialload;
        /// <summary>
        /// Defines the _isInvalidFo
        /// </summary>
        bool _isInvalidFo;
        /// <summary>
        /// Defines the _cloudEntityExtensionDetails
        /// </summary>
        List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        /// <summary>
        /// Defines the _isClientBasedSupplier
        /// </summary>
        bool _isClientBasedSupplier;
        #region Command Memebers

        /// <summary>
        /// Defines the _saveCommand
        /// </summary>
        RelayCommand _saveCommand;

        /// <summary>
        /// Defines the _openFileCommand
        /// </summary>
        RelayCommand _openFileCommand;

        /// <summary>
        /// Defines the _displayBankDetailCommand
        /// </summary>
        RelayCommand _displayBankDetailCommand;

        #endregion
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets ComparatorInvoiceDetails
        /// </summary>
        public EditInvoiceDetailViewModel ComparatorInvoiceDetails
        {
            get => _comparatorInvoiceDetails;
            set
            {
                // Set returns true only when the reference actually changes. In that case the
                // command states are refreshed, because CanOpenFile, CanSave and CanShowBankDetail
                // all read this property.
                if (Set(() => ComparatorInvoiceDetails, ref _comparatorInvoiceDetails, value))
                {
                    RaiseOrderInvoiceCommandChanges();
                }
            }
        }



        /// <summary>
        /// Gets or sets UploadInvoiceFileName
        /// </summary>
        public string UploadInvoiceFileName
        {
            get
            {
                // When no new file has been picked, the stored document identifier is returned
                // instead, so the binding still shows the existing document. The save path reads
                // _uploadInvoiceFileName directly because there only a newly chosen file matters.
                return !string.IsNullOrWhiteSpace(_uploadInvoiceFileName) ? _uploadInvoiceFileName : _oldInvoiceFileName;
            }
            set
            {
                if (Set(() => UploadInvoiceFileName, ref _uploadInvoiceFileName, value))
                {
                    // Only a non-blank name opens the document preview. Clearing the name, for
                    // example from the preview's cancel action, does not reopen it.
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        OnInvoiceFileNameChanged();
                    }
                    // The form is marked dirty only once data has loaded, so values assigned while
                    // loading or in design mode do not enable Save on their own.
                    if (IsDataLoaded)
                    {
                        AddIsDirty();
                    }
                    RaiseOrderInvoiceCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsTaxesApplicable
        /// </summary>
        public bool IsTaxesApplicable
        {
            // This flag and the three Tax2, Tax3 and Tax4 flags below only store and notify.
            // GetDetails writes all four from the child's tax descriptor.
            get => _isTaxesApplicable;
            set
            {
                Set(() => IsTaxesApplicable, ref _isTaxesApplicable, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsTax2Applicable
        /// </summary>
        public bool IsTax2Applicable
        {
            get => _isTax2Applicable;
            set
            {
                Set(() => IsTax2Applicable, ref _isTax2Applicable, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsTax3Applicable
        /// </summary>
        public bool IsTax3Applicable
        {
            get => _isTax3Applicable;
            set
            {
                Set(() => IsTax3Applicable, ref _isTax3Applicable, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsTax4Applicable
        /// </summary>
        public bool IsTax4Applicable
        {
            get => _isTax4Applicable;
            set
            {
                Set(() => IsTax4Applicable, ref _isTax4Applicable, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsCreditNote
        /// </summary>
        public bool IsCreditNote
        {
            // GetDetails sets this when the journal type is ProvisionCreditNote, and it also picks
            // the window title there.
            get => _isCreditNote;
            set
            {
                Set(() => IsCreditNote, ref _isCreditNote, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsFreightOrder
        /// </summary>
        public bool IsFreightOrder
        {
            // Comes from the refresh parameter and is copied onto the child view model. In
            // GetOrderDetails it decides whether an order in AcceptComparatorInv status counts as
            // an invalid PO or as the only valid state for a freight order.
            get => _isFreightOrder;
            set
            {
                Set(() => IsFreightOrder, ref _isFreightOrder, value);
            }
        }

        /// <summary>
        /// Gets or sets SupplierLookup
        /// </summary>
        public RelatedCompanyLookupControlViewModel SupplierLookup
        {
            // The setter only stores the value and raises the notification. When GetOrderDetails
            // replaces the lookup, it calls Cleanup on the old instance itself before assigning a
            // new one.
            get => _supplierLookup;
            set
            {
                Set(() => SupplierLookup, ref _supplierLookup, value);
            }
        }

        /// <summary>
        /// Gets or sets CreditDays
        /// </summary>
        public int? CreditDays
        {
            // Null after the supplier selection is cleared. Otherwise GetCreditDays fills it from
            // the supplier's payment terms or from the global default.
            get => _creditDays;
            set => Set(() => CreditDays, ref _creditDays, value);
        }

        /// <summary>
        /// Gets or sets CurrencyList
        /// </summary>
        public List<string> CurrencyList
        {
            // Adding to or clearing this plain list does not notify the view. Only assigning a new
            // list through this setter raises the change.
            get => _currencyList;
            set => Set(() => CurrencyList, ref _currencyList, value);
        }

        /// <summary>
        /// Gets or sets SelectedCurrency
        /// </summary>
        public string SelectedCurrency
        {
            get => _selectedCurrency;
            set
            {
                // The chosen currency is copied to the child view model whenever it changes, so
                // the child must already be set. During the initial load the change does not mark
                // the form dirty.
                if (Set(() => SelectedCurrency, ref _selectedCurrency, value))
                {
                    ComparatorInvoiceDetails.Currency = value;
                    if (!_isInitialload)
                        AddIsDirty();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsOrdChange
        /// </summary>
        public bool IsOrdChange 
        { 
            // Assigned false in the constructor and true only when the order number is changed
            // after loading, so once true it stays true. It chooses the purchasing or accounts
            // update call on save, and how supplier currencies are handled.
            get => _isOrdChange; 
            set => Set(() => IsOrdChange, ref _isOrdChange, value); 
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsRightsToChangeOrder
        /// </summary>
        public bool IsRightsToChangeOrder
        {
            // Set to true in the constructor only when the security key lookup grants permission.
            get => _isRightsToChangeOrder;
            set => Set(() => IsRightsToChangeOrder, ref _isRightsToChangeOrder, value);
        }

        /// <summary>
        /// Gets or sets the OrderNumber
        /// </summary>
        public string OrderNumber
        {
            get => _orderNumber;
            set
            {
                // The new number is mirrored into the child view model so that the order lookup
                // and save read it from there.
                if (Set(() => OrderNumber, ref _orderNumber, value))
                {
                    if(ComparatorInvoiceDetails != null)
                    {
                        ComparatorInvoiceDetails.OrderNumber = _orderNumber;
                    }
                    // GetDetails assigns the loaded order number while _isInitialload is true, so
                    // loading neither sets IsOrdChange nor starts an order lookup. A later user
                    // edit does both. The lookup task is discarded, so the setter returns at once.
                    if (!_isInitialload)
                    {
                        IsOrdChange = true;
                        _ = OnPurchaseOrderChanged();
                    }
                }
            }
        }
        #endregion

        #region Constructor & Destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="EditComparatorViewModel"/> class.
        /// </summary>
        public EditComparatorViewModel() : base("Edit Comparator Invoice", "Edit Comparator Invoice", new ResourceIcon("InvoiceGeometry"))
        {
            // Sample amounts used only for the design-time preview below.
            const int sampleGoodsAmount = 500;
            const int sampleFreightAmount = 4000;
            const int samplepomount = 4100;
            const int samplTotalount = 4500;
            // Design mode fills fixed sample data so the view can render without services. At run
            // time these values come from RefreshAsync.
            if (IsInDesignMode)
            {
                ComparatorInvoiceDetails= new EditInvoiceDetailViewModel(new EditInvoiceDetail { AccountingCompanyId = "4100" ,OrderNumber="90344",Currency= "GBP",FreightAmount=sampleGoodsAmount,GoodsAmount=sampleFreightAmount,InvoiceDate=new DateTime(2019,12,25) ,InvoiceDocumentIdentifier= "DOCM00996458",InvoiceIdentifier= "INVC00639199",InvoiceSupplierId= "GLAS00067637",InvoiceSupplierName= "Sample Marine Supplies Ltd",JournalType= JournalType.AccrualsCreditNote,POAccruals= samplepomount,ReferenceNumber = "Ceck_123",SupplierName= "Sample Marine Supplies Ltd",TotalAmount= samplTotalount,VesselName= "Sample Vessel" }, NavigationContext.DesignContext(), false);
                UploadInvoiceFileName = "C:\\\\Invoice.pdf";
                CreditDays = 30;
                var relatedCompanyLookupParameters = new RelatedCompanyLookupParameters
                {
                    CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Supplier, CompanyTypeEnum.Manufacturer }
                };

                relatedCompanyLookupParameters.SelectedItem = new RelatedCompanySearchResponse { CompanyId = "GLAS00067637", CompanyName = "Sample Marine Supplies Ltd" };

                SupplierLookup = new RelatedCompanyLookupControlViewModel(NavigationContext, relatedCompanyLookupParameters);
            }
            // These steps run in both design and run modes. The currency list starts empty and is
            // filled once the invoice or a supplier is loaded.
            AddValidation();
            this.IsOrdChange = false;
            this.CurrencyList = new List<string>();
            // The permission comes from the module's security key for Invoicing and is read once,
            // at construction.
            if (VMService.ModuleService.GetSecurityKey("Invoicing", "9C520E7A-C4EE-44F8-B394-BCDEB1549342").Permission)
            {
                IsRightsToChangeOrder = true;
            }
            // Defaults to false when no global settings are available. The value is passed into
            // every supplier lookup built later.
            _isClientBasedSupplier = VMService.ModuleService.GlobalSettings != null ? VMService.ModuleService.GlobalSettings.ClientBasedSupplier : false;
        }

        #endregion

        #region ICommands 
        /// <summary>
        /// Gets the SaveCommand
        /// </summary>
        public RelayCommand SaveCommand
        {
            // Each command is created on first access only. RaiseCommandChanged therefore checks
            // the backing fields and skips commands the view has never bound. The open-file and
            // bank-detail commands follow the same pattern.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        /// <summary>
        /// Gets the OpenFileCommand
        /// </summary>
        public RelayCommand OpenFileCommand
        {
            get { return _openFileCommand ?? (_openFileCommand = new RelayCommand(OpenFile, CanOpenFile)); }
        }

        /// <summary>
        /// Gets the DisplayBankDetailCommand
        /// </summary>
        public RelayCommand DisplayBankDetailCommand
        {
            get { return _displayBankDetailCommand ?? (_displayBankDetailCommand = new RelayCommand(ShowBankDetail, CanShowBankDetail)); }
        }
        #endregion

        #region Base Methods

        public override async Task RefreshAsync(object parameter)
        {
            // A null parameter leaves the view model unchanged.
            if (parameter != null)
            {
                // _isPoIssued starts as true, so SaveInvoice's not-issued message can appear only
                // after an order check has cleared it. _isInitialload suppresses dirty marking and
                // order lookups while loading.
                _isPoIssued = true;
                _isInitialload = true;
                // The parameter must be a dictionary holding "isFreightOrder" as a bool, "Action"
                // as an Action and "InvoiceId". A missing key or a wrong type throws here.
                var parameterDictionary = parameter as Dictionary<string, object>;
                IsFreightOrder = (bool)parameterDictionary["isFreightOrder"];
                _refreshComparatorList = (Action)parameterDictionary["Action"];
                this._invoiceId = parameterDictionary["InvoiceId"] as string;
                // The invoice details and the allowed file extensions are fetched at the same time
                // under one fresh token. The initial-load flag is cleared only after both have
                // finished.
                this.ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                await Task.WhenAll(GetDetails(parameterDictionary["InvoiceId"] as string, token), GetAllowedExtension(token));
                _isInitialload = false;
            }
        }

        public override bool Validate()
        {
            // The single & evaluates both sides, so the base rules, such as the mandatory order
            // number, are always checked. The child's own Validate runs whenever the child exists.
            // A missing child makes the result false.
            return base.Validate() & (ComparatorInvoiceDetails != null && ComparatorInvoiceDetails.Validate());
        }


        #endregion

        #region Events Implementation

        /// <summary>
        /// To get details from invoiceComparatorId
        /// </summary>
        /// <param name="invoiceComparatorId">id whose data has to be fetched</param>
        /// <param name="token">for cancellation</param>
        /// <returns></returns>
        public async Task GetDetails(string invoiceComparatorId, CancellationToken token)
        {
            // If the request is cancelled, the empty EditInvoiceDetail created here stays in
            // place. Since it is not null, it is processed below as if it had been returned.
            AddIsBusy();
            EditInvoiceDetail responseInvoiceDetails = new EditInvoiceDetail();
            try
            {
                responseInvoiceDetails = await VMService.DataService.AccountsServiceCoreAPI.GetComparatorInvoiceDetail(invoiceComparatorId, token);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A separate copy of the identifying fields and the currency is kept as first loaded.
            // GetInvoiceSupplierCurrency uses that copy to reselect the original currency after
            // the order changes.
            if (responseInvoiceDetails != null)
            {
                _oldResponseInvoiceDetails = new EditInvoiceDetail
                {
                    Currency = responseInvoiceDetails.Currency,
                    InvoiceDate = responseInvoiceDetails.InvoiceDate,
                    OrderNumber = responseInvoiceDetails.OrderNumber,
                    AccountingCompanyId = responseInvoiceDetails.AccountingCompanyId,
                    InvoiceDocumentIdentifier = responseInvoiceDetails.InvoiceDocumentIdentifier,
                    InvoiceSupplierId = responseInvoiceDetails.InvoiceSupplierId,
                    InvoiceIdentifier = responseInvoiceDetails.InvoiceIdentifier,
                    InvoiceSupplierName = responseInvoiceDetails.InvoiceSupplierName,
                };
                // Amounts are stored as their magnitudes, with null treated as zero. For example,
                // a goods amount of -250 becomes 250 and a null freight amount becomes 0. These
                // are the values the save-time total check adds up.
                responseInvoiceDetails.GoodsAmount = Math.Abs(responseInvoiceDetails.GoodsAmount ?? 0);
                responseInvoiceDetails.FreightAmount = Math.Abs(responseInvoiceDetails.FreightAmount ?? 0);
                responseInvoiceDetails.PackagingAmount = Math.Abs(responseInvoiceDetails.PackagingAmount ?? 0);
                responseInvoiceDetails.Tax2Amount = Math.Abs(responseInvoiceDetails.Tax2Amount ?? 0);
                responseInvoiceDetails.Tax3Amount = Math.Abs(responseInvoiceDetails.Tax3Amount ?? 0);
                responseInvoiceDetails.Tax4Amount = Math.Abs(responseInvoiceDetails.Tax4Amount ?? 0);
                responseInvoiceDetails.TotalAmount = Math.Abs(responseInvoiceDetails.TotalAmount ?? 0);
                // The child is built from the adjusted response. Its order number is then copied
                // into OrderNumber, which does not start a lookup because the initial-load flag is
                // still set. The PropertyChanged subscription keeps Save and bank-detail
                // availability in step with edits in the child.
                ComparatorInvoiceDetails = new EditInvoiceDetailViewModel(responseInvoiceDetails, NavigationContext);
                if (ComparatorInvoiceDetails != null)
                {
                    this.OrderNumber = ComparatorInvoiceDetails.OrderNumber;
                }
                ComparatorInvoiceDetails.IsFreightOrder = IsFreightOrder;
                ComparatorInvoiceDetails.IsComparatorInvoice = true;
                ComparatorInvoiceDetails.PropertyChanged += ComparatorInvoiceDetails_PropertyChanged;
                if (ComparatorInvoiceDetails != null && ComparatorInvoiceDetails.TaxDescriptor != null)
                {
                    // Taxes count as applicable when any of the descriptor's first three tax
                    // account ids is present. Each of those ids then drives the flag one number
                    // higher, so Tax1AccountId sets IsTax2Applicable, and so on.
                    IsTaxesApplicable = ComparatorInvoiceDetails.TaxDescriptor.Tax1AccountId != null || ComparatorInvoiceDetails.TaxDescriptor.Tax2AccountId != null || ComparatorInvoiceDetails.TaxDescriptor.Tax3AccountId != null;
                    if (IsTaxesApplicable)
                    {
                        IsTax2Applicable = ComparatorInvoiceDetails.TaxDescriptor.Tax1AccountId != null;
                        IsTax3Applicable = ComparatorInvoiceDetails.TaxDescriptor.Tax2AccountId != null;
                        IsTax4Applicable = ComparatorInvoiceDetails.TaxDescriptor.Tax3AccountId != null;
                    }
                }

                // The title follows the journal type. The stored document identifier becomes the
                // fallback file name, and the change is raised by hand because the property getter
                // depends on that field, not on its own setter.
                IsCreditNote = ComparatorInvoiceDetails != null && ComparatorInvoiceDetails.JournalType == JournalType.ProvisionCreditNote;
                this.Title = IsCreditNote ? "Edit Comparator Credit Note" : "Edit Comparator Invoice";
                _oldInvoiceFileName = ComparatorInvoiceDetails.InvoiceDocumentIdentifier;
                RaisePropertyChanged(() => this.UploadInvoiceFileName);
                // Credit days are loaded for the invoice supplier under the same token used for
                // the details.
                await GetCreditDays(responseInvoiceDetails.InvoiceSupplierId, token);
            }
            // The supplier lookup and the initial currency list are built only on the first load.
            // The list is seeded with just the invoice's own currency, which is then selected
            // without marking the form dirty.
            if (SupplierLookup == null)
            {
                CurrencyList.Add(ComparatorInvoiceDetails.Currency);
                SelectedCurrency = ComparatorInvoiceDetails.Currency;

                var relatedCompanyLookupParameters = new RelatedCompanyLookupParameters
                {
                    CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Supplier, CompanyTypeEnum.Manufacturer },
                };

                // The lookup is preselected with the invoice supplier's id and name. Its
                // SelectedCompanyId is set from the separate SupplierId field.
                if (responseInvoiceDetails != null && !string.IsNullOrWhiteSpace(responseInvoiceDetails.InvoiceSupplierId))
                {
                    relatedCompanyLookupParameters.SelectedItem = new RelatedCompanySearchResponse
                    {
                        CompanyId = responseInvoiceDetails.InvoiceSupplierId,
                        CompanyName = responseInvoiceDetails.InvoiceSupplierName
                    };

                    relatedCompanyLookupParameters.SelectedCompanyId = responseInvoiceDetails.SupplierId;
                }

                relatedCompanyLookupParameters.IsClientBasedSupplier = _isClientBasedSupplier;

                // OnSelectedCompanyChange is passed as the selection callback, so later supplier
                // picks reach the currency and credit-day logic.
                SupplierLookup = new RelatedCompanyLookupControlViewModel(NavigationContext, relatedCompanyLookupParameters, OnSelectedCompanyChange);
            }
        }
        /// <summary>
        /// Callback for supplier selection
        /// </summary>
        /// <param name="selectedItem">selected item</param>
        private void OnSelectedCompanyChange(BaseScrollItem<RelatedCompanySearchResponse> selectedItem)
        {
            // A selection counts as valid only with a non-blank company id. Anything else takes
            // the clearing path below.
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrWhiteSpace(selectedItem.Entity.CompanyId))
            {
                // After an order change, the currency list is cleared or created ready for the new
                // supplier's currencies. Without an order change the list is kept, because the
                // current currency must still be valid for the new supplier.
                if (IsOrdChange)
                {
                    if (CurrencyList != null)
                    {
                        CurrencyList.Clear();
                    }
                    else
                    {
                        CurrencyList = new List<string>();
                    }
                }
                // The currency fetch is started without waiting for it, and it assigns the
                // supplier to the invoice only if its checks pass.
                _ = GetInvoiceSupplierCurrency(selectedItem.Entity);
            }
            else
            {
                // Clearing the supplier empties the invoice supplier fields and the credit days.
                // The currency list is emptied only when the order has been changed.
                if (IsOrdChange)
                {
                    if (CurrencyList != null)
                    {
                        CurrencyList.Clear();
                    }
                }
                if (ComparatorInvoiceDetails != null)
                {
                    ComparatorInvoiceDetails.InvoiceSupplierId = null;
                    ComparatorInvoiceDetails.InvoiceSupplierName = null;
                }
                CreditDays = null;

            }

            // Bank details depend on the supplier id and name, so command states are refreshed
            // after either path.
            RaiseCommandChanged();
        }

        /// <summary>
        /// To get Invoice supplier currency
        /// </summary>
        /// <param name="supplier">The supplier</param>
        /// <returns></returns>
        private async Task GetInvoiceSupplierCurrency(RelatedCompanySearchResponse supplier)
        {
            // The currencies for the single supplier id are fetched under a fresh token. A
            // cancelled request leaves the list null, which the branches below treat as having no
            // currencies.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            List<CmpCurrDetail> currencyList = null;

            AddIsBusy();
            try
            {
                currencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrencyListForSupplier(new List<string> { supplier.CompanyId }, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // After an order change the supplier's currencies replace the list. The original
            // currency is reselected if the supplier offers it, otherwise the first one is used.
            // For example, an original GBP against a supplier list of USD and EUR selects USD.
            if (IsOrdChange)
            {
                if (currencyList != null && currencyList.Any())
                {
                    if (CurrencyList != null)
                    {
                        CurrencyList.Clear();
                    }
                    CurrencyList = currencyList.Select(x => x.CurId).ToList();
                    SelectedCurrency = CurrencyList.Where(x => x == _oldResponseInvoiceDetails.Currency).FirstOrDefault();
                    if (SelectedCurrency == null)
                    {
                        SelectedCurrency = CurrencyList.First();
                    }
                }
                else
                {
                    // When the supplier has no currencies, the list is emptied in place and no
                    // currency stays selected.
                    CurrencyList.Clear();
                    SelectedCurrency = null;
                }

                // With an order change, the supplier is accepted whatever its currencies are, and
                // credit days are reloaded for it.
                if (ComparatorInvoiceDetails != null)
                {
                    ComparatorInvoiceDetails.InvoiceSupplierId = supplier.CompanyId;
                    ComparatorInvoiceDetails.InvoiceSupplierName = supplier.CompanyName;
                }

                if (supplier != null && !string.IsNullOrWhiteSpace(supplier.CompanyId))
                {
                    await GetCreditDays(supplier.CompanyId, cancelToken);
                }
            }
            else
            {
                // Without an order change, the supplier must offer the invoice's current currency.
                // The pick is rejected, and the lookup selection cleared, when the list is null or
                // lacks that currency. For example, a USD invoice rejects a supplier offering only
                // EUR. A blank invoice currency accepts any supplier.
                if (currencyList == null || (ComparatorInvoiceDetails != null && !string.IsNullOrWhiteSpace(ComparatorInvoiceDetails.Currency) && !currencyList.Any(x => x.CurId == ComparatorInvoiceDetails.Currency)))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Cannot select supplier. Invoice curency is not available for selected supplier.");
                    if (SupplierLookup != null)
                    {
                        SupplierLookup.SelectedItem = null;
                    }
                }
                else
                {
                    if (ComparatorInvoiceDetails != null)
                    {
                        ComparatorInvoiceDetails.InvoiceSupplierId = supplier.CompanyId;
                        ComparatorInvoiceDetails.InvoiceSupplierName = supplier.CompanyName;
                    }
                    if (supplier != null && !string.IsNullOrWhiteSpace(supplier.CompanyId))
                    {
                        await GetCreditDays(supplier.CompanyId, cancelToken);
                    }
                }
            }
            // Command states are refreshed after every outcome, because the supplier fields may
            // have changed.
            RaiseCommandChanged();
        }

        /// <summary>
        /// To get credit days for supplier
        /// </summary>
        /// <param name="invoiceSupplierId">id of supplier</param>
        /// <param name="token">for cancellation</param>
        /// <returns></returns>
        private async Task GetCreditDays(string invoiceSupplierId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Payment-term credit days are used only when the term's location code equals the
                // fixed code compared here or is null. For example, a null code with 45 days gives
                // 45, while any other code falls back to the global default credit days.
                var companyPaymentTerm = await VMService.DataService.PurchasingDataserviceAPI.GetCompanyPaymentTermsByCompanyId(invoiceSupplierId, token);
                CreditDays = (companyPaymentTerm != null && (companyPaymentTerm.LocationCode == "GLAS" || companyPaymentTerm.LocationCode == null)) ? companyPaymentTerm.CreditDays : null;

                if (!CreditDays.HasValue)
                {
                    CreditDays = VMService.ModuleService.GlobalSettings.DefaultCreditDays;
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }


        /// <summary>
        /// Raises the command changes when the invoice details change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void ComparatorInvoiceDetails_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            // Any property change in the child invoice can change whether Save or bank details are
            // available.
            this.RaiseCommandChanged();
        }


        #region Save

        /// <summary>
        /// Check can save
        /// </summary>
        /// <returns>Boolean value</returns>
        private bool CanSave()
        {
            // Save is possible when either this view model or the child invoice has unsaved
            // changes.
            return IsDirty || (ComparatorInvoiceDetails != null && ComparatorInvoiceDetails.IsDirty);
        }

        /// <summary>
        /// Save current method
        /// </summary>
        private void Save()
        {
            // The prepayment flag is reset before each attempt. Proforma invoices go through the
            // prepayment check first, and all others go straight to SaveInvoice, whose task is not
            // awaited.
            if (CanSave() && Validate())
            {
                _hasOrderPrepaymentInvoice  = false;
                if (ComparatorInvoiceDetails != null && ComparatorInvoiceDetails.IsProformaInv == true)
                {
                    CheckOrderHasPreformaInvoice();
                }
                else
                {
                    _ = SaveInvoice();
                }
            }
        }

        /// <summary>
        /// Check order has preforma invoice.
        /// </summary>
        /// <returns></returns>
        private async Task CheckOrderHasPreformaInvoice()
        {
            // The check runs only when the company, the order number and the comparator invoice id
            // are all present. Otherwise this path ends without saving.
            if (ComparatorInvoiceDetails != null 
                && !string.IsNullOrWhiteSpace(ComparatorInvoiceDetails.AccountingCompanyId)
                && !string.IsNullOrWhiteSpace(ComparatorInvoiceDetails.OrderNumber)
                && !string.IsNullOrWhiteSpace(_invoiceId))
            {
                await CheckOrderHasPreformaInvoiceAsync();
            }
        }

        /// <summary>
        /// Confirm to save the record while proforma invoice.
        /// </summary>
        /// <param name="confirm">Get response from use either yes or no.</param>
        private void ConfirmPrepayment(bool? confirm)
        {
            // Only an explicit yes continues to the save. No, or a dismissed dialog, leaves the
            // form as it is.
            if (confirm == true)
            {
               _=SaveInvoice();
            }
        }

        /// <summary>
        /// Check order has preforma invoice.
        /// </summary>
        /// <returns></returns>
        private async Task CheckOrderHasPreformaInvoiceAsync()
        {
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();

            OrderPrePaymentInvoiceRequest request = new OrderPrePaymentInvoiceRequest
            {
                AccountingCompanyIdentifier = ComparatorInvoiceDetails.AccountingCompanyId,
                OrderNumber = ComparatorInvoiceDetails.OrderNumber,
                InvoiceComparatorIdentifier = this._invoiceId
            };

            AddIsBusy();

            try
            {
                // A cancelled check leaves the flag false, so the save goes ahead without asking.
                _hasOrderPrepaymentInvoice = await VMService.DataService.AccountsServiceCoreAPI.CheckOrderHasPrepaymentInvoice(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // When a prepayment invoice already exists for the order, the save waits for the
            // user's confirmation through ConfirmPrepayment.
            if (_hasOrderPrepaymentInvoice)
            {
                VMService.DialogService.Confirm("A Proforma invoice has already been processed for this PO. Proceeding/Continuing may create a duplicate invoice.Do you want to continue?", ConfirmPrepayment);
            }
            else
            {
                 _ =SaveInvoice();
            }

        }

        /// <summary>
        /// Save Invoice.
        /// </summary>
        /// <returns></returns>
        private async Task SaveInvoice()
        {
            // The flags from the last order check block the save. The invalid-FO message takes
            // priority, then not-yet-issued, then invalid PO.
            if (!_isInvalidPo && !_isInvalidFo)
            {
               _= UpdateComparatorInvoiceAsync();
            }
            else
            {
                if (_isInvalidFo)
                {
                    VMService.DialogService.Alert($"Invalid FO Number {ComparatorInvoiceDetails.AccountingCompanyId} - {ComparatorInvoiceDetails.OrderNumber}.");
                }
                else if (!_isPoIssued)
                {
                    VMService.DialogService.Alert($"Order {ComparatorInvoiceDetails.AccountingCompanyId} - {ComparatorInvoiceDetails.OrderNumber} is not yet issued.");
                }
                else
                {
                    VMService.DialogService.Alert($"Invalid PO Number {ComparatorInvoiceDetails.AccountingCompanyId} - {ComparatorInvoiceDetails.OrderNumber}.");
                }
            }
        }

        /// <summary>
        /// To update comparator invoice
        /// </summary>
        /// <returns></returns>
        private async Task UpdateComparatorInvoiceAsync()
        {
            // A newly chosen file is checked again for being in use by another process, because it
            // may have been opened since it was picked. Any message stops the save.
            if (!string.IsNullOrWhiteSpace(_uploadInvoiceFileName))
            {
                var fileParameters = GetFileDialogParameters();
                if (fileParameters != null)
                {
                    fileParameters.FileName = _uploadInvoiceFileName;
                    string fileValidateMessage = fileParameters.IsFileinUse();
                    fileParameters = null;
                    if (!string.IsNullOrWhiteSpace(fileValidateMessage))
                    {
                        VMService.DialogService.Alert(fileValidateMessage);
                        return;
                    }
                }
            }
            // The six component amounts, with null counted as zero, must add up exactly to the
            // total. For example, 100 + 20 + 5 + 10 + 0 + 0 = 135 passes only when TotalAmount is
            // 135. A null total never matches, so it gets the mismatch alert.
            if (ComparatorInvoiceDetails.GoodsAmount.GetValueOrDefault() + ComparatorInvoiceDetails.FreightAmount.GetValueOrDefault() + ComparatorInvoiceDetails.PackagingAmount.GetValueOrDefault() + ComparatorInvoiceDetails.Tax2Amount.GetValueOrDefault() + ComparatorInvoiceDetails.Tax3Amount.GetValueOrDefault() + ComparatorInvoiceDetails.Tax4Amount.GetValueOrDefault() == ComparatorInvoiceDetails.TotalAmount)
            {
                // The save goes on only when company, order number and supplier reference are all
                // present. Otherwise it ends without a message.
                if (!string.IsNullOrEmpty(ComparatorInvoiceDetails.AccountingCompanyId) && !string.IsNullOrEmpty(ComparatorInvoiceDetails.OrderNumber) && !string.IsNullOrEmpty(ComparatorInvoiceDetails.ReferenceNumber))
                {
                    bool isInvoiceAlreadyExists = false;
                    ReleaseCurrentCancelationToken();
                    var cancellationToken = CreateCurrentCancelationToken();

                    AddIsBusy();
                    try
                    {
                        // A cancelled duplicate check counts as no duplicate. The message depends
                        // on the journal type: ProvisionInvoice gets the invoice wording and any
                        // other type gets the credit-note wording.
                        isInvoiceAlreadyExists = await ComparatorInvoiceDetails.CheckIfInvoiceAlreadyExists();
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    RemoveIsBusy();
                    if (isInvoiceAlreadyExists)
                    {
                        if (ComparatorInvoiceDetails.JournalType == JournalType.ProvisionInvoice)
                        {
                            VMService.DialogService.Alert("Cannot edit invoice. Invoice already exists.");
                        }
                        else
                        {
                            VMService.DialogService.Alert("Cannot edit credit note. Credit note already exists.");
                        }
                    }
                    else
                    {
                        UpdateResponse<InvoiceDocumentDetail> invoiceDocument = null;
                        // A document record is needed only when a new file was chosen. The
                        // existing record is fetched by the invoice's document identifier, and a
                        // new, empty record is created when there is none or the fetch returns
                        // nothing.
                        if (!string.IsNullOrEmpty(_uploadInvoiceFileName))
                        {
                            invoiceDocument = new UpdateResponse<InvoiceDocumentDetail>();

                            this.ReleaseCurrentCancelationToken();
                            var cancelToken = this.CreateCurrentCancelationToken();

                            if (!string.IsNullOrWhiteSpace(ComparatorInvoiceDetails.InvoiceDocumentIdentifier))
                            {
                                try
                                {
                                    invoiceDocument.Result = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceDocumentById(ComparatorInvoiceDetails.InvoiceDocumentIdentifier, cancelToken);

                                }
                                catch (OperationCanceledException)
                                {
                                }
                            }
                            if (invoiceDocument != null && invoiceDocument.Result == null)
                            {
                                try
                                {
                                    invoiceDocument = await VMService.DataService.AccountsServiceCoreAPI.SaveInvDocument(new SaveInvoiceDocumentReq
                                    {
                                        InvoiceDocumentDetail = new InvoiceDocumentDetail
                                        {
                                            IncId = ComparatorInvoiceDetails.InvoiceIdentifier,
                                            FileSize = 0,
                                            CreatedOn = DateTime.Now,
                                            CoyId = ComparatorInvoiceDetails.AccountingCompanyId,
                                            OrdOrderno = ComparatorInvoiceDetails.OrderNumber
                                        },
                                        Refetch = true
                                    }, cancelToken);
                                }
                                catch (OperationCanceledException)
                                {
                                    // If creating the record is cancelled, the user is told the
                                    // upload failed, and the invoice update below still runs.
                                    VMService.DialogService.Alert("Comparator invoice edited. Document upload failed!");
                                }

                            }
                        }
                        bool result = false;
                        UpdateResponse<APILookup> updateResponse = null;
                        ReleaseCurrentCancelationToken();
                        var token = CreateCurrentCancelationToken();
                        AddIsBusy();
                        try
                        {
                            // After an order change, the update goes through the purchasing
                            // service with a request built from the child entity. A null proforma
                            // flag is sent as false. Otherwise the entity itself goes to the
                            // accounts service, after its null proforma flag is set to false.
                            if (IsOrdChange == true)
                            {
                                EditPoInvDetail req = new EditPoInvDetail
                                {
                                    InvId = ComparatorInvoiceDetails.Entity.InvoiceIdentifier,
                                    InvDocId = ComparatorInvoiceDetails.Entity.InvoiceDocumentIdentifier,
                                    InvDate = ComparatorInvoiceDetails.Entity.InvoiceDate,
                                    CoyId = ComparatorInvoiceDetails.Entity.AccountingCompanyId,
                                    OrdNumber = ComparatorInvoiceDetails.Entity.OrderNumber,
                                    Currency = ComparatorInvoiceDetails.Entity.Currency,
                                    SupName = ComparatorInvoiceDetails.Entity.SupplierName,
                                    SupReferNumber = ComparatorInvoiceDetails.Entity.ReferenceNumber,
                                    InvSupId = ComparatorInvoiceDetails.Entity.InvoiceSupplierId,
                                    InvSupName = ComparatorInvoiceDetails.Entity.InvoiceSupplierName,
                                    JournalType = ComparatorInvoiceDetails.JournalType,
                                    GoodsAmt = ComparatorInvoiceDetails.Entity.GoodsAmount,
                                    FreightAmt = ComparatorInvoiceDetails.Entity.FreightAmount,
                                    Tax2Amt = ComparatorInvoiceDetails.Entity.Tax2Amount,
                                    Tax3Amt = ComparatorInvoiceDetails.Entity.Tax3Amount,
                                    Tax4Amt = ComparatorInvoiceDetails.Entity.Tax4Amount,
                                    TotalAmt = ComparatorInvoiceDetails.Entity.TotalAmount,
                                    PackagingAmt = ComparatorInvoiceDetails.Entity.PackagingAmount,
                                    IsProformaInv = ComparatorInvoiceDetails.Entity.IsProformaInv ?? false
                                };
                                updateResponse = await VMService.DataService.SSVesselPurchasingAPI.UpdatePoComparatorInvoiceDetail(req, token);

                            }
                            else
                            {
                                ComparatorInvoiceDetails.Entity.IsProformaInv = ComparatorInvoiceDetails.Entity.IsProformaInv ?? false;
                                result = await VMService.DataService.AccountsServiceCoreAPI.UpdateComparatorInvoiceDetail(ComparatorInvoiceDetails.Entity, token);

                            }
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        finally
                        {
                            RemoveIsBusy();
                        }
                        // The file is uploaded only when a document record is available. That
                        // happens only when a new file was chosen, so UploadInvoiceFileName
                        // returns that file here.
                        if (invoiceDocument != null && invoiceDocument.Result != null)
                        {
                            var documentUploadResponse = new ApiCloudDocumentUploadResponse();
                            this.ReleaseCurrentCancelationToken();
                            var cancelToken = this.CreateCurrentCancelationToken();
                            AddIsBusy();
                            try
                            {
                                CloudEntityExtensionDetail extDetail = null;
                                // Extensions are compared in lower case and include the leading
                                // dot. For example, invoice.PDF gives .pdf, which matches an
                                // allowed entry of .pdf or .PDF. With no match, or no extension
                                // list, no extension detail is passed.
                                if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(UploadInvoiceFileName).Extension.ToLower()))
                                {
                                    extDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == Path.GetExtension(UploadInvoiceFileName).ToLower());
                                }
                                documentUploadResponse = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(new CloudFileRequestNew { CoyId = invoiceDocument.Result.CoyId, EttId = ComparatorInvoiceDetails?.InvoiceDocEttId }, invoiceDocument.Result.IndId, _uploadInvoiceFileName, "Invoice Document", false, extDetail, cancellationToken);
                            }
                            catch (OperationCanceledException)
                            {
                                VMService.DialogService.Alert("Comparator invoice edited. Document upload failed!");
                            }
                            finally
                            {
                                RemoveIsBusy();
                            }
                            // A null or unsuccessful upload response is reported as a failed
                            // upload, but the invoice update itself is not rolled back.
                            if (documentUploadResponse != null && documentUploadResponse.OperationSuccess)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Success, "Comparator invoice document uploaded successfully.");
                            }
                            else
                            {
                                VMService.DialogService.Alert("Comparator invoice edited. Document upload failed!");
                            }
                        }
                        // The view stays open with the server's description only when the
                        // purchasing update fails and returns one. In every other case the dirty
                        // state is cleared, the list is refreshed and the view closes.
                        if (updateResponse != null && !updateResponse.OperationSuccess && !string.IsNullOrWhiteSpace(updateResponse.Result.Description) && IsOrdChange == true)
                        {
                            VMService.DialogService.Alert(updateResponse.Result.Description);
                        }
                        else
                        {
                            this.ClearIsDirty();
                            if (ComparatorInvoiceDetails != null)
                            {
                                ComparatorInvoiceDetails.ClearIsDirty();
                            }
                            // The success message is shown only for a successful purchasing update
                            // or a true accounts result. A false or cancelled accounts update
                            // still closes the view, but without that message.
                            if (((updateResponse != null && updateResponse.OperationSuccess && IsOrdChange == true)) || result)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Success, "Comparator invoice updated successfully");
                            }
                            // The callback from RefreshAsync refreshes the comparator list before
                            // the view closes.
                            _refreshComparatorList.Invoke();
                            this.CloseAfterSave();

                        }
                    }
                }
            }
            else
            {
                VMService.DialogService.Alert("Current and projected comparator invoice total does not match.");
            }
        }



        #endregion

        #region Open

        /// <summary>
        /// Check can open
        /// </summary>
        /// <returns>Boolean value</returns>
        private bool CanOpenFile()
        {
            // The file dialog is available once an invoice has loaded.
            return ComparatorInvoiceDetails != null;
        }

        /// <summary>
        /// Opens file dialog while invoice details is open
        /// </summary>
        private void OpenFile()
        {
            var fileDialogParameters = GetFileDialogParameters();

            // ConfirmUpload receives the dialog result and the same parameters object, with the
            // chosen file name filled in.
            VMService.DialogService.OpenFileDialog(fileDialogParameters, this.ConfirmUpload);
        }

        /// <summary>
        /// Get file dialog parameters
        /// </summary>
        /// <returns>Get file dialog parameters</returns>
        private FileDialogParameters GetFileDialogParameters()
        {
            // Single-selection PDF filter. The save-time in-use check reuses these parameters with
            // the file name replaced.
            return new FileDialogParameters(true)
            {
                Filter = "Pdf Files (*.pdf)|*.pdf",
                Title = "Open",
                Multiselect = false
            };
        }

        /// <summary>
        /// Confirm upload file dialog
        /// </summary>
        /// <param name="confirm">Dialog response</param>
        /// <param name="parameters">Dialog parameters</param>
        private void ConfirmUpload(bool? confirm, FileDialogParameters parameters)
        {
            if (confirm == true)
            {
                // Both extension checks must pass, and then the file must not be in use. Any
                // failure alerts the user and clears the pick, so the getter falls back to the
                // stored document.
                if (parameters.ValidateSelectedFileForExtension() && parameters.ValidateSelectedFilesForExtension())
                {
                    var fileValidateMessage = parameters.IsFileinUse();
                    if (string.IsNullOrWhiteSpace(fileValidateMessage))
                    {
                        // Size is worked out in megabytes of 1,048,576 bytes. For example,
                        // 1,572,864 bytes is 1.5 and is accepted, 3,145,728 bytes is 3.0 and is
                        // rejected, and an empty file is 0 and is rejected.
                        double length = new FileInfo(parameters.FileName).Length;
                        double fileSizeInMB = length / 1048576;
                        if (fileSizeInMB > 2)
                        {
                            VMService.DialogService.Alert("Select file with size less than 2 MB");
                            UploadInvoiceFileName = "";
                            return;
                        }
                        else if (fileSizeInMB <= 0)
                        {
                            VMService.DialogService.Alert("Cannot upload 0 byte file.");
                            UploadInvoiceFileName = "";
                            return;

                        }
                        UploadInvoiceFileName = parameters.FileName;
                    }
                    else
                    {
                        VMService.DialogService.Alert(fileValidateMessage);
                        UploadInvoiceFileName = "";
                    }
                }
                else
                {
                    VMService.DialogService.Alert("Cannot select file. Extension not valid.");
                    UploadInvoiceFileName = "";
                }
            }
            else
            {
                // Cancelling the dialog also drops any earlier pick.
                UploadInvoiceFileName = "";
            }
        }

        /// <summary>
        /// when file name changed
        /// </summary>
        private void OnInvoiceFileNameChanged()
        {
            // The preview shows only the chosen file and blocks adding more. Cancelling it runs
            // RejectDocumentAction, which clears the pick.
            var documentPreviewRequest = new DocumentPreviewRequest
            {
                Files = new List<string> { UploadInvoiceFileName },
                CanAddNewFiles = false,
                CloseOnCancelAction = RejectDocumentAction,
            };

            VMService.ModuleNavigationService.Common.NavigateToDocumentPreviewView(NavigationContext, documentPreviewRequest);
        }

        #endregion

        #region Bank Detail
        /// <summary>
        /// Check can show bank detail
        /// </summary>
        /// <returns></returns>
        public bool CanShowBankDetail()
        {
            // Bank details need both the supplier id and the supplier name, which the
            // supplier-selection paths set or clear together.
            return ComparatorInvoiceDetails != null && !string.IsNullOrEmpty(ComparatorInvoiceDetails.InvoiceSupplierId) && !string.IsNullOrEmpty(ComparatorInvoiceDetails.InvoiceSupplierName);
        }

        /// <summary>
        /// Show bank detail
        /// </summary>
        public void ShowBankDetail()
        {
            // The view opens for the invoice supplier currently on the child invoice.
            VMService.ModuleNavigationService.Common.NavigateBankDetailView(NavigationContext, this.ComparatorInvoiceDetails.InvoiceSupplierId, this.ComparatorInvoiceDetails.InvoiceSupplierName);
        }
        #endregion

        /// <summary>
        /// Reject additional resources action on document control in other words don't save them
        /// </summary>
        private void RejectDocumentAction()
        {
            // The name is set through the property so the dirty state and command availability
            // follow. A blank value does not reopen the preview.
            UploadInvoiceFileName = string.Empty;
        }

        private void RaiseOrderInvoiceCommandChanges()
        {
            // Commands the view has not yet created are skipped, so raising changes never builds
            // one as a side effect.
            if (_openFileCommand != null)
            {
                OpenFileCommand.RaiseCanExecuteChanged();
            }
            RaiseCommandChanged();
        }

        /// <summary>
        /// Raise command changed for save and display bank details
        /// </summary>
        private void RaiseCommandChanged()
        {
            // The backing fields are checked first, so only commands that already exist are
            // notified.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if (_displayBankDetailCommand != null)
            {
                _displayBankDetailCommand.RaiseCanExecuteChanged();
            }
        }
        #region PO Number
        /// <summary>
        /// PO Number Changed
        /// </summary>
        /// <returns></returns>
        private async Task OnPurchaseOrderChanged()
        {
            // The order lookup runs under a fresh token, and then the result is checked.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            await GetOrderDetails(cancelToken);
        }


        #region Order Update

        /// <summary>
        /// Get purchase order details
        /// </summary>
        /// <param name="cancelToken">The cancellation token</param>
        /// <returns></returns>
        private async Task GetOrderDetails(CancellationToken cancelToken)
        {
            // The lookup needs both company and order number. Without them it only toggles the
            // busy state.
            AddIsBusy();
            if (!string.IsNullOrEmpty(ComparatorInvoiceDetails.AccountingCompanyId) && !string.IsNullOrEmpty(ComparatorInvoiceDetails.OrderNumber))
            {
                try
                {
                    _orderDetail = await VMService.DataService.PurchasingDataserviceAPI.GetOrderDetailsToCreateInvoice(new GetOrderDetailsToCreateInvoiceRequest { AccountingCompanyId = ComparatorInvoiceDetails.AccountingCompanyId, OrderNumber = ComparatorInvoiceDetails.OrderNumber }, cancelToken);

                }
                catch (OperationCanceledException)
                {
                }
                // Issued is assumed first. GetAuthLevel, and through it GetPurchOrderDetail, may
                // then clear it, so the checks below see the latest answer.
                _isPoIssued = true;
                await GetAuthLevel(cancelToken);

                // An order that is missing, cancelled or closed is an invalid PO. So is an order
                // changed to one already in AcceptComparatorInv status when this is not a freight
                // order.
                if ((_orderDetail == null || _orderDetail.OrderStatus == PurchaseOrderStatus.Cancelled || _orderDetail.OrderStatus == PurchaseOrderStatus.Closed) || (this.IsOrdChange && _orderDetail.OrderStatus == PurchaseOrderStatus.AcceptComparatorInv && !this.IsFreightOrder))
                {
                    _isInvalidPo = true;
                    VMService.DialogService.Alert($"Invalid PO Number {ComparatorInvoiceDetails.AccountingCompanyId} - {ComparatorInvoiceDetails.OrderNumber}.");
                }
                else if (this.IsOrdChange && _orderDetail.OrderStatus != PurchaseOrderStatus.AcceptComparatorInv && this.IsFreightOrder)
                {
                    // For a freight order, a changed order number is valid only when the order is
                    // in AcceptComparatorInv status. Any other status marks an invalid FO.
                    _isInvalidFo = true;
                    VMService.DialogService.Alert($"Invalid FO Number {ComparatorInvoiceDetails.AccountingCompanyId} - {ComparatorInvoiceDetails.OrderNumber}.");
                }
                else if (!_isPoIssued)
                {
                    // An order that is not issued blocks the save, whether it is a PO or an FO.
                    _isInvalidPo = true;
                    _isInvalidFo = true;
                    VMService.DialogService.Alert($"Order {ComparatorInvoiceDetails.AccountingCompanyId} - {ComparatorInvoiceDetails.OrderNumber} is not yet issued.");
                }
                else
                {
                    // A valid order clears both flags, so a later correction undoes an earlier
                    // invalid result.
                    _isInvalidPo = false;
                    _isInvalidFo = false;
                    //ManagementVesselDetail 
                    ManagementVesselDetail managementVesselDetail = null;
                    try
                    {
                        managementVesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselManagementDetail(new GetVesselManagementDetailRequest { AccountingCompanyId = ComparatorInvoiceDetails.AccountingCompanyId, VesselId = _orderDetail.VesselId }, cancelToken);
                    }
                    catch (OperationCanceledException) { }

                    // The purchasing end date check only warns. The order's supplier and accrual
                    // details are still applied.
                    if (managementVesselDetail == null || managementVesselDetail.VesselManagementPurchasingDateEnd < DateTime.Now)
                    {
                        VMService.DialogService.Alert("Invoices for selected vessel cannot be processed. Purchasing end date has already passed.");
                    }
                    // The child invoice takes the order's supplier name, project and PO accrual,
                    // with a null accrual stored as 0.
                    ComparatorInvoiceDetails.SupplierName = _orderDetail.SupplierName;

                    ComparatorInvoiceDetails.POAccruals = _orderDetail.PurchaseOrderAccrual ?? 0;

                    ComparatorInvoiceDetails.Project = _orderDetail.Project;

                    // The lookup is rebuilt when it has no supplier selected or its supplier
                    // differs from the order's supplier. The new lookup is preselected with the
                    // order's supplier and keeps the same selection callback.
                    if (SupplierLookup.SelectedItem == null || SupplierLookup.SelectedItem.Entity == null || string.IsNullOrEmpty(SupplierLookup.SelectedItem.Entity.CompanyId) || SupplierLookup.SelectedItem.Entity.CompanyId != _orderDetail.SupplierId)
                    {
                        if (SupplierLookup != null)
                        {
                            // The old lookup is cleaned up before it is replaced.
                            SupplierLookup.Cleanup();
                            SupplierLookup = null;
                        }
                        var relatedCompanyLookupParameters = new RelatedCompanyLookupParameters
                        {
                            CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Supplier, CompanyTypeEnum.Manufacturer },
                        };
                        relatedCompanyLookupParameters.SelectedItem = new RelatedCompanySearchResponse
                        {
                            CompanyId = _orderDetail.SupplierId,
                            CompanyName = _orderDetail.SupplierName
                        };

                        relatedCompanyLookupParameters.SelectedCompanyId = _orderDetail.SupplierId;
                        relatedCompanyLookupParameters.IsClientBasedSupplier = _isClientBasedSupplier;

                        SupplierLookup = new RelatedCompanyLookupControlViewModel(NavigationContext, relatedCompanyLookupParameters, OnSelectedCompanyChange);

                    }
                    // Supplier currencies are loaded for the lookup's selection under the same
                    // token. Since IsOrdChange is true here, the currency list is replaced.
                    await GetInvoiceSupplierCurrency(SupplierLookup.SelectedItem.Entity);
                }
            }
            RemoveIsBusy();
        }
        
        /// <summary>
        /// To get Auth level
        /// </summary>
        /// <param name="cancelToken">The cancellation token</param>
        /// <returns></returns>
        private async Task GetAuthLevel(CancellationToken cancelToken)
        {
            // The authorisation level of the first returned entry decides the outcome. Level 1
            // marks the order as not issued, and level 0 goes on to check the purchase order's
            // ordered date. Any other level, or no level, leaves the issued flag as it is.
            List<FoAuthoriseFlagResponse> response = null;
            var request = new PoFrightOrderDetailsReq
            {
                CoyId = ComparatorInvoiceDetails.AccountingCompanyId,
                OrderNo = new List<string>() { ComparatorInvoiceDetails.OrderNumber }
            };
            try
            {
                response = await VMService.DataService.PurchaseOrderAPI.getFOAuthoriseFlag(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            // A cancelled or empty response leaves the order treated as issued.
            if (response != null && response.Select(x => x.AuthLevel).FirstOrDefault() != null)
            {
                if (response.Select(x => x.AuthLevel).FirstOrDefault() == 1)
                {
                    _isPoIssued = false;
                }
                else
                {
                    if (response.Select(x => x.AuthLevel).FirstOrDefault() == 0)
                    {
                        await GetPurchOrderDetail(cancelToken);
                    }
                }
            }
        }

        /// <summary>
        /// To get Purchase Order Details
        /// </summary>
        /// <param name="cancelToken">The cancellation token</param>
        /// <returns></returns>
        private async Task GetPurchOrderDetail(CancellationToken cancelToken)
        {
            // The check needs both company and order number.
            if (!String.IsNullOrWhiteSpace(ComparatorInvoiceDetails.AccountingCompanyId) && !string.IsNullOrWhiteSpace(ComparatorInvoiceDetails.OrderNumber))
            {
                List<PurchaseOrdersRes> response = new List<PurchaseOrdersRes>();
                var request = new PurchaseOrderRequest
                {
                    AccountComapnyId = ComparatorInvoiceDetails.AccountingCompanyId,
                    OrderNumber = ComparatorInvoiceDetails.OrderNumber,
                };
                try
                {
                    response = await VMService.DataService.PurchaseOrderAPI.getPurchaseOrders(request, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                // The order counts as not issued when the first returned purchase order has no
                // ordered date. An empty list also gives null here, so it is treated the same way.
                if (response != null && response.Select(x => x.OrderedDate).FirstOrDefault() == null)
                {
                    _isPoIssued = false;
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Add validation
        /// </summary>
        private void AddValidation()
        {
            // This is the only rule added here: it returns the message while OrderNumber is blank,
            // and null once it has a value.
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.OrderNumber), () => string.IsNullOrWhiteSpace(this.OrderNumber) ? "Order number is mandatory." : null);
        }

        /// <summary>
        /// To get allowed file extension for invoice
        /// </summary>
        /// <param name="token">for cancellation</param>
        /// <returns></returns>
        private async Task GetAllowedExtension(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Fetches the allowed extension list for the fixed entity identifier used here. A
                // cancelled fetch leaves the list null, so uploads then pass no extension detail.
                _cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("SYST00000001", null, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // The refresh callback is dropped first so nothing can invoke it after cleanup.
            _refreshComparatorList = null;

            if (ComparatorInvoiceDetails != null)
            {
                // The child's event handler is removed before the child is cleaned up. Assigning
                // null through the property still raises the command changes while the commands
                // exist.
                ComparatorInvoiceDetails.PropertyChanged -= ComparatorInvoiceDetails_PropertyChanged;
                ComparatorInvoiceDetails.Cleanup();
                ComparatorInvoiceDetails = null;
            }

            if (_supplierLookup != null)
            {
                _supplierLookup.Cleanup();
                _supplierLookup = null;
            }

            // The cached commands and data are released, so a reused instance would rebuild its
            // commands lazily.
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }
            if (_openFileCommand != null)
            {
                _openFileCommand = null;
            }
            if (_displayBankDetailCommand != null)
            {
                _displayBankDetailCommand = null;
            }
            if (_orderDetail != null)
            {
                _orderDetail = null;
            }
            if (_oldResponseInvoiceDetails != null)
            {
                _oldResponseInvoiceDetails = null;
            }
            if (_cloudEntityExtensionDetails != null)
            {
                _cloudEntityExtensionDetails = null;
            }

            // Base cleanup runs last, after this view model's own references are released.
            base.Cleanup();
        }
    }
}
