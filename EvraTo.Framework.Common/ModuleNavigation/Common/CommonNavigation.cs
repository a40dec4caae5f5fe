/*
 * Turns each typed navigation request of the Common area into one call to the base NavigateToView
 * with an area name, a registered view name, the caller's navigation context and a payload, and
 * keeps no state beyond what the constructor hands to the base. The payload takes one of a few
 * shapes: the caller's typed object or dictionary passed through, a new string-keyed dictionary
 * built from the arguments, a copy of the caller's dictionary with a callback added, or positional
 * values in an array, a tuple or extra arguments. The receiving view has to read exactly the shape
 * and key spelling chosen here, because Dictionary<string, object> compares keys ordinally and
 * case-sensitively. Most calls name the Common area, a few name another area, and two methods go
 * through NavigateToModuleView instead, with values that ParametersOf parses from a JSON string.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.Common
{
    /// <summary>
    /// The navigation of the Common area: each method opens the registered view its name stands for.
    /// </summary>
    public class CommonNavigation : BaseModuleNavigation, ICommonNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public CommonNavigation(IModuleService moduleService)
            : base("Common", moduleService)
        {
        }

        /// <inheritdoc />
        public void AddEditRechargeLinesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string rechargeCompanyCode, string rechargeCompanyType, bool allowRecharge, object customerCompany)
        {
            // Packs the four arguments under fixed keys. allowRecharge is boxed as a bool, and
            // customerCompany goes in as whatever object the caller passed, so the CustomerCompany
            // key is present even when its value is null.
            NavigateToView("Common", "AddEditRechargeLinesDialogView", navigationContext, new Dictionary<string, object> { { "RechargeCompanyCode", rechargeCompanyCode }, { "RechargeCompanyType", rechargeCompanyType }, { "AllowRecharge", allowRecharge }, { "CustomerCompany", customerCompany } });
        }

        /// <inheritdoc />
        public void AuxiliaryListLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary auxiliary, string accountingCompanyId, object currentTextSearch, object parentId, bool excludeDeletedCompanyServices = default)
        {
            // The Auxiliary enum value itself, not its name text, is stored under the AuxName key,
            // so a reader unboxes it as the enum. excludeDeletedCompanyServices defaults to false
            // and is written even when the caller leaves it out.
            NavigateToView("Common", "AuxiliaryListLookupView", navigationContext, new Dictionary<string, object> { { "AuxName", auxiliary }, { "AccountingCompanyId", accountingCompanyId }, { "CurrentTextSearch", currentTextSearch }, { "ParentId", parentId }, { "ExcludeDeletedCompanyServices", excludeDeletedCompanyServices } });
        }

        /// <inheritdoc />
        public void CancelServiceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter, System.Delegate callback)
        {
            // Copies the caller's dictionary before adding the callback, so the caller's own
            // instance is not changed, and a null parameter gives a dictionary holding only
            // RefreshList. The indexer assignment overwrites any RefreshList entry the caller
            // already had, where Add would throw. The copy constructor uses the default
            // case-sensitive comparer, so a case-insensitive caller dictionary holding
            // "refreshlist" ends up with both "refreshlist" and "RefreshList" in the copy.
            NavigateToView("Common", "CancelServiceDialogView", navigationContext, new Dictionary<string, object>(parameter ?? new Dictionary<string, object>()) { ["RefreshList"] = callback });
        }

        /// <inheritdoc />
        public void CloseServiceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter, System.Delegate callback)
        {
            // Same shape as the cancel dialog: a fresh copy of the caller's values, or an empty
            // dictionary when null, with the callback set under RefreshList last, so it wins over
            // a caller entry of that key.
            NavigateToView("Common", "CloseServiceDialogView", navigationContext, new Dictionary<string, object>(parameter ?? new Dictionary<string, object>()) { ["RefreshList"] = callback });
        }

        /// <inheritdoc />
        public void CommonNavigationMapCompanyPorts(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string companyId, System.Delegate callback)
        {
            // Passes the company id and the callback as two separate trailing arguments rather
            // than a dictionary, so the receiver gets them by position, company id first. The
            // registered view is MapPortsView, not a name echoing the method.
            NavigateToView("Common", "MapPortsView", navigationContext, companyId, callback);
        }

        /// <inheritdoc />
        public void CompanyMaintainerInvEmailCompanyView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.CompanyDetails companyDetails)
        {
            // The CompanyDetails object is the whole payload, handed over by reference with no
            // wrapping dictionary.
            NavigateToView("Common", "InvEmailCompanyView", navigationContext, companyDetails);
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateAddEditBankDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter, object action)
        {
            // Builds a copy with the action under the Action key, overwriting a caller entry of
            // that name. CompanyMaintainerNavigateViewBankDetailsView opens the same registered
            // view with the caller's dictionary and adds no Action, so this view gets Action from
            // this path only.
            NavigateToView("Common", "BankDetailsCommonAddEditNavigationView", navigationContext, new Dictionary<string, object>(parameter ?? new Dictionary<string, object>()) { ["Action"] = action });
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateAddEditContactView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object ccoId, string cmpId, System.Delegate callback)
        {
            // The callback travels under the Action key beside CcoId and CmpId. ccoId is typed
            // object, so a null or non-string id passes through unconverted.
            NavigateToView("Common", "CompanyMaintainerCommonAddEditContactsView", navigationContext, new Dictionary<string, object> { { "CcoId", ccoId }, { "CmpId", cmpId }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateAssociateSupplierView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The caller's object is the payload as it stands; its type is whatever the caller
            // chose, since the parameter is declared object.
            NavigateToView("Common", "CompanyMaintainerCommonAssociatedNewSupplierView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateBankDetailsChangeHistoryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object companyId, object companyBankDetailId)
        {
            // Opens the view registered as ChangeHistoryView with both ids keyed. Either id may be
            // null, and its key is still written.
            NavigateToView("Common", "ChangeHistoryView", navigationContext, new Dictionary<string, object> { { "CompanyId", companyId }, { "CompanyBankDetailId", companyBankDetailId } });
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateBankDetailsIbanView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string iban, System.Delegate callback, bool isNavigationFromAdd = default)
        {
            // The last key is spelled isNavigationFromAdd with a lower-case first letter, unlike
            // the Pascal-cased keys beside it; with ordinal, case-sensitive lookups a reader
            // asking for IsNavigationFromAdd would not find it. The flag defaults to false when
            // the caller omits it.
            NavigateToView("Common", "BankDetailsIBanView", navigationContext, new Dictionary<string, object> { { "Iban", iban }, { "Action", callback }, { "isNavigationFromAdd", isNavigationFromAdd } });
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateCommodityView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Hands the caller's object to CompanyMaintainerCommonAddEditCommoditiesView as it is.
            // The commodity, contract, currency and service methods here differ only in the view
            // name they pass.
            NavigateToView("Common", "CompanyMaintainerCommonAddEditCommoditiesView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateContractView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Same pass-through as the commodity call, naming the contracts add-edit view.
            NavigateToView("Common", "CompanyMaintainerCommonAddEditContractsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateCurrencyView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Same pass-through, naming the currencies add-edit view.
            NavigateToView("Common", "CompanyMaintainerCommonAddEditCurrenciesView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateServiceView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Same pass-through, naming the service add-edit view.
            NavigateToView("Common", "CompanyMaintainerCommonAddEditServiceView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateViewBankDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary unchanged, with no copy and no Action entry added,
            // unlike the add-edit overload that reaches this same view; a callback arrives here
            // only if the caller put one in.
            NavigateToView("Common", "BankDetailsCommonAddEditNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void CrewingHOBGroupVesselLookupViewNavigate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object searchText, System.Action<object> callback)
        {
            // Search text and callback go under SearchText and Action, the same two keys that the
            // rank, marine rank and payroll vessel lookups use. The callback is an Action<object>,
            // which takes a single argument.
            NavigateToView("Common", "CrewHOBGroupAdvanceVesselLookupControlView", navigationContext, new Dictionary<string, object> { { "SearchText", searchText }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void CrewingUserVesselLookupViewNavigate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object searchText, System.Action<object> callback, bool isFilterTpaVessels)
        {
            // Sends the same SearchText and Action pair as the group vessel lookup and adds
            // IsFilterTpaVessels as a boxed bool.
            NavigateToView("Common", "CrewUserVesselLookupView", navigationContext, new Dictionary<string, object> { { "SearchText", searchText }, { "Action", callback }, { "IsFilterTpaVessels", isFilterTpaVessels } });
        }

        /// <inheritdoc />
        public void EntityARInvoiceMainDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, object voucherNo, object invoiceHeaderId = default)
        {
            // All three keys are written; invoiceHeaderId defaults to null, in which case
            // InvoiceHeaderId is present with a null value rather than missing.
            NavigateToView("Common", "EntityARInvoiceMainDialogView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyId", accountingCompanyId }, { "VoucherNo", voucherNo }, { "InvoiceHeaderId", invoiceHeaderId } });
        }

        /// <inheritdoc />
        public void EntityInvoiceCreateMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Accounts.EntityInvoiceHeader entityInvoiceHeader)
        {
            // The EntityInvoiceHeader contract object is the payload as it stands, under no key.
            NavigateToView("Common", "EntityInvoiceCreateMemoDialogView", navigationContext, entityInvoiceHeader);
        }

        /// <inheritdoc />
        public void EntityInvoiceMainDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object accountingCompanyId, string voucherNo = default, object invoiceHeaderId = default)
        {
            // Chooses between two payload shapes. When voucherNo and invoiceHeaderId are both null
            // and accountingCompanyId is a string or a Dictionary<string, object>, that argument
            // itself is the payload; otherwise the three values are keyed into a new dictionary.
            // For example ("AC1") passes the bare string "AC1", a prepared dictionary goes through
            // as is, ("AC1", "V9") passes {AccountingCompanyId: "AC1", VoucherNo: "V9",
            // InvoiceHeaderId: null}, and a lone id of 5 is wrapped with two null keys. A string
            // company id can thus reach the view in two shapes.
            NavigateToView("Common", "EntityInvoiceMainDialogView", navigationContext, voucherNo == null && invoiceHeaderId == null && (accountingCompanyId is string || accountingCompanyId is Dictionary<string, object>) ? accountingCompanyId : new Dictionary<string, object> { { "AccountingCompanyId", accountingCompanyId }, { "VoucherNo", voucherNo }, { "InvoiceHeaderId", invoiceHeaderId } });
        }

        /// <inheritdoc />
        public void FinanceBatchDetailDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary unchanged to FinanceBatchDetailDialogView; a null
            // dictionary becomes a null payload.
            NavigateToView("Common", "FinanceBatchDetailDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void FixedAssetProjectLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, object currentTextSearch)
        {
            // Keys the accounting company id and the current search text. The search text is typed
            // object, so whatever the caller holds passes through unconverted.
            NavigateToView("Common", "FixedAssetProjectLookupView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyId", accountingCompanyId }, { "CurrentTextSearch", currentTextSearch } });
        }

        /// <inheritdoc />
        public void GeneralParameterValueMultiSelectDialogNavigate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedParameterName, object selectedId, string reportId, System.Delegate callback, object mappedIds)
        {
            // Packs five values; the callback sits under Action and the already mapped ids under
            // MappedIds, both typed object and passed with no conversion here.
            NavigateToView("Common", "GeneralParameterValueMultiSelectDialogView", navigationContext, new Dictionary<string, object> { { "SelectedParameterName", selectedParameterName }, { "SelectedId", selectedId }, { "ReportId", reportId }, { "Action", callback }, { "MappedIds", mappedIds } });
        }

        /// <inheritdoc />
        public void InvoiceMainDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, string voucherNo, string invoiceHeaderId = default, bool allowToCreateOrReplyToMemo = default, bool isForEntityAccountingCompany = default, object isPostFixture = default, bool showVchat = default, object awaitingApprovalInvoiceType = default, bool fromSearch = default)
        {
            // Starts with six keys that are written on every call. The two optional values below
            // are added only when their checks pass, so the payload ends up with six, seven or
            // eight keys.
            var values = new Dictionary<string, object> { { "AccountingCompanyId", accountingCompanyId }, { "VoucherNo", voucherNo }, { "InvoiceHeaderId", invoiceHeaderId }, { "AllowToCreateOrReplyToMemo", allowToCreateOrReplyToMemo }, { "IsForEntityAccountingCompany", isForEntityAccountingCompany }, { "ShowVchat", showVchat } };
            // Adds IsPostFixture only when the argument is a boxed bool: false is written as
            // false, but null (the default) or any other type, such as the string "true", leaves
            // the key out, so "not given" shows up as a missing key rather than as false.
            if (isPostFixture is bool)
            {
                values["IsPostFixture"] = isPostFixture;
            }

            // AwaitingApprovalInvoiceType is added only when non-null, so the default leaves no
            // key at all rather than a null entry.
            if (awaitingApprovalInvoiceType != null)
            {
                values["AwaitingApprovalInvoiceType"] = awaitingApprovalInvoiceType;
            }

            // Runs after both optional keys are decided, so the payload holds whichever
            // combination the two checks above produced.
            NavigateToView("Common", "InvoiceMainDialogView", navigationContext, values);
        }

        /// <inheritdoc />
        public void InvoicingViewInvoiceOrderDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object invoiceId, bool isPurchaseOrder)
        {
            // IsPurchaseOrder is a boxed bool beside the invoice id, which passes through as
            // whatever object the caller gave.
            NavigateToView("Common", "InvoiceOrderDetailsView", navigationContext, new Dictionary<string, object> { { "InvoiceId", invoiceId }, { "IsPurchaseOrder", isPurchaseOrder } });
        }

        /// <inheritdoc />
        public void NavigatToVesselLocationMapView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary through unchanged as the payload of
            // VesselLocationMapView.
            NavigateToView("Common", "VesselLocationMapView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAccountCodeLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The payload is the caller's object as it stands; the registered view name ends in
            // Dialog rather than View.
            NavigateToView("Common", "AccountCodeLookupDialog", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAccountLibraryCodeLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback)
        {
            // The callback is stored under SelectedAccountCodeChange, the same key the all-posting
            // account code lookup uses, so both payloads carry their callback under an entry of
            // that name.
            NavigateToView("Common", "AccountLibraryLookupView", navigationContext, new Dictionary<string, object> { { "SelectedAccountCodeChange", callback } });
        }

        /// <inheritdoc />
        public void NavigateAccountingCompanyLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback)
        {
            // Stores the callback under SelectedAccountingCompanyChange as the only entry of the
            // payload.
            NavigateToView("Common", "AccountingCompanyLookupView", navigationContext, new Dictionary<string, object> { { "SelectedAccountingCompanyChange", callback } });
        }

        /// <inheritdoc />
        public void NavigateAddAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters parameter, System.Collections.Generic.IEnumerable<string> filesToUpload, string parentNavigationId, object documentId)
        {
            // Copies filesToUpload into a new List<string> at call time, so a lazily evaluated
            // sequence such as a Where query is enumerated once here, and later changes to its
            // source do not alter the list; null stays null. The AttachmentParameters object goes
            // in by reference under Parameters and the parent navigation id under
            // ParentNavigationIdKey.
            NavigateToView("Common", "AddAttachmentsNavigationView", navigationContext, new Dictionary<string, object> { { "Parameters", parameter }, { "FilesToUpload", filesToUpload == null ? null : new List<string>(filesToUpload) }, { "ParentNavigationIdKey", parentNavigationId }, { "DocumentId", documentId } });
        }

        /// <inheritdoc />
        public void NavigateAddEditAlertMaintainerQuestionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.InspectionMaintainerNavigationParameter parameter)
        {
            // The InspectionMaintainerNavigationParameter is the whole payload, the same type the
            // user-defined list, question and map-question methods take.
            NavigateToView("Common", "AddEditAlertMaintainerQuestionView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditAlertMaintainerUserDefinedListView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.InspectionMaintainerNavigationParameter parameter)
        {
            // Same InspectionMaintainerNavigationParameter pass-through, naming the alert
            // maintainer user-defined list view.
            NavigateToView("Common", "AddEditAlertMaintainerUserDefinedListView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditDocument(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Opens the registered CompanyMaintainerAttachmentAddDialogView, not a view named
            // after the method, with the caller's dictionary unchanged.
            NavigateToView("Common", "CompanyMaintainerAttachmentAddDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditQuestionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.InspectionMaintainerNavigationParameter parameter)
        {
            // Hands the inspection maintainer parameter to AddEditQuestionView, the non-alert
            // counterpart of the alert maintainer question call above.
            NavigateToView("Common", "AddEditQuestionView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditUserDefinedListView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.InspectionMaintainerNavigationParameter parameter)
        {
            // Hands the inspection maintainer parameter to AddEditUserDefinedListView, the
            // non-alert counterpart of the alert maintainer list call.
            NavigateToView("Common", "AddEditUserDefinedListView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddInventoryLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object parentId)
        {
            // Names the PlannedMaintenance area rather than Common, so this view is looked up
            // under that area; the vessel id and the object-typed parent id are keyed.
            NavigateToView("PlannedMaintenance", "AddInventoryLocationView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void NavigateAddInvoiceOrderLineTaxDeliveryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Opens the single registered view whose name covers both tax and delivery lines,
            // passing the caller's dictionary unchanged.
            NavigateToView("Common", "AddInvoiceOrderLineTaxOrDeliveryView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddLink(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters parameter, object parentNavigationId, string documentId, object childItemNavigationId, object selectedDocument)
        {
            // Unlike the add-attachments call, documentId here is a string and the parent
            // navigation id an object. Both navigation ids use keys with a Key suffix,
            // ParentNavigationIdKey and ChildItemNavigationIdKey, and the selected document passes
            // through uncast.
            NavigateToView("Common", "AddLinkNavigationView", navigationContext, new Dictionary<string, object> { { "Parameters", parameter }, { "ParentNavigationIdKey", parentNavigationId }, { "DocumentId", documentId }, { "ChildItemNavigationIdKey", childItemNavigationId }, { "SelectedDocument", selectedDocument } });
        }

        /// <inheritdoc />
        public void NavigateAddPortCallActivityAgainstInspectionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // The CommonViewNavigationParameter reaches AddPortCallActivityAgainstInspectionView
            // whole, with no keys added.
            NavigateToView("Common", "AddPortCallActivityAgainstInspectionView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddPortCallView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // Same CommonViewNavigationParameter pass-through, naming AddPortCallView.
            NavigateToView("Common", "AddPortCallView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddSupportingDocument(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Opens POSupportingDocNavigationView, a name unlike the method's, with the caller's
            // dictionary.
            NavigateToView("Common", "POSupportingDocNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAdjustInventoryStock(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.AdjustInventoryStockParameter parameter)
        {
            // The AdjustInventoryStockParameter goes through whole, so its ids and its SaveAction
            // callback travel as properties of that object rather than as dictionary keys.
            NavigateToView("Common", "CommonAdjustInventoryStockView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAllPostingAccountCodeLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback)
        {
            // Uses the SelectedAccountCodeChange key, shared with the account library lookup, as
            // the only entry.
            NavigateToView("Common", "AllPostingAccountCodeLookupView", navigationContext, new Dictionary<string, object> { { "SelectedAccountCodeChange", callback } });
        }

        /// <inheritdoc />
        public void NavigateAlphanumericTaxCodeLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback)
        {
            // The registered name passed here ends in ViewModel, and the callback is keyed
            // SelectedItem, the key the parent accounting company lookup also uses.
            NavigateToView("Common", "AlphanumericTaxCodeLookupViewModel", navigationContext, new Dictionary<string, object> { { "SelectedItem", callback } });
        }

        /// <inheritdoc />
        public void NavigateAuthorisationOrderTrackDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Opens AuthorisationOrderTrackingView with the caller's dictionary unchanged.
            NavigateToView("Common", "AuthorisationOrderTrackingView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateBankDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string supplierId, string supplierName)
        {
            // Supplier id and name go under SupplierId and SupplierName; either may be null and is
            // still written.
            NavigateToView("Common", "BankDetailDialogView", navigationContext, new Dictionary<string, object> { { "SupplierId", supplierId }, { "SupplierName", supplierName } });
        }

        /// <inheritdoc />
        public void NavigateBotTemplateUploadStatusDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string fnlTypeId)
        {
            // FnlTypeId is the single key of the payload.
            NavigateToView("Common", "BotTemplateUploadStatusDialogView", navigationContext, new Dictionary<string, object> { { "FnlTypeId", fnlTypeId } });
        }

        /// <inheritdoc />
        public void NavigateCategoryLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool? isActive, int? categoryLevel, System.Action<object> callback)
        {
            // The nullable arguments are boxed on insertion: a value gives a boxed bool or int and
            // no value gives a null reference, so the view sees true, false or null for IsActive
            // and, say, 2 or null for CategoryLevel, never a boxed Nullable.
            NavigateToView("Common", "TOMCategoryLookupView", navigationContext, new Dictionary<string, object> { { "IsActive", isActive }, { "CategoryLevel", categoryLevel }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateChartDetailAccountLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object request, string listenerToken, System.Action<object> callback)
        {
            // The listener token is stored under the key spelled ListnerToken and the callback
            // under SelectedAccountChangeAction; a reader needs those exact spellings, since keys
            // are matched ordinally.
            NavigateToView("Common", "ChartDetailAccountLookupView", navigationContext, new Dictionary<string, object> { { "Request", request }, { "ListnerToken", listenerToken }, { "SelectedAccountChangeAction", callback } });
        }

        /// <inheritdoc />
        public void NavigateClientMappingDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string companyId, System.Delegate callback)
        {
            // The callback is stored under ActionAfterSave next to CompanyId.
            NavigateToView("Common", "CompanyClientsMappingDialogView", navigationContext, new Dictionary<string, object> { { "CompanyId", companyId }, { "ActionAfterSave", callback } });
        }

        /// <inheritdoc />
        public void NavigateCloseDefectWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string defectWorkOrderId, object parentId)
        {
            // Three keys; the parent id is object-typed while the vessel and work order ids are
            // strings.
            NavigateToView("Common", "CloseDefectWorkOrderDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "DefectWorkOrderId", defectWorkOrderId }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void NavigateCommonAddCrewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // Passes the CommonViewNavigationParameter as the whole payload to
            // CommonAddCrewDialogView.
            NavigateToView("Common", "CommonAddCrewDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCommonAssignedStakeholderDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameterPayload)
        {
            // The argument is named parameterPayload but goes through exactly like the other
            // CommonViewNavigationParameter pass-throughs.
            NavigateToView("Common", "CommonAssignedStakeholderDialogView", navigationContext, parameterPayload);
        }

        /// <inheritdoc />
        public void NavigateCommonAttachmentsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Object-typed, so any payload, dictionary or typed object, reaches
            // CommonAttachmentsDialogView unchanged.
            NavigateToView("Common", "CommonAttachmentsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCommonLinkCertificateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // The typed CommonViewNavigationParameter is handed to CommonLinkCertificateDialogView
            // as is.
            NavigateToView("Common", "CommonLinkCertificateDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCommonLinkFindingWizardView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The finding wizard gets the caller's object unwrapped.
            NavigateToView("Common", "CommonLinkFindingWizardView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCommonLinkJobMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // Same CommonViewNavigationParameter pass-through, naming
            // CommonLinkJobMaintainerDialogView.
            NavigateToView("Common", "CommonLinkJobMaintainerDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCommonLinkSpare(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string componentId, object parentId, System.Collections.Generic.List<string> partList, bool isStorePartLink = default)
        {
            // Builds six keys, with IsMapSpareKey fixed to false on this path and IsStoreKey
            // defaulting to false. The part list goes in under PartListKey as a List<string>,
            // whereas NavigateMapSparesDialog puts a List<object> under a key of the same name.
            NavigateToView("Common", "CommonLinkSpareView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ComponentId", componentId }, { "ParentId", parentId }, { "PartListKey", partList }, { "IsStoreKey", isStorePartLink }, { "IsMapSpareKey", false } });
        }

        /// <inheritdoc />
        public void NavigateCommonMapUserDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // Passes the CommonViewNavigationParameter unchanged to CommonMapUserDialogView.
            NavigateToView("Common", "CommonMapUserDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCommonVesselLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // CommonVesselLookupView receives whatever object the caller passes; the other vessel
            // lookups pass their objects the same way to their own registered views.
            NavigateToView("Common", "CommonVesselLookupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCommonVesselMappingDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // CommonVesselMappingDialogView receives the typed parameter whole.
            NavigateToView("Common", "CommonVesselMappingDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCompanyChildMappingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Object-typed pass-through to CompanyChildMappingView.
            NavigateToView("Common", "CompanyChildMappingView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCompanyLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Object-typed pass-through to CompanyLookupView.
            NavigateToView("Common", "CompanyLookupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateComparisonInvoiceReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Calls the overload that takes no payload, so the report view is opened with just the
            // context.
            NavigateToView("Common", "ComparisonInvoiceReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateCreateEntityMemo(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CreateEntityMemoNavigationParameter parameter)
        {
            // The CreateEntityMemoNavigationParameter passes whole; the non-entity memo calls
            // below use CreateMemoParameter instead.
            NavigateToView("Common", "CreateEntityMemoView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCreateMemo(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CreateMemoParameter parameter)
        {
            // CreateMemoParameter is shared with NavigateCreateOrderMemoView, which opens
            // CreateOrderMemoView with the same type.
            NavigateToView("Common", "CreateMemoView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCreateOrderMemoView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CreateMemoParameter parameter)
        {
            // Same CreateMemoParameter as the plain memo call, naming the order memo view.
            NavigateToView("Common", "CreateOrderMemoView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCrewExpenseAllVesselLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool checkForVesselCoy, System.Action<object> callback)
        {
            // The callback is stored under SelectedVessel, beside the boxed CheckForVesselCoy
            // flag.
            NavigateToView("Common", "CrewExpenseAllVesselLookupView", navigationContext, new Dictionary<string, object> { { "CheckForVesselCoy", checkForVesselCoy }, { "SelectedVessel", callback } });
        }

        /// <inheritdoc />
        public void NavigateCrewLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Crew.CrewSearchRequest crewSearchRequest)
        {
            // The CrewSearchRequest contract is the payload itself, so the lookup receives the
            // caller's search criteria object.
            NavigateToView("Common", "CrewLookupView", navigationContext, crewSearchRequest);
        }

        /// <inheritdoc />
        public void NavigateCrewTeamHierarchyDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // CrewTeamHierarchyDialogView receives the CommonViewNavigationParameter whole.
            NavigateToView("Common", "CrewTeamHierarchyDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateDesignerLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // DesignerLookupView receives the CommonViewNavigationParameter whole, as the maker
            // and model lookups do.
            NavigateToView("Common", "DesignerLookupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateDisputedInvoiceReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Another no-payload report call; only the context goes with the view name.
            NavigateToView("Common", "DisputedInvoiceReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateDocumentHistoryRequest(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object documentId)
        {
            // The document id is wrapped as the single DocumentId entry for
            // DocumentRequestHistoryView.
            NavigateToView("Common", "DocumentRequestHistoryView", navigationContext, new Dictionary<string, object> { { "DocumentId", documentId } });
        }

        /// <inheritdoc />
        public void NavigateDuplicateSpareDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object duplicateSpareDetail)
        {
            // Passes the duplicate spare detail object through unwrapped.
            NavigateToView("Common", "DuplicateSpareDetailView", navigationContext, duplicateSpareDetail);
        }

        /// <inheritdoc />
        public void NavigateEmailDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string emailSubject, System.Collections.Generic.List<string> attachmentPath)
        {
            // The attachment path list goes in by reference under AttachmentPath, with no copy
            // here, unlike the file list in the add-attachments call.
            NavigateToView("Common", "EmailDialogView", navigationContext, new Dictionary<string, object> { { "EmailSubject", emailSubject }, { "AttachmentPath", attachmentPath } });
        }

        /// <inheritdoc />
        public void NavigateEntPurchaseBasket(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Opens EntPurchasebasketView, the registered spelling with lower-case basket, with
            // the caller's dictionary.
            NavigateToView("Common", "EntPurchasebasketView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEntStockAddToPurchaseBasket(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary to EntStockAddToPurchaseBasketDialogView unchanged.
            NavigateToView("Common", "EntStockAddToPurchaseBasketDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEntityAdditionalDocumentsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string inhId)
        {
            // The id is keyed InhId, the payload's only entry.
            NavigateToView("Common", "EntityAdditionalDocumentsDialogView", navigationContext, new Dictionary<string, object> { { "InhId", inhId } });
        }

        /// <inheritdoc />
        public void NavigateEntityOrderCreateInvoiceManually(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter = null)
        {
            // The dictionary is optional and defaults to null, in which case the payload itself is
            // null.
            NavigateToView("Common", "EntityOrderCreateInvoiceManuallyView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEntityPOAddEditRecoveryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary goes to EntityPOAddEditRecoveryDialogView unchanged.
            NavigateToView("Common", "EntityPOAddEditRecoveryDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEntityPOEditRechargeDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary goes to EntityPOEditRechargeDialogView unchanged.
            NavigateToView("Common", "EntityPOEditRechargeDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEntityRecoveryLinesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object indId, object details = default)
        {
            // Details defaults to null and is still written under the Details key beside IndId.
            NavigateToView("Common", "EntityRecoveryLinesDialogView", navigationContext, new Dictionary<string, object> { { "IndId", indId }, { "Details", details } });
        }

        /// <inheritdoc />
        public void NavigateEntityServiceLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary goes to EntityServiceLookupView unchanged.
            NavigateToView("Common", "EntityServiceLookupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateGenericScheduleTaskAddThirdPartyDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            // The callback alone is the payload, as a Delegate, so the dialog receives no ids or
            // options through this call.
            NavigateToView("Common", "GenericScheduleTaskAddThirdPartyStaffDialogView", navigationContext, callback);
        }

        /// <inheritdoc />
        public void NavigateGlobalSearch(string wpfModuleName, string wpfViewName, EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool isSubMenuItem, bool isModuleLandingItem, string wpfNavigationParametersJson)
        {
            // Opens a view by module and view name given as strings, through NavigateToModuleView
            // rather than NavigateToView. The values come from the JSON text through ParametersOf,
            // which gives null for empty, blank or malformed JSON, in which case null is passed as
            // the parameters.
            NavigateToModuleView(wpfModuleName, wpfViewName, ParametersOf(wpfNavigationParametersJson));
        }

        /// <inheritdoc />
        public void NavigateHDMCrewLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object sharedObject, object parentId)
        {
            // SharedObject and ParentId are the same two keys the on-board crew lookup sends; this
            // one adds nothing else.
            NavigateToView("Common", "HDMCrewLookupView", navigationContext, new Dictionary<string, object> { { "SharedObject", sharedObject }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void NavigateHazOccLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, System.DateTime fromDate, string reportId)
        {
            // The DateTime is boxed under FromDate; the argument is not nullable, so the entry
            // holds a date, never null.
            NavigateToView("Common", "HazOccLookupView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "FromDate", fromDate }, { "ReportId", reportId } });
        }

        /// <inheritdoc />
        public void NavigateHazOcsToExportToPdfAndExcelView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string title, System.Collections.Generic.List<EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes> reportTypeList, System.Delegate callback)
        {
            // Same three keys as the general export view, Title, ReportTypeList and
            // ActionToBePerformed, but a separate registered view.
            NavigateToView("Common", "HazOcsExportPdfAndExcelView", navigationContext, new Dictionary<string, object> { { "Title", title }, { "ReportTypeList", reportTypeList }, { "ActionToBePerformed", callback } });
        }

        /// <inheritdoc />
        public void NavigateHierarchyExplorer(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Object-typed pass-through to HierarchyExplorerView.
            NavigateToView("Common", "HierarchyExplorerView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateHierarchySystemArea(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Object-typed pass-through to HierarchySystemAreaView.
            NavigateToView("Common", "HierarchySystemAreaView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateImageEditorDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, UploadImageParameter parameter)
        {
            // The UploadImageParameter is the whole payload for the image editor.
            NavigateToView("Common", "ImageEditorDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateInspectionRefNoLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object filter)
        {
            // The filter object is the bare payload of InspectionRefNoLookupView.
            NavigateToView("Common", "InspectionRefNoLookupView", navigationContext, filter);
        }

        /// <inheritdoc />
        public void NavigateInvoiceComparator(object parameter)
        {
            // Uses the overload without a navigation context and names the Invoicing area; a
            // search for this view by name has to use the spelling InvoiceCamparatorView given
            // here.
            NavigateToView("Invoicing", "InvoiceCamparatorView", parameter);
        }

        /// <inheritdoc />
        public void NavigateJsaLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId)
        {
            // The vessel id string is the bare payload, not keyed.
            NavigateToView("Common", "JSALookupView", navigationContext, vesselId);
        }

        /// <inheritdoc />
        public void NavigateLinkCompanyContactDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary goes to LinkCompanyContactDialogView unchanged.
            NavigateToView("Common", "LinkCompanyContactDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateLinkDrillsAndCampaignsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Object-typed pass-through to LinkDrillsAndCampaignsDialogView.
            NavigateToView("Common", "LinkDrillsAndCampaignsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateLinkGenericSparesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary goes to LinkGenericSparesDialogView unchanged.
            NavigateToView("Common", "LinkGenericSparesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateLinkHazoccDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The registered name is LinkHazoccNavigationView, a navigation view, though the
            // method name says dialog.
            NavigateToView("Common", "LinkHazoccNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateLinkJSADialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            // The JSANavigationParameter goes whole to the view registered as
            // LinkVesselJSADialogView.
            NavigateToView("Common", "LinkVesselJSADialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateLinkLandingPortDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            // The LandingFormNavigationParameter goes whole to CommonLinkLandingPortDialogView.
            NavigateToView("Common", "CommonLinkLandingPortDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateLinkVesselDefectsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Object-typed pass-through to LinkVesselDefectView.
            NavigateToView("Common", "LinkVesselDefectView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateLinkVesselRequisitionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes a dictionary to LinkVesselRequisitionDialogView, while
            // NavigateToLinkVesselRequisitionDialog opens the same view with a
            // LinkRequisitionParameter, so the view gets one of two payload types depending on the
            // caller.
            NavigateToView("Common", "LinkVesselRequisitionDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateLinkWorkOrderHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // Opens LinkWorkOrderHistoryNavigationView with the same parameter type as
            // NavigateLinkWorkOrderHistoryNavigationView below; the two methods differ only in
            // name.
            NavigateToView("Common", "LinkWorkOrderHistoryNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateLinkWorkOrderHistoryNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // Identical call to the dialog method above: same view, same parameter type.
            NavigateToView("Common", "LinkWorkOrderHistoryNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateLinkWorkOrdersDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Object-typed pass-through to LinkWorkOrdersDialogView.
            NavigateToView("Common", "LinkWorkOrdersDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateLinkedComponentDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object pmsComponentDetails)
        {
            // The component details object is the bare payload.
            NavigateToView("Common", "LinkedComponentDetailsDialogView", navigationContext, pmsComponentDetails);
        }

        /// <inheritdoc />
        public void NavigateLinkedVesselDefectsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary goes to LinkedVesselDefectsView unchanged.
            NavigateToView("Common", "LinkedVesselDefectsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateLinkedVesselRequisitionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Opens LinkedVesselRequisitionView, a view separate from
            // LinkVesselRequisitionDialogView, with the caller's dictionary.
            NavigateToView("Common", "LinkedVesselRequisitionView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMakerLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // MakerLookupView receives the CommonViewNavigationParameter whole.
            NavigateToView("Common", "MakerLookupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMapComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string vesselName, object parentId, System.Collections.Generic.List<string> componentIds, bool isCalendar, bool isRunningHours, bool isRevolutions, bool isEvents, string moduleId, bool isForCriticalWidget)
        {
            // Builds a positional array of twelve values, so position, not key, tells the view
            // what each is: parentId, moduleId, vesselId, two nulls, vesselName, componentIds,
            // then isRevolutions, isRunningHours, isEvents, isCalendar, isForCriticalWidget. The
            // flag order differs from the method's parameter order; isCalendar, for example, sits
            // at index 10, so adding or moving a value means matching the index on the reading
            // side.
            NavigateToView("Common", "CommonMapComponentView", navigationContext, new object[] { parentId, moduleId, vesselId, null, null, vesselName, componentIds, isRevolutions, isRunningHours, isEvents, isCalendar, isForCriticalWidget });
        }

        /// <inheritdoc />
        public void NavigateMapGenericRanksDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Opens GenericMapRanksDialogView, a name unlike the method's, with the caller's
            // dictionary.
            NavigateToView("Common", "GenericMapRanksDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMapQuestionsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.InspectionMaintainerNavigationParameter parameter)
        {
            // The inspection maintainer parameter goes to the view registered as MapQuestionView.
            NavigateToView("Common", "MapQuestionView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMapRiskAssessmentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.RiskAssessmentParameters parameter)
        {
            // The RiskAssessmentParameters object goes whole to MapRiskAssessmentView.
            NavigateToView("Common", "MapRiskAssessmentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMapSparesDailogue(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Opens CommonMapSpareNavigationView with an object payload, whereas
            // NavigateMapSparesDialog opens MapSparesDialogView with a keyed dictionary.
            NavigateToView("Common", "CommonMapSpareNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMapSparesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object parentId, string componentId, System.Collections.Generic.List<object> partList)
        {
            // Keys the part list as a List<object> under PartListKey; NavigateCommonLinkSpare puts
            // a List<string> under a key of the same name, so the element type depends on which
            // view opens.
            NavigateToView("Common", "MapSparesDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ParentId", parentId }, { "ComponentId", componentId }, { "PartListKey", partList } });
        }

        /// <inheritdoc />
        public void NavigateMarineProjectLookupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // The CommonViewNavigationParameter goes to the view registered as
            // MarineProjectLookupView.
            NavigateToView("Common", "MarineProjectLookupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMarineRankLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object searchText, System.Action<object> callback)
        {
            // SearchText and Action again, here for MarineRankLookupView.
            NavigateToView("Common", "MarineRankLookupView", navigationContext, new Dictionary<string, object> { { "SearchText", searchText }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateMexpHrsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            // The HazOcsParameter is the whole payload of MexpHrsView.
            NavigateToView("Common", "MexpHrsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMocLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // MocLookupView receives the CommonViewNavigationParameter whole.
            NavigateToView("Common", "MocLookupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateModelLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // ModelLookupView receives the CommonViewNavigationParameter whole.
            NavigateToView("Common", "ModelLookupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMultipleFleetSelectionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // The PMSNavigationParameter goes to the view registered as
            // MultipleFleetSelectDialogView.
            NavigateToView("Common", "MultipleFleetSelectDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateOilGradeTypeListView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Collections.Generic.List<string> paramIds, bool isInViewMode)
        {
            // Passes the value, the id list and the view-mode flag as three separate arguments
            // after the context, so the receiver gets them by position in that order.
            NavigateToView("Common", "OilGradeTypeListingNavigationView", navigationContext, value, paramIds, isInViewMode);
        }

        /// <inheritdoc />
        public void NavigateOilGradeTypeLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // No payload; the lookup opens with the context only.
            NavigateToView("Common", "OilGradeTypeLookupView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateOnBoardCrewLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object sharedObject, object parentId, bool isCrewTeamsStructureApplicable)
        {
            // Sends the SharedObject and ParentId keys of the crew lookup and adds
            // IsCrewTeamsStructureApplicable as a boxed bool.
            NavigateToView("Common", "OnBoardCrewLookupView", navigationContext, new Dictionary<string, object> { { "SharedObject", sharedObject }, { "ParentId", parentId }, { "IsCrewTeamsStructureApplicable", isCrewTeamsStructureApplicable } });
        }

        /// <inheritdoc />
        public void NavigateOrderSearch(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter = default)
        {
            // The parameter is optional, so a call with none passes a null payload.
            NavigateToView("Common", "OrderSearchView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateOutstandingDeliveryInformationReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // No-payload report call for OutstandingDeliveryInformationReportView.
            NavigateToView("Common", "OutstandingDeliveryInformationReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateOutstandingOrderByAccountReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // No-payload report call for OutstandingOrderByAccountReportView.
            NavigateToView("Common", "OutstandingOrderByAccountReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigatePFVoyageLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback, string coyId, object parentId, bool recordContainingSearchText, EvraTo.Framework.Common.Services.INavigationContext navigationContext2)
        {
            // The callback goes under the key SelectetalteFenChange, shared with the voyage
            // lookup. The second navigation context is stored as ParentNavigationContext, while
            // the first is the one passed as this call's context.
            NavigateToView("Common", "PFVoyageLookupView", navigationContext, new Dictionary<string, object> { { "SelectetalteFenChange", callback }, { "CoyId", coyId }, { "ParentId", parentId }, { "RecordContainingSearchText", recordContainingSearchText }, { "ParentNavigationContext", navigationContext2 } });
        }

        /// <inheritdoc />
        public void NavigateParentAccountingCompanyLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback)
        {
            // The callback is keyed SelectedItem, the same key the alphanumeric tax code lookup
            // uses.
            NavigateToView("Common", "ParentAccountingCompanyLookupView", navigationContext, new Dictionary<string, object> { { "SelectedItem", callback } });
        }

        /// <inheritdoc />
        public void NavigatePayrollClientVesselLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string clientId, bool checkTimesheetApplicableFlag, System.Action<object> callback)
        {
            // Three keys: the client id, the boxed timesheet flag and the callback under Action.
            NavigateToView("Common", "PayrollClientVesselLookupView", navigationContext, new Dictionary<string, object> { { "ClientId", clientId }, { "CheckTimesheetApplicableFlag", checkTimesheetApplicableFlag }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigatePreviewDocument(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Opens CompanyMaintainerDocumentPreviewDialogView with the caller's dictionary, a
            // different view from the DocumentPreviewView that NavigateToDocumentPreviewView
            // opens.
            NavigateToView("Common", "CompanyMaintainerDocumentPreviewDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateRankLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object searchText, System.Action<object> callback)
        {
            // SearchText and Action, the same pair as the marine rank lookup, for RankLookupView.
            NavigateToView("Common", "RankLookupView", navigationContext, new Dictionary<string, object> { { "SearchText", searchText }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateRelatedAccountingCompanyLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object action, string accountingCompanyId, bool isExcludeSelectedAccountingCompany)
        {
            // The action is object-typed here, so any delegate or other value goes under Action;
            // the exclusion flag is a boxed bool.
            NavigateToView("Common", "RelatedAccountingCompanyLookupView", navigationContext, new Dictionary<string, object> { { "Action", action }, { "AccountingCompanyId", accountingCompanyId }, { "IsExcludeSelectedAccountingCompany", isExcludeSelectedAccountingCompany } });
        }

        /// <inheritdoc />
        public void NavigateRelatedCompanyLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Object-typed pass-through to RelatedCompanyLookupView.
            NavigateToView("Common", "RelatedCompanyLookupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateReportCrewMultiSelectDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback, object selectedCrews, string reportId)
        {
            // Keys the callback as Action, with the already selected crews and the report id
            // beside it.
            NavigateToView("Common", "ReportCrewMultiSelectDialogView", navigationContext, new Dictionary<string, object> { { "Action", callback }, { "SelectedCrews", selectedCrews }, { "ReportId", reportId } });
        }

        /// <inheritdoc />
        public void NavigateReportCrewSingleSelectDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback, object selectedItem)
        {
            // The single-select variant keys the current choice as SelectedItem instead of
            // SelectedCrews and carries no report id.
            NavigateToView("Common", "ReportCrewSingleSelectDialogView", navigationContext, new Dictionary<string, object> { { "Action", callback }, { "SelectedItem", selectedItem } });
        }

        /// <inheritdoc />
        public void NavigateResetTemporaryPinDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Opens ResetTemporaryPinNavigationView, a navigation view despite the dialog in the
            // method name, with the caller's object.
            NavigateToView("Common", "ResetTemporaryPinNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateSearchLocationDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary goes to SearchLocationDialogView unchanged.
            NavigateToView("Common", "SearchLocationDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateShipyardCompanyLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The registered view is YardLookupView, a name unlike the method's.
            NavigateToView("Common", "YardLookupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateSiteLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string searchText, System.Action<object> callback)
        {
            // Search text is typed string here, unlike the object-typed search text of the other
            // lookups, and is keyed SearchText beside Action.
            NavigateToView("Common", "SiteLookupView", navigationContext, new Dictionary<string, object> { { "SearchText", searchText }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateSupplierVesselDeliveryFeedback(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary goes to SupplierVesselDeliveryFeedbackNavigationView
            // unchanged.
            NavigateToView("Common", "SupplierVesselDeliveryFeedbackNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateSystemAreaComponentTreeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary goes to SystemAreaComponentTreeView unchanged.
            NavigateToView("Common", "SystemAreaComponentTreeView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateTOMSystemAreaLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback)
        {
            // The callback under Action is the payload's only entry.
            NavigateToView("Common", "TOMSystemAreaLookupView", navigationContext, new Dictionary<string, object> { { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateTechnicalVesselLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Object-typed pass-through to TechnicalVesselLookupView.
            NavigateToView("Common", "TechnicalVesselLookupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddAttachmentGuidanceDocDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineDocumentMaintainerNavigationParameter parameter)
        {
            // The MarineDocumentMaintainerNavigationParameter goes whole, as in the other guidance
            // document calls.
            NavigateToView("Common", "AddAttachmentGuidanceDocDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddCrewAdministrationSupplierView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameters, object companyId, System.Delegate callback)
        {
            // The callback is stored under SaveAction and the parameters object under Parameters,
            // both uncast.
            NavigateToView("Common", "AddCrewAdministrationSupplierView", navigationContext, new Dictionary<string, object> { { "Parameters", parameters }, { "CompanyId", companyId }, { "SaveAction", callback } });
        }

        /// <inheritdoc />
        public void NavigateToAddDisputeMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Crew.CrewNavParam parameter)
        {
            // The CrewNavParam object is the whole payload of AddDisputeMemoDialogView.
            NavigateToView("Common", "AddDisputeMemoDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditGuidanceDocumentLinkDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineDocumentMaintainerNavigationParameter parameter)
        {
            // The guidance document parameter goes to the view registered as
            // AddEditGuidanceDocumentLinksDialogView.
            NavigateToView("Common", "AddEditGuidanceDocumentLinksDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditMaintainerAdditionalHazardDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            // The MarineMaintenanceParameter goes whole to the additional hazard dialog.
            NavigateToView("Common", "AddEditMaintainerAdditionalHazardDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditManageDiscountsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object discountDetail, System.Delegate callback, bool isAdd)
        {
            // ActionDetail holds the callback and IsAdd the boxed add-or-edit flag; discountDetail
            // is written even when null.
            NavigateToView("Common", "AddEditManageCommonDiscountsDialogView", navigationContext, new Dictionary<string, object> { { "DiscountDetail", discountDetail }, { "ActionDetail", callback }, { "IsAdd", isAdd } });
        }

        /// <inheritdoc />
        public void NavigateToAddEditStaff(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Opens CommonAddEditStaffDialogView with the caller's dictionary.
            NavigateToView("Common", "CommonAddEditStaffDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditSurveyServicesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            // The VesselListParameter goes to the view registered as
            // AddEditSurveyAndServicesDetailsDialogView.
            NavigateToView("Common", "AddEditSurveyAndServicesDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditTorvalixJobApproversView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter parameter)
        {
            // The TorvalixNavigationParameter is the whole payload.
            NavigateToView("Common", "AddEditTorvalixJobApproversView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddFurterControlMeasureView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.RiskAssessmentParameters parameter)
        {
            // Opens the view registered as AddFurtherControlMeasureView with the risk assessment
            // parameters.
            NavigateToView("Common", "AddFurtherControlMeasureView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddLinkGuidanceDocDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineDocumentMaintainerNavigationParameter parameter)
        {
            // The guidance document parameter goes whole to AddLinkGuidanceDocDialogView.
            NavigateToView("Common", "AddLinkGuidanceDocDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddMaintainerEPermitsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            // The method says Add but the registered view is LinkMaintainerEPermitsDialogView; the
            // maintenance parameter passes whole.
            NavigateToView("Common", "LinkMaintainerEPermitsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddMaintainerFcmDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            // The MarineMaintenanceParameter goes whole to AddMaintainerFcmDetailsDialogView.
            NavigateToView("Common", "AddMaintainerFcmDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddNewLandingBasketItemView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LandingBasketNavigationParameter parameter)
        {
            // The LandingBasketNavigationParameter goes whole, the same type the other landing
            // basket calls take.
            NavigateToView("Common", "AddNewLandingBasketItemView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddStakeholderDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // Opens the view registered as StakeholderDialogView with the typed parameter.
            NavigateToView("Common", "StakeholderDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddToLandingBasketView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LandingBasketNavigationParameter parameter)
        {
            // Same LandingBasketNavigationParameter pass-through, naming AddToLandingBasketView.
            NavigateToView("Common", "AddToLandingBasketView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAllocateSpareView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // The PMSNavigationParameter goes whole to AllocateSpareView.
            NavigateToView("Common", "AllocateSpareView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAllocatedSpareDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // The PMSNavigationParameter goes whole to AllocatedSpareDetailView.
            NavigateToView("Common", "AllocatedSpareDetailView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCIIWithCorrectionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            // The VoyageListParameter is the payload of CIIWithCorrectionDialogView.
            NavigateToView("Common", "CIIWithCorrectionDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCommonAddPortCallActivityDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // Opens CommonAddPortCallActivityView with the CommonViewNavigationParameter.
            NavigateToView("Common", "CommonAddPortCallActivityView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCommonAttachSupplierNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // The typed parameter goes whole to CommonAttachSupplierNavigationView.
            NavigateToView("Common", "CommonAttachSupplierNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCommonMapLandingItemWizardView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // The typed parameter goes whole to CommonMapLandingItemWizardView.
            NavigateToView("Common", "CommonMapLandingItemWizardView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCommonMappedLandingFormItemDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // Opens the view registered as CommonMappedLandingFormItemView.
            NavigateToView("Common", "CommonMappedLandingFormItemView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCommonPostponeToNextPortCallDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // Opens the view registered as CommonPostponeToNextPortCallView.
            NavigateToView("Common", "CommonPostponeToNextPortCallView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCommonSearchSpareView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // The PMSNavigationParameter goes to the view registered as CommonSearchSparePartView.
            NavigateToView("Common", "CommonSearchSparePartView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToComponentAdvanceLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.ComponentLookupNavigationParameter parameter)
        {
            // The ComponentLookupNavigationParameter goes to ComponentLookupView, not a view with
            // Advance in its name.
            NavigateToView("Common", "ComponentLookupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCopyAgentDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // The typed parameter goes whole to CopyAgentDetailView.
            NavigateToView("Common", "CopyAgentDetailView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDefectRequiredSparesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary goes to DefectRequiredSparesView unchanged.
            NavigateToView("Common", "DefectRequiredSparesView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDefectWorkOrdersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // The typed parameter goes whole to DefectWorkOrdersView.
            NavigateToView("Common", "DefectWorkOrdersView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDocManSubFolderMissingRolesAlertDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            // The MarineMaintenanceParameter goes whole to the missing-roles alert dialog.
            NavigateToView("Common", "DocManSubFolderMissingRolesAlertDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDocumentHierarchyExplorerDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Opens DocumentHierarchyExplorerDialogView, the same view and payload as
            // NavigateToDocumentHierarchyExplorerDialogView below.
            NavigateToView("Common", "DocumentHierarchyExplorerDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDocumentHierarchyExplorerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Identical call to the one above, under a method name ending in View.
            NavigateToView("Common", "DocumentHierarchyExplorerDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDocumentPreviewView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Object-typed pass-through to DocumentPreviewView.
            NavigateToView("Common", "DocumentPreviewView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDynamicReportListingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Object-typed pass-through to DynamicReportListingView.
            NavigateToView("Common", "DynamicReportListingView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDynamicReportParametersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Object-typed pass-through to DynamicReportParametersView.
            NavigateToView("Common", "DynamicReportParametersView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEntityOrderSearchDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter = default)
        {
            // The dictionary defaults to null, giving a null payload for
            // EntityOrderSearchNavigationView.
            NavigateToView("Common", "EntityOrderSearchNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEntityPOOrderLookupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Opens the view registered as EntityPOOrderLookupView with the caller's dictionary.
            NavigateToView("Common", "EntityPOOrderLookupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToExportToPdfAndExcelView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string title, System.Collections.Generic.List<EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes> reportTypeList, System.Delegate callback)
        {
            // Title, ReportTypeList and ActionToBePerformed, the same keys the HazOcs export call
            // sends to its own view.
            NavigateToView("Common", "ExportToPdfAndExcelView", navigationContext, new Dictionary<string, object> { { "Title", title }, { "ReportTypeList", reportTypeList }, { "ActionToBePerformed", callback } });
        }

        /// <inheritdoc />
        public void NavigateToGetWorkingListTypeFromUserView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Object-typed pass-through to GetWorkingListTypeFromUserView.
            NavigateToView("Common", "GetWorkingListTypeFromUserView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToInsuranceClaimLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, System.Action<object> callback)
        {
            // The vessel id is keyed VesselId and the callback ActionToBePerformed, the key the
            // export views also use.
            NavigateToView("Common", "InsuranceClaimLookupView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ActionToBePerformed", callback } });
        }

        /// <inheritdoc />
        public void NavigateToJsaLibraryTaskBreakdownDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.JsaTaskBreakdownNavigationParameters parameter)
        {
            // The JsaTaskBreakdownNavigationParameters object is the whole payload.
            NavigateToView("Common", "JsaLibraryTaskBreakdownDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLandingBasketView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LandingBasketNavigationParameter parameter)
        {
            // Opens the view registered as LandingBasketDialogView with the landing basket
            // parameter.
            NavigateToView("Common", "LandingBasketDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkCertificateDocument(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CertificateDocumentNavigationParameter parameter)
        {
            // The CertificateDocumentNavigationParameter carries the job, parent, system area and
            // vessel ids as properties, so nothing is keyed here.
            NavigateToView("Common", "LinkCertificateDocumentDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkEFormDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LinkEFormNavigationParameter parameter)
        {
            // The registered name passed here ends in ViewModel; the LinkEFormNavigationParameter
            // goes whole.
            NavigateToView("Common", "LinkEFormDialogViewModel", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkHSEAssessment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // The PMSNavigationParameter goes to the view registered as LinkHseAssessmentView.
            NavigateToView("Common", "LinkHseAssessmentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkInsuranceClaimDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LinkInsuranceClaimParameter parameter)
        {
            // The LinkInsuranceClaimParameter goes to LinkInsuranceClaimView.
            NavigateToView("Common", "LinkInsuranceClaimView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkOffHireDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LinkOffHireParameter parameter)
        {
            // The LinkOffHireParameter goes whole to LinkOffHireDialogView.
            NavigateToView("Common", "LinkOffHireDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkSpareView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Opens LinkSpareNavigationView with the PMSNavigationParameter.
            NavigateToView("Common", "LinkSpareNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkVesselEPermitView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LinkEPermitNavigationParameter parameter)
        {
            // The LinkEPermitNavigationParameter goes whole to LinkVesselEPermitView.
            NavigateToView("Common", "LinkVesselEPermitView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkVesselRequisitionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LinkRequisitionParameter parameter)
        {
            // Opens the same view as NavigateLinkVesselRequisitionDialog, but with a
            // LinkRequisitionParameter instead of a dictionary.
            NavigateToView("Common", "LinkVesselRequisitionDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMaintainerComponentLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // The typed parameter goes whole to MaintainerComponentLookupView.
            NavigateToView("Common", "MaintainerComponentLookupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMakerDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string makerId)
        {
            // The maker id string is the bare payload of MakerDetailsNavigationView.
            NavigateToView("Common", "MakerDetailsNavigationView", navigationContext, makerId);
        }

        /// <inheritdoc />
        public void NavigateToMapAssociatedJobs(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            // Reads three entries by indexer, so a missing ParentId, VesselId or VesselName key
            // throws KeyNotFoundException and a null dictionary throws NullReferenceException; a
            // value that is not a string becomes null through the as cast. The three strings reach
            // the view as a Tuple<string, string, string> in that order, so {ParentId: "P",
            // VesselId: "V1", VesselName: 5} gives ("P", "V1", null).
            NavigateToView("Common", "MapAssociatedJobView", navigationContext, System.Tuple.Create(items["ParentId"] as string, items["VesselId"] as string, items["VesselName"] as string));
        }

        /// <inheritdoc />
        public void NavigateToMapCompanyAccountPayableGroupDialogViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object companyId, System.Delegate callback)
        {
            // Stores the callback as ActionDetail, the key the manage-discounts dialog also uses,
            // beside CompanyId.
            NavigateToView("Common", "MapCompanyAccountPayableGroupDialogView", navigationContext, new Dictionary<string, object> { { "CompanyId", companyId }, { "ActionDetail", callback } });
        }

        /// <inheritdoc />
        public void NavigateToMapOdsGasLandedItemsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            // The EnvironmentalManagementParameter goes whole to MapOdsGasLandedItemsView.
            NavigateToView("Common", "MapOdsGasLandedItemsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapRiskAssessmentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            // Opens MapMaintainerRiskAssessmentsDialogView with the maintenance parameter.
            NavigateToView("Common", "MapMaintainerRiskAssessmentsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapUnmapRolesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            // The MarineMaintenanceParameter goes whole to MapUnmapRolesDialogView.
            NavigateToView("Common", "MapUnmapRolesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMaximiseVChat(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CreateChannelParameters parameter)
        {
            // The CreateChannelParameters object goes to the view registered as VChatMaximiseView.
            NavigateToView("Common", "VChatMaximiseView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToOrderDeliveriesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // The typed parameter goes whole to OrderDeliveriesView.
            NavigateToView("Common", "OrderDeliveriesView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPayrollVesselLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object searchText, System.Action<object> callback)
        {
            // Opens PayrollAllVesselLookupView with the SearchText and Action pair.
            NavigateToView("Common", "PayrollAllVesselLookupView", navigationContext, new Dictionary<string, object> { { "SearchText", searchText }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateToPortAlertLogsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Opens the view registered as PortServicesLogDialogView with the caller's dictionary.
            NavigateToView("Common", "PortServicesLogDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPortCallAgentsDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            // The VoyageListParameter goes whole to PortCallAgentsDetailsView.
            NavigateToView("Common", "PortCallAgentsDetailsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPortServicesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary goes to PortServicesDialogView unchanged.
            NavigateToView("Common", "PortServicesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToRejectLandingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LandingBasketNavigationParameter parameter)
        {
            // The LandingBasketNavigationParameter goes whole to RejectLandingView.
            NavigateToView("Common", "RejectLandingView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSearchInventoryWithSerialNumberView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // The PMSNavigationParameter goes whole to SearchInventoryWithSerialNumberView.
            NavigateToView("Common", "SearchInventoryWithSerialNumberView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSelectedView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object moduleName, object viewName, bool isModule, bool isView, string contextJson)
        {
            // Takes the module and view names as object and casts them with as, so a non-string
            // value becomes a null name rather than throwing. The parameters come from the context
            // JSON through ParametersOf, as in NavigateGlobalSearch.
            NavigateToModuleView(moduleName as string, viewName as string, ParametersOf(contextJson));
        }

        /// <inheritdoc />
        public void NavigateToUploadGuidanceDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineDocumentMaintainerNavigationParameter parameter)
        {
            // The guidance document parameter goes whole to UploadGuidanceDocumentView.
            NavigateToView("Common", "UploadGuidanceDocumentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToUploadPurchGuidanceDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineDocumentMaintainerNavigationParameter parameter)
        {
            // Same parameter type, naming UploadPurchGuidanceDocumentView.
            NavigateToView("Common", "UploadPurchGuidanceDocumentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToVNotificationHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object url)
        {
            // The url object is the bare payload.
            NavigateToView("Common", "VNotificationHistoryView", navigationContext, url);
        }

        /// <inheritdoc />
        public void NavigateToVesselLookupForCraftDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Object-typed pass-through to VesselLookupForCraftDialogView.
            NavigateToView("Common", "VesselLookupForCraftDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToVesselLookupForInsuranceView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object currentTextSearch, System.Action<object> callback)
        {
            // Search text is keyed CurrentTextSearch here, not SearchText, beside the Action
            // callback.
            NavigateToView("Common", "VesselLookupForInsuranceView", navigationContext, new Dictionary<string, object> { { "CurrentTextSearch", currentTextSearch }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateToViewAccidentReportsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // The PMSNavigationParameter goes whole to ViewAccidentReportsDialogView.
            NavigateToView("Common", "ViewAccidentReportsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewManageDiscountsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Object-typed pass-through to ViewManageDiscountsDialogView.
            NavigateToView("Common", "ViewManageDiscountsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToYardDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            // The MarineMaintenanceParameter goes whole to YardDetailsDialogView.
            NavigateToView("Common", "YardDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateTypeLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object isActive, System.Action<object> callback)
        {
            // isActive is object-typed here, unlike the bool? of the category lookup, so the
            // caller's value is stored under IsActive as is.
            NavigateToView("Common", "TOMTypeLookupView", navigationContext, new Dictionary<string, object> { { "IsActive", isActive }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateUpdateJobDescriptionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Opens CommonUpdateJobDescriptionDialogView with the PMSNavigationParameter.
            NavigateToView("Common", "CommonUpdateJobDescriptionDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateUsageHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Opens CommonSparesUsageHistoryView with the caller's dictionary.
            NavigateToView("Common", "CommonSparesUsageHistoryView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselCompaniesLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback)
        {
            // The callback itself is the whole payload, unlike the callback lookups around it,
            // which key theirs.
            NavigateToView("Common", "VesselCompanyLookupView", navigationContext, callback);
        }

        /// <inheritdoc />
        public void NavigateVesselInspectionListReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Object-typed pass-through to VesselInspectionListReportView.
            NavigateToView("Common", "VesselInspectionListReportView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselInspectionNeverDoneView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters parameter)
        {
            // The InspectionsStartParameters object goes to VesselInspectionNeverDoneDetailView.
            NavigateToView("Common", "VesselInspectionNeverDoneDetailView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Object-typed pass-through to VesselLookupView.
            NavigateToView("Common", "VesselLookupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselOperationalIndexDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // Opens VesselOperationalIndexDetailView with the typed parameter.
            NavigateToView("Common", "VesselOperationalIndexDetailView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselOperationalIndexDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // Opens VesselOperationalIndexView with the typed parameter.
            NavigateToView("Common", "VesselOperationalIndexView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselOrderStatusReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // No-payload report call for VesselOrderStatusReportView.
            NavigateToView("Common", "VesselOrderStatusReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateVesselSentinelRatingDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard.SentinelDashboardNavigationParameter parameter)
        {
            // The SentinelDashboardNavigationParameter goes whole to
            // VesselSentinelRatingDetailView.
            NavigateToView("Common", "VesselSentinelRatingDetailView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselServiceLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, System.Action<object> callback)
        {
            // The callback is stored under selectedServiceChange with a lower-case first letter;
            // since keys are matched case-sensitively, that spelling is what a reader has to ask
            // for.
            NavigateToView("Common", "VesselServiceLookupView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "selectedServiceChange", callback } });
        }

        /// <inheritdoc />
        public void NavigateVesselStoredOrdersReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // No-payload report call for VesselStoredOrdersReportView.
            NavigateToView("Common", "VesselStoredOrdersReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateViewAttachmentsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary goes to ViewAttachmentsDialogView unchanged.
            NavigateToView("Common", "ViewAttachmentsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewLinkedServiceRequisitionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // The typed parameter goes whole to ViewLinkedServiceRequisitionDialogView.
            NavigateToView("Common", "ViewLinkedServiceRequisitionDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewSpareImageView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // The PMSNavigationParameter goes whole to ViewSpareImageView.
            NavigateToView("Common", "ViewSpareImageView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewVOIRatingDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // Opens the view registered as ViewVOIRatingDetailsView.
            NavigateToView("Common", "ViewVOIRatingDetailsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVoyageLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback, string vesselId, object parentId, bool isFormSeaPassage, bool recordContainingSearchText, bool isAdvancePortPlanning, EvraTo.Framework.Common.Services.INavigationContext navigationContext2)
        {
            // Shares the SelectetalteFenChange, ParentId, RecordContainingSearchText and
            // ParentNavigationContext keys with NavigatePFVoyageLookup; the vessel id takes the
            // place of the company id, and the sea-passage and port-planning flags are added as
            // boxed bools.
            NavigateToView("Common", "VoyageLookupView", navigationContext, new Dictionary<string, object> { { "SelectetalteFenChange", callback }, { "VesselId", vesselId }, { "ParentId", parentId }, { "IsFormSeaPassage", isFormSeaPassage }, { "RecordContainingSearchText", recordContainingSearchText }, { "IsAdvancePortPlanning", isAdvancePortPlanning }, { "ParentNavigationContext", navigationContext2 } });
        }

        /// <inheritdoc />
        public void NavigationAddEditHazard(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.RiskAssessmentParameters parameter)
        {
            // The RiskAssessmentParameters object goes to AddEditHazardNavigationView.
            NavigateToView("Common", "AddEditHazardNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void ReportFleetTreeDialogNavigate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback, object jsonParameters, object value2)
        {
            // Passes the callback, the JSON parameters and the extra value as three separate
            // arguments after the context, so the receiver gets them by position in that order.
            NavigateToView("Common", "ReportFleetTreeDialogView", navigationContext, callback, jsonParameters, value2);
        }

        /// <inheritdoc />
        public void SeaRoutesWeatherDetailNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.SeaRoutesWeatherFeatures seaRoutesWeatherFeatures, double top, double left)
        {
            // The two doubles are boxed under Top and Left next to the weather features object.
            NavigateToView("Common", "SeaRoutesWeatherDetailView", navigationContext, new Dictionary<string, object> { { "SeaRoutesWeather", seaRoutesWeatherFeatures }, { "Top", top }, { "Left", left } });
        }

        /// <inheritdoc />
        public void UploadCloudDocuments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> files, string matchedId, EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory documentCategory, object fileType)
        {
            // Writes eight keys. CrewId, VesselId, CmpId and CoyId are set to null explicitly, so
            // they exist with null values rather than being missing, and the document category
            // enum goes in unconverted under Category.
            NavigateToView("Common", "UploadCloudDocuments", navigationContext, new Dictionary<string, object> { { "Files", files }, { "MatchedId", matchedId }, { "Category", documentCategory }, { "FileType", fileType }, { "CrewId", null }, { "VesselId", null }, { "CmpId", null }, { "CoyId", null } });
        }

        /// <inheritdoc />
        public void VesselConsolidatedARInvoiceDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Opens the view registered as VesselConsARInvoiceMainDialogView with the caller's
            // dictionary.
            NavigateToView("Common", "VesselConsARInvoiceMainDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void VesselNavigationAuthorizeContractSupplier(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary goes to AuthorizeContractSupplierView unchanged.
            NavigateToView("Common", "AuthorizeContractSupplierView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void VesselOrderCreateInvoiceManually(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary goes to VesselOrderCreateInvoiceManuallyView unchanged.
            NavigateToView("Common", "VesselOrderCreateInvoiceManuallyView", navigationContext, parameter);
        }

        /// <summary>
        /// The navigation values a stored link carries as JSON (its quotes may come escaped), keyed as the
        /// opened view models read them, whole numbers as int as the view models cast them; null when there are none.
        /// </summary>
        private static Dictionary<string, object> ParametersOf(string json)
        {
            // Null, empty or whitespace-only text stops here, before any parsing, so the caller
            // gets null rather than an empty dictionary.
            if (string.IsNullOrWhiteSpace(json))
            {
                return null;
            }

            // Only Json.NET's own exceptions are caught below; any other exception thrown while
            // parsing or converting reaches the navigating caller.
            try
            {
                // Turns every backslash-quote pair into a plain quote before parsing, so
                // {\"VesselId\":\"V1\"} parses as {"VesselId":"V1"}. The replacement runs over the
                // whole text, so a value holding an escaped quote of its own, such as "a\"b",
                // loses its escape and the text fails to parse. Json.NET stores JSON integers as
                // long, decimals as double and nested objects or arrays as JToken values; the
                // literal null makes values null.
                var values = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(json.Replace("\\\"", "\""));
                // Narrows each long that fits in int to int and leaves every other value as it is,
                // so {"Count":3,"Big":5000000000,"Rate":1.5} gives Count as int 3, Big as long
                // 5000000000 and Rate as double 1.5; a null result from JSON null passes out as
                // null through the ?. operator.
                return values?.ToDictionary(v => v.Key, v => v.Value is long number && number >= int.MinValue && number <= int.MaxValue ? (int)number : v.Value);
            }
            catch (Newtonsoft.Json.JsonException)
            {
                // A parse failure, such as malformed text or a JSON array where an object is
                // expected, gives null, the same result as empty input, so a bad stored link leads
                // to null parameters rather than an exception.
                return null;
            }
        }
    }
}
