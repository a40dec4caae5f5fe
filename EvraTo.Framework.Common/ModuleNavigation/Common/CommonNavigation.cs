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
        public void AddEditRechargeLinesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, bool flag, object value)
        {
            NavigateToView("Common", "AddEditRechargeLinesDialogView", navigationContext, new Dictionary<string, object> { { "RechargeCompanyCode", text }, { "RechargeCompanyType", text2 }, { "AllowRecharge", flag }, { "CustomerCompany", value } });
        }

        /// <inheritdoc />
        public void AuxiliaryListLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary auxiliary, string text, object value, object value2, bool flag = default)
        {
            NavigateToView("Common", "AuxiliaryListLookupView", navigationContext, new Dictionary<string, object> { { "AuxName", auxiliary }, { "AccountingCompanyId", text }, { "CurrentTextSearch", value }, { "ParentId", value2 }, { "ExcludeDeletedCompanyServices", flag } });
        }

        /// <inheritdoc />
        public void CancelServiceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items, System.Delegate callback)
        {
            NavigateToView("Common", "CancelServiceDialogView", navigationContext, new Dictionary<string, object>(items ?? new Dictionary<string, object>()) { ["RefreshList"] = callback });
        }

        /// <inheritdoc />
        public void CloseServiceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items, System.Delegate callback)
        {
            NavigateToView("Common", "CloseServiceDialogView", navigationContext, new Dictionary<string, object>(items ?? new Dictionary<string, object>()) { ["RefreshList"] = callback });
        }

        /// <inheritdoc />
        public void CommonNavigationMapCompanyPorts(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string companyId, System.Delegate callback)
        {
            NavigateToView("Common", "MapPortsView", navigationContext, companyId, callback);
        }

        /// <inheritdoc />
        public void CompanyMaintainerInvEmailCompanyView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.CompanyDetails companyDetails)
        {
            NavigateToView("Common", "InvEmailCompanyView", navigationContext, companyDetails);
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateAddEditBankDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items, object value)
        {
            NavigateToView("Common", "BankDetailsCommonAddEditNavigationView", navigationContext, new Dictionary<string, object>(items ?? new Dictionary<string, object>()) { ["Action"] = value });
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateAddEditContactView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, System.Delegate callback)
        {
            NavigateToView("Common", "CompanyMaintainerCommonAddEditContactsView", navigationContext, new Dictionary<string, object> { { "CcoId", value }, { "CmpId", text }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateAssociateSupplierView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "CompanyMaintainerCommonAssociatedNewSupplierView", navigationContext, value);
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateBankDetailsChangeHistoryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            NavigateToView("Common", "ChangeHistoryView", navigationContext, new Dictionary<string, object> { { "CompanyId", value }, { "CompanyBankDetailId", value2 } });
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateBankDetailsIbanView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback, bool flag = default)
        {
            NavigateToView("Common", "BankDetailsIBanView", navigationContext, new Dictionary<string, object> { { "Iban", text }, { "Action", callback }, { "isNavigationFromAdd", flag } });
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateCommodityView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "CompanyMaintainerCommonAddEditCommoditiesView", navigationContext, value);
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateContractView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "CompanyMaintainerCommonAddEditContractsView", navigationContext, value);
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateCurrencyView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "CompanyMaintainerCommonAddEditCurrenciesView", navigationContext, value);
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateServiceView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "CompanyMaintainerCommonAddEditServiceView", navigationContext, value);
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateViewBankDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "BankDetailsCommonAddEditNavigationView", navigationContext, items);
        }

        /// <inheritdoc />
        public void CrewingHOBGroupVesselLookupViewNavigate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Action<object> callback)
        {
            NavigateToView("Common", "CrewHOBGroupAdvanceVesselLookupControlView", navigationContext, new Dictionary<string, object> { { "SearchText", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void CrewingUserVesselLookupViewNavigate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Action<object> callback, bool flag)
        {
            NavigateToView("Common", "CrewUserVesselLookupView", navigationContext, new Dictionary<string, object> { { "SearchText", value }, { "Action", callback }, { "IsFilterTpaVessels", flag } });
        }

        /// <inheritdoc />
        public void EntityARInvoiceMainDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, object value2 = default)
        {
            NavigateToView("Common", "EntityARInvoiceMainDialogView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyId", text }, { "VoucherNo", value }, { "InvoiceHeaderId", value2 } });
        }

        /// <inheritdoc />
        public void EntityInvoiceCreateMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Accounts.EntityInvoiceHeader entityInvoiceHeader)
        {
            NavigateToView("Common", "EntityInvoiceCreateMemoDialogView", navigationContext, entityInvoiceHeader);
        }

        /// <inheritdoc />
        public void EntityInvoiceMainDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text = default, object value2 = default)
        {
            NavigateToView("Common", "EntityInvoiceMainDialogView", navigationContext, text == null && value2 == null && (value is string || value is Dictionary<string, object>) ? value : new Dictionary<string, object> { { "AccountingCompanyId", value }, { "VoucherNo", text }, { "InvoiceHeaderId", value2 } });
        }

        /// <inheritdoc />
        public void FinanceBatchDetailDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "FinanceBatchDetailDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void FixedAssetProjectLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            NavigateToView("Common", "FixedAssetProjectLookupView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyId", text }, { "CurrentTextSearch", value } });
        }

        /// <inheritdoc />
        public void GeneralParameterValueMultiSelectDialogNavigate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, string text, System.Delegate callback, object value3)
        {
            NavigateToView("Common", "GeneralParameterValueMultiSelectDialogView", navigationContext, new Dictionary<string, object> { { "SelectedParameterName", value }, { "SelectedId", value2 }, { "ReportId", text }, { "Action", callback }, { "MappedIds", value3 } });
        }

        /// <inheritdoc />
        public void InvoiceMainDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3 = default, bool flag = default, bool flag2 = default, object value = default, bool flag3 = default, object value2 = default, bool fromSearch = default)
        {
            var values = new Dictionary<string, object> { { "AccountingCompanyId", text }, { "VoucherNo", text2 }, { "InvoiceHeaderId", text3 }, { "AllowToCreateOrReplyToMemo", flag }, { "IsForEntityAccountingCompany", flag2 }, { "ShowVchat", flag3 } };
            if (value is bool)
            {
                values["IsPostFixture"] = value;
            }

            if (value2 != null)
            {
                values["AwaitingApprovalInvoiceType"] = value2;
            }

            NavigateToView("Common", "InvoiceMainDialogView", navigationContext, values);
        }

        /// <inheritdoc />
        public void InvoicingViewInvoiceOrderDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, bool flag)
        {
            NavigateToView("Common", "InvoiceOrderDetailsView", navigationContext, new Dictionary<string, object> { { "InvoiceId", value }, { "IsPurchaseOrder", flag } });
        }

        /// <inheritdoc />
        public void NavigatToVesselLocationMapView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "VesselLocationMapView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateAccountCodeLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "AccountCodeLookupDialog", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateAccountLibraryCodeLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback)
        {
            NavigateToView("Common", "AccountLibraryLookupView", navigationContext, new Dictionary<string, object> { { "SelectedAccountCodeChange", callback } });
        }

        /// <inheritdoc />
        public void NavigateAccountingCompanyLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback)
        {
            NavigateToView("Common", "AccountingCompanyLookupView", navigationContext, new Dictionary<string, object> { { "SelectedAccountingCompanyChange", callback } });
        }

        /// <inheritdoc />
        public void NavigateAddAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters parameter, System.Collections.Generic.IEnumerable<string> items, string text, object value)
        {
            NavigateToView("Common", "AddAttachmentsNavigationView", navigationContext, new Dictionary<string, object> { { "Parameters", parameter }, { "FilesToUpload", items == null ? null : new List<string>(items) }, { "ParentNavigationIdKey", text }, { "DocumentId", value } });
        }

        /// <inheritdoc />
        public void NavigateAddEditAlertMaintainerQuestionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.InspectionMaintainerNavigationParameter parameter)
        {
            NavigateToView("Common", "AddEditAlertMaintainerQuestionView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditAlertMaintainerUserDefinedListView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.InspectionMaintainerNavigationParameter parameter)
        {
            NavigateToView("Common", "AddEditAlertMaintainerUserDefinedListView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditDocument(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "CompanyMaintainerAttachmentAddDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateAddEditQuestionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.InspectionMaintainerNavigationParameter parameter)
        {
            NavigateToView("Common", "AddEditQuestionView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditUserDefinedListView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.InspectionMaintainerNavigationParameter parameter)
        {
            NavigateToView("Common", "AddEditUserDefinedListView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddInventoryLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            NavigateToView("PlannedMaintenance", "AddInventoryLocationView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "ParentId", value } });
        }

        /// <inheritdoc />
        public void NavigateAddInvoiceOrderLineTaxDeliveryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "AddInvoiceOrderLineTaxOrDeliveryView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateAddLink(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters parameter, object value, string text, object value2, object value3)
        {
            NavigateToView("Common", "AddLinkNavigationView", navigationContext, new Dictionary<string, object> { { "Parameters", parameter }, { "ParentNavigationIdKey", value }, { "DocumentId", text }, { "ChildItemNavigationIdKey", value2 }, { "SelectedDocument", value3 } });
        }

        /// <inheritdoc />
        public void NavigateAddPortCallActivityAgainstInspectionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "AddPortCallActivityAgainstInspectionView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddPortCallView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "AddPortCallView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddSupportingDocument(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "POSupportingDocNavigationView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateAdjustInventoryStock(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.AdjustInventoryStockParameter parameter)
        {
            NavigateToView("Common", "CommonAdjustInventoryStockView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAllPostingAccountCodeLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback)
        {
            NavigateToView("Common", "AllPostingAccountCodeLookupView", navigationContext, new Dictionary<string, object> { { "SelectedAccountCodeChange", callback } });
        }

        /// <inheritdoc />
        public void NavigateAlphanumericTaxCodeLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback)
        {
            NavigateToView("Common", "AlphanumericTaxCodeLookupViewModel", navigationContext, new Dictionary<string, object> { { "SelectedItem", callback } });
        }

        /// <inheritdoc />
        public void NavigateAuthorisationOrderTrackDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "AuthorisationOrderTrackingView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateBankDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            NavigateToView("Common", "BankDetailDialogView", navigationContext, new Dictionary<string, object> { { "SupplierId", text }, { "SupplierName", text2 } });
        }

        /// <inheritdoc />
        public void NavigateBotTemplateUploadStatusDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("Common", "BotTemplateUploadStatusDialogView", navigationContext, new Dictionary<string, object> { { "FnlTypeId", text } });
        }

        /// <inheritdoc />
        public void NavigateCategoryLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool? flag, int? number, System.Action<object> callback)
        {
            NavigateToView("Common", "TOMCategoryLookupView", navigationContext, new Dictionary<string, object> { { "IsActive", flag }, { "CategoryLevel", number }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateChartDetailAccountLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, System.Action<object> callback)
        {
            NavigateToView("Common", "ChartDetailAccountLookupView", navigationContext, new Dictionary<string, object> { { "Request", value }, { "ListnerToken", text }, { "SelectedAccountChangeAction", callback } });
        }

        /// <inheritdoc />
        public void NavigateClientMappingDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback)
        {
            NavigateToView("Common", "CompanyClientsMappingDialogView", navigationContext, new Dictionary<string, object> { { "CompanyId", text }, { "ActionAfterSave", callback } });
        }

        /// <inheritdoc />
        public void NavigateCloseDefectWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value)
        {
            NavigateToView("Common", "CloseDefectWorkOrderDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "DefectWorkOrderId", text2 }, { "ParentId", value } });
        }

        /// <inheritdoc />
        public void NavigateCommonAddCrewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "CommonAddCrewDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCommonAssignedStakeholderDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameterPayload)
        {
            NavigateToView("Common", "CommonAssignedStakeholderDialogView", navigationContext, parameterPayload);
        }

        /// <inheritdoc />
        public void NavigateCommonAttachmentsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "CommonAttachmentsDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateCommonLinkCertificateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "CommonLinkCertificateDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCommonLinkFindingWizardView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "CommonLinkFindingWizardView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateCommonLinkJobMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "CommonLinkJobMaintainerDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCommonLinkSpare(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value, System.Collections.Generic.List<string> items, bool isStorePartLink = default)
        {
            NavigateToView("Common", "CommonLinkSpareView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "ComponentId", text2 }, { "ParentId", value }, { "PartListKey", items }, { "IsStoreKey", isStorePartLink }, { "IsMapSpareKey", false } });
        }

        /// <inheritdoc />
        public void NavigateCommonMapUserDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "CommonMapUserDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCommonVesselLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "CommonVesselLookupView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateCommonVesselMappingDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "CommonVesselMappingDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCompanyChildMappingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "CompanyChildMappingView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateCompanyLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "CompanyLookupView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateComparisonInvoiceReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Common", "ComparisonInvoiceReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateCreateEntityMemo(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CreateEntityMemoNavigationParameter parameter)
        {
            NavigateToView("Common", "CreateEntityMemoView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCreateMemo(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CreateMemoParameter parameter)
        {
            NavigateToView("Common", "CreateMemoView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCreateOrderMemoView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CreateMemoParameter parameter)
        {
            NavigateToView("Common", "CreateOrderMemoView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCrewExpenseAllVesselLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool flag, System.Action<object> callback)
        {
            NavigateToView("Common", "CrewExpenseAllVesselLookupView", navigationContext, new Dictionary<string, object> { { "CheckForVesselCoy", flag }, { "SelectedVessel", callback } });
        }

        /// <inheritdoc />
        public void NavigateCrewLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Crew.CrewSearchRequest crewSearchRequest)
        {
            NavigateToView("Common", "CrewLookupView", navigationContext, crewSearchRequest);
        }

        /// <inheritdoc />
        public void NavigateCrewTeamHierarchyDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "CrewTeamHierarchyDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateDesignerLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "DesignerLookupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateDisputedInvoiceReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Common", "DisputedInvoiceReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateDocumentHistoryRequest(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "DocumentRequestHistoryView", navigationContext, new Dictionary<string, object> { { "DocumentId", value } });
        }

        /// <inheritdoc />
        public void NavigateDuplicateSpareDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "DuplicateSpareDetailView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateEmailDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Collections.Generic.List<string> items)
        {
            NavigateToView("Common", "EmailDialogView", navigationContext, new Dictionary<string, object> { { "EmailSubject", text }, { "AttachmentPath", items } });
        }

        /// <inheritdoc />
        public void NavigateEntPurchaseBasket(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "EntPurchasebasketView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntStockAddToPurchaseBasket(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "EntStockAddToPurchaseBasketDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntityAdditionalDocumentsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("Common", "EntityAdditionalDocumentsDialogView", navigationContext, new Dictionary<string, object> { { "InhId", text } });
        }

        /// <inheritdoc />
        public void NavigateEntityOrderCreateInvoiceManually(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items = null)
        {
            NavigateToView("Common", "EntityOrderCreateInvoiceManuallyView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntityPOAddEditRecoveryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "EntityPOAddEditRecoveryDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntityPOEditRechargeDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "EntityPOEditRechargeDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntityRecoveryLinesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2 = default)
        {
            NavigateToView("Common", "EntityRecoveryLinesDialogView", navigationContext, new Dictionary<string, object> { { "IndId", value }, { "Details", value2 } });
        }

        /// <inheritdoc />
        public void NavigateEntityServiceLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "EntityServiceLookupView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateGenericScheduleTaskAddThirdPartyDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            NavigateToView("Common", "GenericScheduleTaskAddThirdPartyStaffDialogView", navigationContext, callback);
        }

        /// <inheritdoc />
        public void NavigateGlobalSearch(string text, string text2, EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool flag, bool flag2, string text3)
        {
            NavigateToModuleView(text, text2, ParametersOf(text3));
        }

        /// <inheritdoc />
        public void NavigateHDMCrewLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            NavigateToView("Common", "HDMCrewLookupView", navigationContext, new Dictionary<string, object> { { "SharedObject", value }, { "ParentId", value2 } });
        }

        /// <inheritdoc />
        public void NavigateHazOccLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.DateTime dateTime, string text2)
        {
            NavigateToView("Common", "HazOccLookupView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "FromDate", dateTime }, { "ReportId", text2 } });
        }

        /// <inheritdoc />
        public void NavigateHazOcsToExportToPdfAndExcelView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Collections.Generic.List<EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes> items, System.Delegate callback)
        {
            NavigateToView("Common", "HazOcsExportPdfAndExcelView", navigationContext, new Dictionary<string, object> { { "Title", text }, { "ReportTypeList", items }, { "ActionToBePerformed", callback } });
        }

        /// <inheritdoc />
        public void NavigateHierarchyExplorer(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "HierarchyExplorerView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateHierarchySystemArea(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "HierarchySystemAreaView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateImageEditorDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, UploadImageParameter parameter)
        {
            NavigateToView("Common", "ImageEditorDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateInspectionRefNoLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "InspectionRefNoLookupView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateInvoiceComparator(object value)
        {
            NavigateToView("Invoicing", "InvoiceCamparatorView", value);
        }

        /// <inheritdoc />
        public void NavigateJsaLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("Common", "JSALookupView", navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateLinkCompanyContactDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "LinkCompanyContactDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateLinkDrillsAndCampaignsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "LinkDrillsAndCampaignsDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateLinkGenericSparesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "LinkGenericSparesDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateLinkHazoccDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "LinkHazoccNavigationView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateLinkJSADialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            NavigateToView("Common", "LinkVesselJSADialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateLinkLandingPortDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            NavigateToView("Common", "CommonLinkLandingPortDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateLinkVesselDefectsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "LinkVesselDefectView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateLinkVesselRequisitionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "LinkVesselRequisitionDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateLinkWorkOrderHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "LinkWorkOrderHistoryNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateLinkWorkOrderHistoryNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "LinkWorkOrderHistoryNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateLinkWorkOrdersDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "LinkWorkOrdersDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateLinkedComponentDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "LinkedComponentDetailsDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateLinkedVesselDefectsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "LinkedVesselDefectsView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateLinkedVesselRequisitionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "LinkedVesselRequisitionView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateMakerLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "MakerLookupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMapComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value, System.Collections.Generic.List<string> items, bool flag, bool flag2, bool flag3, bool flag4, string text3, bool flag5)
        {
            NavigateToView("Common", "CommonMapComponentView", navigationContext, new object[] { value, text3, text, null, null, text2, items, flag3, flag2, flag4, flag, flag5 });
        }

        /// <inheritdoc />
        public void NavigateMapGenericRanksDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "GenericMapRanksDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateMapQuestionsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.InspectionMaintainerNavigationParameter parameter)
        {
            NavigateToView("Common", "MapQuestionView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMapRiskAssessmentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.RiskAssessmentParameters parameter)
        {
            NavigateToView("Common", "MapRiskAssessmentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMapSparesDailogue(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "CommonMapSpareNavigationView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateMapSparesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, string text2, System.Collections.Generic.List<object> items)
        {
            NavigateToView("Common", "MapSparesDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "ParentId", value }, { "ComponentId", text2 }, { "PartListKey", items } });
        }

        /// <inheritdoc />
        public void NavigateMarineProjectLookupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "MarineProjectLookupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMarineRankLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Action<object> callback)
        {
            NavigateToView("Common", "MarineRankLookupView", navigationContext, new Dictionary<string, object> { { "SearchText", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateMexpHrsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            NavigateToView("Common", "MexpHrsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMocLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "MocLookupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateModelLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "ModelLookupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMultipleFleetSelectionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("Common", "MultipleFleetSelectDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateOilGradeTypeListView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Collections.Generic.List<string> items, bool flag)
        {
            NavigateToView("Common", "OilGradeTypeListingNavigationView", navigationContext, value, items, flag);
        }

        /// <inheritdoc />
        public void NavigateOilGradeTypeLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Common", "OilGradeTypeLookupView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateOnBoardCrewLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, bool flag)
        {
            NavigateToView("Common", "OnBoardCrewLookupView", navigationContext, new Dictionary<string, object> { { "SharedObject", value }, { "ParentId", value2 }, { "IsCrewTeamsStructureApplicable", flag } });
        }

        /// <inheritdoc />
        public void NavigateOrderSearch(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value = default)
        {
            NavigateToView("Common", "OrderSearchView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateOutstandingDeliveryInformationReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Common", "OutstandingDeliveryInformationReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateOutstandingOrderByAccountReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Common", "OutstandingOrderByAccountReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigatePFVoyageLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback, string text, object value, bool flag, EvraTo.Framework.Common.Services.INavigationContext navigationContext2)
        {
            NavigateToView("Common", "PFVoyageLookupView", navigationContext, new Dictionary<string, object> { { "SelectetalteFenChange", callback }, { "CoyId", text }, { "ParentId", value }, { "RecordContainingSearchText", flag }, { "ParentNavigationContext", navigationContext2 } });
        }

        /// <inheritdoc />
        public void NavigateParentAccountingCompanyLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback)
        {
            NavigateToView("Common", "ParentAccountingCompanyLookupView", navigationContext, new Dictionary<string, object> { { "SelectedItem", callback } });
        }

        /// <inheritdoc />
        public void NavigatePayrollClientVesselLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, bool flag, System.Action<object> callback)
        {
            NavigateToView("Common", "PayrollClientVesselLookupView", navigationContext, new Dictionary<string, object> { { "ClientId", text }, { "CheckTimesheetApplicableFlag", flag }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigatePreviewDocument(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "CompanyMaintainerDocumentPreviewDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateRankLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Action<object> callback)
        {
            NavigateToView("Common", "RankLookupView", navigationContext, new Dictionary<string, object> { { "SearchText", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateRelatedAccountingCompanyLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, bool flag)
        {
            NavigateToView("Common", "RelatedAccountingCompanyLookupView", navigationContext, new Dictionary<string, object> { { "Action", value }, { "AccountingCompanyId", text }, { "IsExcludeSelectedAccountingCompany", flag } });
        }

        /// <inheritdoc />
        public void NavigateRelatedCompanyLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "RelatedCompanyLookupView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateReportCrewMultiSelectDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback, object value, string text)
        {
            NavigateToView("Common", "ReportCrewMultiSelectDialogView", navigationContext, new Dictionary<string, object> { { "Action", callback }, { "SelectedCrews", value }, { "ReportId", text } });
        }

        /// <inheritdoc />
        public void NavigateReportCrewSingleSelectDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback, object value)
        {
            NavigateToView("Common", "ReportCrewSingleSelectDialogView", navigationContext, new Dictionary<string, object> { { "Action", callback }, { "SelectedItem", value } });
        }

        /// <inheritdoc />
        public void NavigateResetTemporaryPinDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "ResetTemporaryPinNavigationView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateSearchLocationDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "SearchLocationDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateShipyardCompanyLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "YardLookupView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateSiteLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Action<object> callback)
        {
            NavigateToView("Common", "SiteLookupView", navigationContext, new Dictionary<string, object> { { "SearchText", text }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateSupplierVesselDeliveryFeedback(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "SupplierVesselDeliveryFeedbackNavigationView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateSystemAreaComponentTreeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "SystemAreaComponentTreeView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateTOMSystemAreaLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback)
        {
            NavigateToView("Common", "TOMSystemAreaLookupView", navigationContext, new Dictionary<string, object> { { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateTechnicalVesselLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "TechnicalVesselLookupView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToAddAttachmentGuidanceDocDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineDocumentMaintainerNavigationParameter parameter)
        {
            NavigateToView("Common", "AddAttachmentGuidanceDocDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddCrewAdministrationSupplierView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.Delegate callback)
        {
            NavigateToView("Common", "AddCrewAdministrationSupplierView", navigationContext, new Dictionary<string, object> { { "Parameters", value }, { "CompanyId", value2 }, { "SaveAction", callback } });
        }

        /// <inheritdoc />
        public void NavigateToAddDisputeMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Crew.CrewNavParam parameter)
        {
            NavigateToView("Common", "AddDisputeMemoDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditGuidanceDocumentLinkDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineDocumentMaintainerNavigationParameter parameter)
        {
            NavigateToView("Common", "AddEditGuidanceDocumentLinksDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditMaintainerAdditionalHazardDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            NavigateToView("Common", "AddEditMaintainerAdditionalHazardDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditManageDiscountsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback, bool flag)
        {
            NavigateToView("Common", "AddEditManageCommonDiscountsDialogView", navigationContext, new Dictionary<string, object> { { "DiscountDetail", value }, { "ActionDetail", callback }, { "IsAdd", flag } });
        }

        /// <inheritdoc />
        public void NavigateToAddEditStaff(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "CommonAddEditStaffDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAddEditSurveyServicesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            NavigateToView("Common", "AddEditSurveyAndServicesDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditTorvalixJobApproversView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter parameter)
        {
            NavigateToView("Common", "AddEditTorvalixJobApproversView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddFurterControlMeasureView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.RiskAssessmentParameters parameter)
        {
            NavigateToView("Common", "AddFurtherControlMeasureView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddLinkGuidanceDocDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineDocumentMaintainerNavigationParameter parameter)
        {
            NavigateToView("Common", "AddLinkGuidanceDocDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddMaintainerEPermitsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            NavigateToView("Common", "LinkMaintainerEPermitsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddMaintainerFcmDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            NavigateToView("Common", "AddMaintainerFcmDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddNewLandingBasketItemView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LandingBasketNavigationParameter parameter)
        {
            NavigateToView("Common", "AddNewLandingBasketItemView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddStakeholderDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "StakeholderDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddToLandingBasketView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LandingBasketNavigationParameter parameter)
        {
            NavigateToView("Common", "AddToLandingBasketView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAllocateSpareView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("Common", "AllocateSpareView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAllocatedSpareDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("Common", "AllocatedSpareDetailView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCIIWithCorrectionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            NavigateToView("Common", "CIIWithCorrectionDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCommonAddPortCallActivityDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "CommonAddPortCallActivityView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCommonAttachSupplierNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "CommonAttachSupplierNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCommonMapLandingItemWizardView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "CommonMapLandingItemWizardView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCommonMappedLandingFormItemDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "CommonMappedLandingFormItemView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCommonPostponeToNextPortCallDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "CommonPostponeToNextPortCallView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCommonSearchSpareView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("Common", "CommonSearchSparePartView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToComponentAdvanceLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.ComponentLookupNavigationParameter parameter)
        {
            NavigateToView("Common", "ComponentLookupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCopyAgentDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "CopyAgentDetailView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDefectRequiredSparesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "DefectRequiredSparesView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToDefectWorkOrdersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "DefectWorkOrdersView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDocManSubFolderMissingRolesAlertDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            NavigateToView("Common", "DocManSubFolderMissingRolesAlertDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDocumentHierarchyExplorerDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "DocumentHierarchyExplorerDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToDocumentHierarchyExplorerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "DocumentHierarchyExplorerDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToDocumentPreviewView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "DocumentPreviewView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToDynamicReportListingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "DynamicReportListingView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToDynamicReportParametersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "DynamicReportParametersView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToEntityOrderSearchDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items = default)
        {
            NavigateToView("Common", "EntityOrderSearchNavigationView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToEntityPOOrderLookupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "EntityPOOrderLookupView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToExportToPdfAndExcelView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Collections.Generic.List<EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes> items, System.Delegate callback)
        {
            NavigateToView("Common", "ExportToPdfAndExcelView", navigationContext, new Dictionary<string, object> { { "Title", text }, { "ReportTypeList", items }, { "ActionToBePerformed", callback } });
        }

        /// <inheritdoc />
        public void NavigateToGetWorkingListTypeFromUserView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "GetWorkingListTypeFromUserView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToInsuranceClaimLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Action<object> callback)
        {
            NavigateToView("Common", "InsuranceClaimLookupView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "ActionToBePerformed", callback } });
        }

        /// <inheritdoc />
        public void NavigateToJsaLibraryTaskBreakdownDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.JsaTaskBreakdownNavigationParameters parameter)
        {
            NavigateToView("Common", "JsaLibraryTaskBreakdownDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLandingBasketView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LandingBasketNavigationParameter parameter)
        {
            NavigateToView("Common", "LandingBasketDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkCertificateDocument(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CertificateDocumentNavigationParameter parameter)
        {
            NavigateToView("Common", "LinkCertificateDocumentDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkEFormDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LinkEFormNavigationParameter parameter)
        {
            NavigateToView("Common", "LinkEFormDialogViewModel", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkHSEAssessment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("Common", "LinkHseAssessmentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkInsuranceClaimDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LinkInsuranceClaimParameter parameter)
        {
            NavigateToView("Common", "LinkInsuranceClaimView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkOffHireDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LinkOffHireParameter parameter)
        {
            NavigateToView("Common", "LinkOffHireDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkSpareView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("Common", "LinkSpareNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkVesselEPermitView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LinkEPermitNavigationParameter parameter)
        {
            NavigateToView("Common", "LinkVesselEPermitView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkVesselRequisitionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LinkRequisitionParameter parameter)
        {
            NavigateToView("Common", "LinkVesselRequisitionDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMaintainerComponentLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "MaintainerComponentLookupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMakerDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("Common", "MakerDetailsNavigationView", navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateToMapAssociatedJobs(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "MapAssociatedJobView", navigationContext, System.Tuple.Create(items["ParentId"] as string, items["VesselId"] as string, items["VesselName"] as string));
        }

        /// <inheritdoc />
        public void NavigateToMapCompanyAccountPayableGroupDialogViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            NavigateToView("Common", "MapCompanyAccountPayableGroupDialogView", navigationContext, new Dictionary<string, object> { { "CompanyId", value }, { "ActionDetail", callback } });
        }

        /// <inheritdoc />
        public void NavigateToMapOdsGasLandedItemsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            NavigateToView("Common", "MapOdsGasLandedItemsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapRiskAssessmentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            NavigateToView("Common", "MapMaintainerRiskAssessmentsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapUnmapRolesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            NavigateToView("Common", "MapUnmapRolesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMaximiseVChat(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CreateChannelParameters parameter)
        {
            NavigateToView("Common", "VChatMaximiseView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToOrderDeliveriesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "OrderDeliveriesView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPayrollVesselLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Action<object> callback)
        {
            NavigateToView("Common", "PayrollAllVesselLookupView", navigationContext, new Dictionary<string, object> { { "SearchText", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateToPortAlertLogsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "PortServicesLogDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToPortCallAgentsDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            NavigateToView("Common", "PortCallAgentsDetailsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPortServicesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "PortServicesDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToRejectLandingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LandingBasketNavigationParameter parameter)
        {
            NavigateToView("Common", "RejectLandingView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSearchInventoryWithSerialNumberView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("Common", "SearchInventoryWithSerialNumberView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSelectedView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, bool flag, bool flag2, string text)
        {
            NavigateToModuleView(value as string, value2 as string, ParametersOf(text));
        }

        /// <inheritdoc />
        public void NavigateToUploadGuidanceDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineDocumentMaintainerNavigationParameter parameter)
        {
            NavigateToView("Common", "UploadGuidanceDocumentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToUploadPurchGuidanceDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineDocumentMaintainerNavigationParameter parameter)
        {
            NavigateToView("Common", "UploadPurchGuidanceDocumentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToVNotificationHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "VNotificationHistoryView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToVesselLookupForCraftDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "VesselLookupForCraftDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToVesselLookupForInsuranceView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Action<object> callback)
        {
            NavigateToView("Common", "VesselLookupForInsuranceView", navigationContext, new Dictionary<string, object> { { "CurrentTextSearch", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateToViewAccidentReportsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("Common", "ViewAccidentReportsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewManageDiscountsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "ViewManageDiscountsDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToYardDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            NavigateToView("Common", "YardDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateTypeLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Action<object> callback)
        {
            NavigateToView("Common", "TOMTypeLookupView", navigationContext, new Dictionary<string, object> { { "IsActive", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateUpdateJobDescriptionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("Common", "CommonUpdateJobDescriptionDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateUsageHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "CommonSparesUsageHistoryView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateVesselCompaniesLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback)
        {
            NavigateToView("Common", "VesselCompanyLookupView", navigationContext, callback);
        }

        /// <inheritdoc />
        public void NavigateVesselInspectionListReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "VesselInspectionListReportView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateVesselInspectionNeverDoneView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters parameter)
        {
            NavigateToView("Common", "VesselInspectionNeverDoneDetailView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "VesselLookupView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateVesselOperationalIndexDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "VesselOperationalIndexDetailView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselOperationalIndexDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "VesselOperationalIndexView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselOrderStatusReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Common", "VesselOrderStatusReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateVesselSentinelRatingDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard.SentinelDashboardNavigationParameter parameter)
        {
            NavigateToView("Common", "VesselSentinelRatingDetailView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselServiceLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Action<object> callback)
        {
            NavigateToView("Common", "VesselServiceLookupView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "selectedServiceChange", callback } });
        }

        /// <inheritdoc />
        public void NavigateVesselStoredOrdersReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Common", "VesselStoredOrdersReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateViewAttachmentsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "ViewAttachmentsDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateViewLinkedServiceRequisitionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "ViewLinkedServiceRequisitionDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewSpareImageView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("Common", "ViewSpareImageView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewVOIRatingDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("Common", "ViewVOIRatingDetailsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVoyageLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback, string text, object value, bool flag, bool flag2, bool flag3, EvraTo.Framework.Common.Services.INavigationContext navigationContext2)
        {
            NavigateToView("Common", "VoyageLookupView", navigationContext, new Dictionary<string, object> { { "SelectetalteFenChange", callback }, { "VesselId", text }, { "ParentId", value }, { "IsFormSeaPassage", flag }, { "RecordContainingSearchText", flag2 }, { "IsAdvancePortPlanning", flag3 }, { "ParentNavigationContext", navigationContext2 } });
        }

        /// <inheritdoc />
        public void NavigationAddEditHazard(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.RiskAssessmentParameters parameter)
        {
            NavigateToView("Common", "AddEditHazardNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void ReportFleetTreeDialogNavigate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback, object value, object value2)
        {
            NavigateToView("Common", "ReportFleetTreeDialogView", navigationContext, callback, value, value2);
        }

        /// <inheritdoc />
        public void SeaRoutesWeatherDetailNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.SeaRoutesWeatherFeatures seaRoutesWeatherFeatures, double doubleValue, double doubleValue2)
        {
            NavigateToView("Common", "SeaRoutesWeatherDetailView", navigationContext, new Dictionary<string, object> { { "SeaRoutesWeather", seaRoutesWeatherFeatures }, { "Top", doubleValue }, { "Left", doubleValue2 } });
        }

        /// <inheritdoc />
        public void UploadCloudDocuments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> items, string text, EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory documentCategory, object value)
        {
            NavigateToView("Common", "UploadCloudDocuments", navigationContext, new Dictionary<string, object> { { "Files", items }, { "MatchedId", text }, { "Category", documentCategory }, { "FileType", value }, { "CrewId", null }, { "VesselId", null }, { "CmpId", null }, { "CoyId", null } });
        }

        /// <inheritdoc />
        public void VesselConsolidatedARInvoiceDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "VesselConsARInvoiceMainDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void VesselNavigationAuthorizeContractSupplier(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "AuthorizeContractSupplierView", navigationContext, items);
        }

        /// <inheritdoc />
        public void VesselOrderCreateInvoiceManually(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "VesselOrderCreateInvoiceManuallyView", navigationContext, items);
        }

        /// <summary>
        /// The navigation values a stored link carries as JSON (its quotes may come escaped), keyed as the
        /// opened view models read them, whole numbers as int as the view models cast them; null when there are none.
        /// </summary>
        private static Dictionary<string, object> ParametersOf(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return null;
            }

            try
            {
                var values = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(json.Replace("\\\"", "\""));
                return values?.ToDictionary(v => v.Key, v => v.Value is long number && number >= int.MinValue && number <= int.MaxValue ? (int)number : v.Value);
            }
            catch (Newtonsoft.Json.JsonException)
            {
                return null;
            }
        }
    }
}
