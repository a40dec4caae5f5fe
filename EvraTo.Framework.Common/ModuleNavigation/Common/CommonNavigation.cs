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
            Navigate(nameof(AddEditRechargeLinesDialogView), navigationContext, new Dictionary<string, object> { { "RechargeCompanyCode", text }, { "RechargeCompanyType", text2 }, { "AllowRecharge", flag }, { "CustomerCompany", value } });
        }

        /// <inheritdoc />
        public void AuxiliaryListLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary auxiliary, string text, object value, object value2, bool flag = default)
        {
            Navigate(nameof(AuxiliaryListLookupView), navigationContext, new Dictionary<string, object> { { "AuxName", auxiliary }, { "AccountingCompanyId", text }, { "CurrentTextSearch", value }, { "ParentId", value2 }, { "ExcludeDeletedCompanyServices", flag } });
        }

        /// <inheritdoc />
        public void CancelServiceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items, System.Delegate callback)
        {
            Navigate(nameof(CancelServiceDialogView), navigationContext, new Dictionary<string, object>(items ?? new Dictionary<string, object>()) { ["RefreshList"] = callback });
        }

        /// <inheritdoc />
        public void CloseServiceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items, System.Delegate callback)
        {
            Navigate(nameof(CloseServiceDialogView), navigationContext, new Dictionary<string, object>(items ?? new Dictionary<string, object>()) { ["RefreshList"] = callback });
        }

        /// <inheritdoc />
        public void CommonNavigationMapCompanyPorts(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string companyId, System.Delegate callback)
        {
            Navigate("MapPortsView", navigationContext, companyId, callback);
        }

        /// <inheritdoc />
        public void CompanyMaintainerInvEmailCompanyView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.CompanyDetails companyDetails)
        {
            Navigate("InvEmailCompanyView", navigationContext, companyDetails);
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateAddEditBankDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items, object value)
        {
            Navigate(nameof(CompanyMaintainerNavigateAddEditBankDetailsView), navigationContext, new Dictionary<string, object>(items ?? new Dictionary<string, object>()) { ["Action"] = value });
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateAddEditContactView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, System.Delegate callback)
        {
            Navigate(nameof(CompanyMaintainerNavigateAddEditContactView), navigationContext, new Dictionary<string, object> { { "CcoId", value }, { "CmpId", text }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateAssociateSupplierView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate("CompanyMaintainerCommonAssociatedNewSupplierView", navigationContext, value);
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateBankDetailsChangeHistoryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            Navigate("ChangeHistoryView", navigationContext, new Dictionary<string, object> { { "CompanyId", value }, { "CompanyBankDetailId", value2 } });
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateBankDetailsIbanView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback, bool flag = default)
        {
            Navigate(nameof(CompanyMaintainerNavigateBankDetailsIbanView), navigationContext, new Dictionary<string, object> { { "Iban", text }, { "Action", callback }, { "isNavigationFromAdd", flag } });
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateCommodityView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate("CompanyMaintainerCommonAddEditCommoditiesView", navigationContext, value);
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateContractView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(CompanyMaintainerNavigateContractView), navigationContext, value);
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateCurrencyView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate("CompanyMaintainerCommonAddEditCurrenciesView", navigationContext, value);
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateServiceView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate("CompanyMaintainerCommonAddEditServiceView", navigationContext, value);
        }

        /// <inheritdoc />
        public void CompanyMaintainerNavigateViewBankDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("BankDetailsCommonAddEditNavigationView", navigationContext, items);
        }

        /// <inheritdoc />
        public void CrewingHOBGroupVesselLookupViewNavigate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Action<object> callback)
        {
            Navigate("CrewHOBGroupAdvanceVesselLookupControlView", navigationContext, new Dictionary<string, object> { { "SearchText", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void CrewingUserVesselLookupViewNavigate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Action<object> callback, bool flag)
        {
            Navigate("CrewUserVesselLookupView", navigationContext, new Dictionary<string, object> { { "SearchText", value }, { "Action", callback }, { "IsFilterTpaVessels", flag } });
        }

        /// <inheritdoc />
        public void EntityARInvoiceMainDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, object value2 = default)
        {
            Navigate(nameof(EntityARInvoiceMainDialogView), navigationContext, new Dictionary<string, object> { { "AccountingCompanyId", text }, { "VoucherNo", value }, { "InvoiceHeaderId", value2 } });
        }

        /// <inheritdoc />
        public void EntityInvoiceCreateMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Accounts.EntityInvoiceHeader entityInvoiceHeader)
        {
            Navigate(nameof(EntityInvoiceCreateMemoDialog), navigationContext, entityInvoiceHeader);
        }

        /// <inheritdoc />
        public void EntityInvoiceMainDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text = default, object value2 = default)
        {
            Navigate(nameof(EntityInvoiceMainDialogView), navigationContext, text == null && value2 == null && (value is string || value is Dictionary<string, object>) ? value : new Dictionary<string, object> { { "AccountingCompanyId", value }, { "VoucherNo", text }, { "InvoiceHeaderId", value2 } });
        }

        /// <inheritdoc />
        public void FinanceBatchDetailDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(FinanceBatchDetailDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void FixedAssetProjectLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            Navigate(nameof(FixedAssetProjectLookupView), navigationContext, new Dictionary<string, object> { { "AccountingCompanyId", text }, { "CurrentTextSearch", value } });
        }

        /// <inheritdoc />
        public void GeneralParameterValueMultiSelectDialogNavigate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, string text, System.Delegate callback, object value3)
        {
            Navigate(nameof(GeneralParameterValueMultiSelectDialogNavigate), navigationContext, new Dictionary<string, object> { { "SelectedParameterName", value }, { "SelectedId", value2 }, { "ReportId", text }, { "Action", callback }, { "MappedIds", value3 } });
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

            Navigate(nameof(InvoiceMainDialogView), navigationContext, values);
        }

        /// <inheritdoc />
        public void InvoicingViewInvoiceOrderDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, bool flag)
        {
            Navigate("InvoiceOrderDetailsView", navigationContext, new Dictionary<string, object> { { "InvoiceId", value }, { "IsPurchaseOrder", flag } });
        }

        /// <inheritdoc />
        public void NavigatToVesselLocationMapView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigatToVesselLocationMapView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateAccountCodeLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateAccountCodeLookup), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateAccountLibraryCodeLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback)
        {
            Navigate("AccountLibraryLookupView", navigationContext, new Dictionary<string, object> { { "SelectedAccountCodeChange", callback } });
        }

        /// <inheritdoc />
        public void NavigateAccountingCompanyLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback)
        {
            Navigate(nameof(NavigateAccountingCompanyLookup), navigationContext, new Dictionary<string, object> { { "SelectedAccountingCompanyChange", callback } });
        }

        /// <inheritdoc />
        public void NavigateAddAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters parameter, System.Collections.Generic.IEnumerable<string> items, string text, object value)
        {
            Navigate(nameof(NavigateAddAttachments), navigationContext, new Dictionary<string, object> { { "Parameters", parameter }, { "FilesToUpload", items == null ? null : new List<string>(items) }, { "ParentNavigationIdKey", text }, { "DocumentId", value } });
        }

        /// <inheritdoc />
        public void NavigateAddEditAlertMaintainerQuestionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.InspectionMaintainerNavigationParameter parameter)
        {
            Navigate(nameof(NavigateAddEditAlertMaintainerQuestionView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditAlertMaintainerUserDefinedListView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.InspectionMaintainerNavigationParameter parameter)
        {
            Navigate(nameof(NavigateAddEditAlertMaintainerUserDefinedListView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditDocument(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("CompanyMaintainerAttachmentAddDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateAddEditQuestionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.InspectionMaintainerNavigationParameter parameter)
        {
            Navigate(nameof(NavigateAddEditQuestionView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditUserDefinedListView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.InspectionMaintainerNavigationParameter parameter)
        {
            Navigate(nameof(NavigateAddEditUserDefinedListView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddInventoryLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            Navigate(nameof(NavigateAddInventoryLocation), navigationContext, text, value);
        }

        /// <inheritdoc />
        public void NavigateAddInvoiceOrderLineTaxDeliveryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateAddInvoiceOrderLineTaxDeliveryDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateAddLink(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters parameter, object value, string text, object value2, object value3)
        {
            Navigate(nameof(NavigateAddLink), navigationContext, new Dictionary<string, object> { { "Parameters", parameter }, { "ParentNavigationIdKey", value }, { "DocumentId", text }, { "ChildItemNavigationIdKey", value2 }, { "SelectedDocument", value3 } });
        }

        /// <inheritdoc />
        public void NavigateAddPortCallActivityAgainstInspectionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateAddPortCallActivityAgainstInspectionView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddPortCallView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateAddPortCallView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddSupportingDocument(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateAddSupportingDocument), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateAdjustInventoryStock(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.AdjustInventoryStockParameter parameter)
        {
            Navigate(nameof(NavigateAdjustInventoryStock), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAllPostingAccountCodeLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback)
        {
            Navigate(nameof(NavigateAllPostingAccountCodeLookup), navigationContext, new Dictionary<string, object> { { "SelectedAccountCodeChange", callback } });
        }

        /// <inheritdoc />
        public void NavigateAlphanumericTaxCodeLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback)
        {
            Navigate(nameof(NavigateAlphanumericTaxCodeLookup), navigationContext, new Dictionary<string, object> { { "SelectedItem", callback } });
        }

        /// <inheritdoc />
        public void NavigateAuthorisationOrderTrackDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateAuthorisationOrderTrackDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateBankDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            Navigate(nameof(NavigateBankDetailView), navigationContext, new Dictionary<string, object> { { "SupplierId", text }, { "SupplierName", text2 } });
        }

        /// <inheritdoc />
        public void NavigateBotTemplateUploadStatusDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(NavigateBotTemplateUploadStatusDialogView), navigationContext, new Dictionary<string, object> { { "FnlTypeId", text } });
        }

        /// <inheritdoc />
        public void NavigateCategoryLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool? flag, int? number, System.Action<object> callback)
        {
            Navigate(nameof(NavigateCategoryLookupView), navigationContext, new Dictionary<string, object> { { "IsActive", flag }, { "CategoryLevel", number }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateChartDetailAccountLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, System.Action<object> callback)
        {
            Navigate(nameof(NavigateChartDetailAccountLookup), navigationContext, new Dictionary<string, object> { { "Request", value }, { "ListnerToken", text }, { "SelectedAccountChangeAction", callback } });
        }

        /// <inheritdoc />
        public void NavigateClientMappingDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback)
        {
            Navigate("CompanyClientsMappingDialogView", navigationContext, new Dictionary<string, object> { { "CompanyId", text }, { "ActionAfterSave", callback } });
        }

        /// <inheritdoc />
        public void NavigateCloseDefectWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value)
        {
            Navigate(nameof(NavigateCloseDefectWorkOrder), navigationContext, text, text2, value);
        }

        /// <inheritdoc />
        public void NavigateCommonAddCrewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateCommonAddCrewDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCommonAssignedStakeholderDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameterPayload)
        {
            Navigate(nameof(NavigateCommonAssignedStakeholderDialog), navigationContext, parameterPayload);
        }

        /// <inheritdoc />
        public void NavigateCommonAttachmentsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateCommonAttachmentsDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateCommonLinkCertificateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateCommonLinkCertificateDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCommonLinkFindingWizardView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateCommonLinkFindingWizardView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateCommonLinkJobMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateCommonLinkJobMaintainerDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCommonLinkSpare(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value, System.Collections.Generic.List<string> items, bool isStorePartLink = default)
        {
            Navigate(nameof(NavigateCommonLinkSpare), navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "ComponentId", text2 }, { "ParentId", value }, { "PartListKey", items }, { "IsStoreKey", isStorePartLink }, { "IsMapSpareKey", false } });
        }

        /// <inheritdoc />
        public void NavigateCommonMapUserDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateCommonMapUserDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCommonVesselLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateCommonVesselLookup), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateCommonVesselMappingDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateCommonVesselMappingDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCompanyChildMappingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateCompanyChildMappingView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateCompanyLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateCompanyLookupView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateComparisonInvoiceReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateComparisonInvoiceReport), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateCreateEntityMemo(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CreateEntityMemoNavigationParameter parameter)
        {
            Navigate(nameof(NavigateCreateEntityMemo), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCreateMemo(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CreateMemoParameter parameter)
        {
            Navigate(nameof(NavigateCreateMemo), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCreateOrderMemoView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CreateMemoParameter parameter)
        {
            Navigate(nameof(NavigateCreateOrderMemoView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCrewExpenseAllVesselLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool flag, System.Action<object> callback)
        {
            Navigate(nameof(NavigateCrewExpenseAllVesselLookup), navigationContext, new Dictionary<string, object> { { "CheckForVesselCoy", flag }, { "SelectedVessel", callback } });
        }

        /// <inheritdoc />
        public void NavigateCrewLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Crew.CrewSearchRequest crewSearchRequest)
        {
            Navigate(nameof(NavigateCrewLookupView), navigationContext, crewSearchRequest);
        }

        /// <inheritdoc />
        public void NavigateCrewTeamHierarchyDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateCrewTeamHierarchyDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateDesignerLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateDesignerLookup), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateDisputedInvoiceReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateDisputedInvoiceReport), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateDocumentHistoryRequest(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateDocumentHistoryRequest), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateDuplicateSpareDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateDuplicateSpareDetail), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateEmailDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Collections.Generic.List<string> items)
        {
            Navigate(nameof(NavigateEmailDialog), navigationContext, new Dictionary<string, object> { { "EmailSubject", text }, { "AttachmentPath", items } });
        }

        /// <inheritdoc />
        public void NavigateEntPurchaseBasket(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateEntPurchaseBasket), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntStockAddToPurchaseBasket(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateEntStockAddToPurchaseBasket), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntityAdditionalDocumentsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(NavigateEntityAdditionalDocumentsDialogView), navigationContext, new Dictionary<string, object> { { "InhId", text } });
        }

        /// <inheritdoc />
        public void NavigateEntityOrderCreateInvoiceManually(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items = null)
        {
            Navigate(nameof(NavigateEntityOrderCreateInvoiceManually), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntityPOAddEditRecoveryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateEntityPOAddEditRecoveryDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntityPOEditRechargeDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateEntityPOEditRechargeDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntityRecoveryLinesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2 = default)
        {
            Navigate(nameof(NavigateEntityRecoveryLinesView), navigationContext, new Dictionary<string, object> { { "IndId", value }, { "Details", value2 } });
        }

        /// <inheritdoc />
        public void NavigateEntityServiceLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateEntityServiceLookupView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateGenericScheduleTaskAddThirdPartyDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            Navigate(nameof(NavigateGenericScheduleTaskAddThirdPartyDialog), navigationContext, callback);
        }

        /// <inheritdoc />
        public void NavigateGlobalSearch(string text, string text2, EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool flag, bool flag2, string text3)
        {
            NavigateToModuleView(text, text2, ParametersOf(text3));
        }

        /// <inheritdoc />
        public void NavigateHDMCrewLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            Navigate(nameof(NavigateHDMCrewLookupView), navigationContext, new Dictionary<string, object> { { "SharedObject", value }, { "ParentId", value2 } });
        }

        /// <inheritdoc />
        public void NavigateHazOccLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.DateTime dateTime, string text2)
        {
            Navigate(nameof(NavigateHazOccLookup), navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "FromDate", dateTime }, { "ReportId", text2 } });
        }

        /// <inheritdoc />
        public void NavigateHazOcsToExportToPdfAndExcelView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Collections.Generic.List<EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes> items, System.Delegate callback)
        {
            Navigate("HazOcsExportPdfAndExcelView", navigationContext, new Dictionary<string, object> { { "Title", text }, { "ReportTypeList", items }, { "ActionToBePerformed", callback } });
        }

        /// <inheritdoc />
        public void NavigateHierarchyExplorer(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateHierarchyExplorer), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateHierarchySystemArea(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateHierarchySystemArea), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateImageEditorDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, UploadImageParameter parameter)
        {
            Navigate(nameof(NavigateImageEditorDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateInspectionRefNoLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateInspectionRefNoLookup), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateInvoiceComparator(object value)
        {
            Navigate(nameof(NavigateInvoiceComparator), value);
        }

        /// <inheritdoc />
        public void NavigateJsaLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(NavigateJsaLookup), navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateLinkCompanyContactDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateLinkCompanyContactDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateLinkDrillsAndCampaignsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateLinkDrillsAndCampaignsDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateLinkGenericSparesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateLinkGenericSparesDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateLinkHazoccDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateLinkHazoccDialogView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateLinkJSADialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            Navigate(nameof(NavigateLinkJSADialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateLinkLandingPortDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            Navigate(nameof(NavigateLinkLandingPortDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateLinkVesselDefectsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateLinkVesselDefectsDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateLinkVesselRequisitionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateLinkVesselRequisitionDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateLinkWorkOrderHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateLinkWorkOrderHistoryDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateLinkWorkOrderHistoryNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateLinkWorkOrderHistoryNavigationView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateLinkWorkOrdersDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateLinkWorkOrdersDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateLinkedComponentDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateLinkedComponentDetailsDialogView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateLinkedVesselDefectsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateLinkedVesselDefectsDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateLinkedVesselRequisitionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateLinkedVesselRequisitionDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateMakerLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateMakerLookup), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMapComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value, System.Collections.Generic.List<string> items, bool flag, bool flag2, bool flag3, bool flag4, string text3, bool flag5)
        {
            Navigate(nameof(NavigateMapComponent), navigationContext, text, text2, value, items, flag, flag2, flag3, flag4, text3, flag5);
        }

        /// <inheritdoc />
        public void NavigateMapGenericRanksDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateMapGenericRanksDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateMapQuestionsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.InspectionMaintainerNavigationParameter parameter)
        {
            Navigate(nameof(NavigateMapQuestionsView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMapRiskAssessmentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.RiskAssessmentParameters parameter)
        {
            Navigate(nameof(NavigateMapRiskAssessmentView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMapSparesDailogue(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate("CommonMapSpareNavigationView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateMapSparesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, string text2, System.Collections.Generic.List<object> items)
        {
            Navigate(nameof(NavigateMapSparesDialog), navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "ParentId", value }, { "ComponentId", text2 }, { "PartListKey", items } });
        }

        /// <inheritdoc />
        public void NavigateMarineProjectLookupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateMarineProjectLookupDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMarineRankLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Action<object> callback)
        {
            Navigate(nameof(NavigateMarineRankLookupView), navigationContext, value, callback);
        }

        /// <inheritdoc />
        public void NavigateMexpHrsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            Navigate(nameof(NavigateMexpHrsView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMocLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateMocLookup), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateModelLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateModelLookup), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMultipleFleetSelectionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateMultipleFleetSelectionDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateOilGradeTypeListView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Collections.Generic.List<string> items, bool flag)
        {
            Navigate(nameof(NavigateOilGradeTypeListView), navigationContext, value, items, flag);
        }

        /// <inheritdoc />
        public void NavigateOilGradeTypeLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateOilGradeTypeLookup), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateOnBoardCrewLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, bool flag)
        {
            Navigate(nameof(NavigateOnBoardCrewLookupView), navigationContext, new Dictionary<string, object> { { "SharedObject", value }, { "ParentId", value2 }, { "IsCrewTeamsStructureApplicable", flag } });
        }

        /// <inheritdoc />
        public void NavigateOrderSearch(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value = default)
        {
            Navigate(nameof(NavigateOrderSearch), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateOutstandingDeliveryInformationReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateOutstandingDeliveryInformationReport), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateOutstandingOrderByAccountReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateOutstandingOrderByAccountReport), navigationContext);
        }

        /// <inheritdoc />
        public void NavigatePFVoyageLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback, string text, object value, bool flag, EvraTo.Framework.Common.Services.INavigationContext navigationContext2)
        {
            Navigate(nameof(NavigatePFVoyageLookup), navigationContext, new Dictionary<string, object> { { "SelectetalteFenChange", callback }, { "CoyId", text }, { "ParentId", value }, { "RecordContainingSearchText", flag }, { "ParentNavigationContext", navigationContext2 } });
        }

        /// <inheritdoc />
        public void NavigateParentAccountingCompanyLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback)
        {
            Navigate(nameof(NavigateParentAccountingCompanyLookup), navigationContext, new Dictionary<string, object> { { "SelectedItem", callback } });
        }

        /// <inheritdoc />
        public void NavigatePayrollClientVesselLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, bool flag, System.Action<object> callback)
        {
            Navigate(nameof(NavigatePayrollClientVesselLookupView), navigationContext, new Dictionary<string, object> { { "ClientId", text }, { "CheckTimesheetApplicableFlag", flag }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigatePreviewDocument(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigatePreviewDocument), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateRankLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Action<object> callback)
        {
            Navigate(nameof(NavigateRankLookupView), navigationContext, new Dictionary<string, object> { { "SearchText", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateRelatedAccountingCompanyLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, bool flag)
        {
            Navigate(nameof(NavigateRelatedAccountingCompanyLookup), navigationContext, new Dictionary<string, object> { { "Action", value }, { "AccountingCompanyId", text }, { "IsExcludeSelectedAccountingCompany", flag } });
        }

        /// <inheritdoc />
        public void NavigateRelatedCompanyLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateRelatedCompanyLookupView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateReportCrewMultiSelectDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback, object value, string text)
        {
            Navigate(nameof(NavigateReportCrewMultiSelectDialog), navigationContext, new Dictionary<string, object> { { "Action", callback }, { "SelectedCrews", value }, { "ReportId", text } });
        }

        /// <inheritdoc />
        public void NavigateReportCrewSingleSelectDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback, object value)
        {
            Navigate(nameof(NavigateReportCrewSingleSelectDialog), navigationContext, new Dictionary<string, object> { { "Action", callback }, { "SelectedItem", value } });
        }

        /// <inheritdoc />
        public void NavigateResetTemporaryPinDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateResetTemporaryPinDialogView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateSearchLocationDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateSearchLocationDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateShipyardCompanyLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateShipyardCompanyLookupView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateSiteLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Action<object> callback)
        {
            Navigate(nameof(NavigateSiteLookupView), navigationContext, new Dictionary<string, object> { { "SearchText", text }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateSupplierVesselDeliveryFeedback(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateSupplierVesselDeliveryFeedback), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateSystemAreaComponentTreeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateSystemAreaComponentTreeView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateTOMSystemAreaLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback)
        {
            Navigate(nameof(NavigateTOMSystemAreaLookupView), navigationContext, new Dictionary<string, object> { { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateTechnicalVesselLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateTechnicalVesselLookup), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToAddAttachmentGuidanceDocDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineDocumentMaintainerNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToAddAttachmentGuidanceDocDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddCrewAdministrationSupplierView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.Delegate callback)
        {
            Navigate(nameof(NavigateToAddCrewAdministrationSupplierView), navigationContext, new Dictionary<string, object> { { "Parameters", value }, { "CompanyId", value2 }, { "SaveAction", callback } });
        }

        /// <inheritdoc />
        public void NavigateToAddDisputeMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Crew.CrewNavParam parameter)
        {
            Navigate(nameof(NavigateToAddDisputeMemoDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditGuidanceDocumentLinkDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineDocumentMaintainerNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditGuidanceDocumentLinkDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditMaintainerAdditionalHazardDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditMaintainerAdditionalHazardDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditManageDiscountsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback, bool flag)
        {
            Navigate(nameof(NavigateToAddEditManageDiscountsDialogView), navigationContext, new Dictionary<string, object> { { "DiscountDetail", value }, { "ActionDetail", callback }, { "IsAdd", flag } });
        }

        /// <inheritdoc />
        public void NavigateToAddEditStaff(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToAddEditStaff), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAddEditSurveyServicesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditSurveyServicesDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditTorvalixJobApproversView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditTorvalixJobApproversView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddFurterControlMeasureView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.RiskAssessmentParameters parameter)
        {
            Navigate("AddFurtherControlMeasureView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddLinkGuidanceDocDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineDocumentMaintainerNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToAddLinkGuidanceDocDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddMaintainerEPermitsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate("LinkMaintainerEPermitsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddMaintainerFcmDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateToAddMaintainerFcmDetailsDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddNewLandingBasketItemView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LandingBasketNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToAddNewLandingBasketItemView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddStakeholderDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate("StakeholderDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddToLandingBasketView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LandingBasketNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToAddToLandingBasketView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAllocateSpareView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToAllocateSpareView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAllocatedSpareDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToAllocatedSpareDetailView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCIIWithCorrectionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            Navigate(nameof(NavigateToCIIWithCorrectionDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCommonAddPortCallActivityDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToCommonAddPortCallActivityDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCommonAttachSupplierNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToCommonAttachSupplierNavigationView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCommonMapLandingItemWizardView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToCommonMapLandingItemWizardView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCommonMappedLandingFormItemDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToCommonMappedLandingFormItemDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCommonPostponeToNextPortCallDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToCommonPostponeToNextPortCallDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCommonSearchSpareView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToCommonSearchSpareView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToComponentAdvanceLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.ComponentLookupNavigationParameter parameter)
        {
            Navigate("ComponentLookupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCopyAgentDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToCopyAgentDetailView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDefectRequiredSparesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToDefectRequiredSparesView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToDefectWorkOrdersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToDefectWorkOrdersView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDocManSubFolderMissingRolesAlertDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateToDocManSubFolderMissingRolesAlertDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDocumentHierarchyExplorerDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToDocumentHierarchyExplorerDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToDocumentHierarchyExplorerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToDocumentHierarchyExplorerDialogView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToDocumentPreviewView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToDocumentPreviewView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToDynamicReportListingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToDynamicReportListingView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToDynamicReportParametersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToDynamicReportParametersView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToEntityOrderSearchDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items = default)
        {
            Navigate(nameof(NavigateToEntityOrderSearchDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToEntityPOOrderLookupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToEntityPOOrderLookupDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToExportToPdfAndExcelView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Collections.Generic.List<EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes> items, System.Delegate callback)
        {
            Navigate(nameof(NavigateToExportToPdfAndExcelView), navigationContext, new Dictionary<string, object> { { "Title", text }, { "ReportTypeList", items }, { "ActionToBePerformed", callback } });
        }

        /// <inheritdoc />
        public void NavigateToGetWorkingListTypeFromUserView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToGetWorkingListTypeFromUserView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToInsuranceClaimLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Action<object> callback)
        {
            Navigate(nameof(NavigateToInsuranceClaimLookup), navigationContext, text, callback);
        }

        /// <inheritdoc />
        public void NavigateToJsaLibraryTaskBreakdownDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.JsaTaskBreakdownNavigationParameters parameter)
        {
            Navigate(nameof(NavigateToJsaLibraryTaskBreakdownDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLandingBasketView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LandingBasketNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToLandingBasketView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkCertificateDocument(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CertificateDocumentNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToLinkCertificateDocument), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkEFormDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LinkEFormNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToLinkEFormDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkHSEAssessment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToLinkHSEAssessment), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkInsuranceClaimDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LinkInsuranceClaimParameter parameter)
        {
            Navigate(nameof(NavigateToLinkInsuranceClaimDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkOffHireDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LinkOffHireParameter parameter)
        {
            Navigate(nameof(NavigateToLinkOffHireDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkSpareView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToLinkSpareView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkVesselEPermitView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LinkEPermitNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToLinkVesselEPermitView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkVesselRequisitionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LinkRequisitionParameter parameter)
        {
            Navigate(nameof(NavigateToLinkVesselRequisitionDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMaintainerComponentLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToMaintainerComponentLookup), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMakerDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(NavigateToMakerDetailsView), navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateToMapAssociatedJobs(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToMapAssociatedJobs), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToMapCompanyAccountPayableGroupDialogViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            Navigate(nameof(NavigateToMapCompanyAccountPayableGroupDialogViewModel), navigationContext, value, callback);
        }

        /// <inheritdoc />
        public void NavigateToMapOdsGasLandedItemsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            Navigate(nameof(NavigateToMapOdsGasLandedItemsView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapRiskAssessmentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateToMapRiskAssessmentDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapUnmapRolesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateToMapUnmapRolesDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMaximiseVChat(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CreateChannelParameters parameter)
        {
            Navigate(nameof(NavigateToMaximiseVChat), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToOrderDeliveriesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToOrderDeliveriesView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPayrollVesselLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Action<object> callback)
        {
            Navigate(nameof(NavigateToPayrollVesselLookupView), navigationContext, new Dictionary<string, object> { { "SearchText", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateToPortAlertLogsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("PortServicesLogDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToPortCallAgentsDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            Navigate(nameof(NavigateToPortCallAgentsDetails), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPortServicesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToPortServicesDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToRejectLandingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LandingBasketNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToRejectLandingView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSearchInventoryWithSerialNumberView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToSearchInventoryWithSerialNumberView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSelectedView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, bool flag, bool flag2, string text)
        {
            NavigateToModuleView(value as string, value2 as string, ParametersOf(text));
        }

        /// <inheritdoc />
        public void NavigateToUploadGuidanceDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineDocumentMaintainerNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToUploadGuidanceDocumentView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToUploadPurchGuidanceDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineDocumentMaintainerNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToUploadPurchGuidanceDocumentView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToVNotificationHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToVNotificationHistoryDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToVesselLookupForCraftDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToVesselLookupForCraftDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToVesselLookupForInsuranceView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Action<object> callback)
        {
            Navigate(nameof(NavigateToVesselLookupForInsuranceView), navigationContext, new Dictionary<string, object> { { "CurrentTextSearch", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateToViewAccidentReportsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToViewAccidentReportsDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewManageDiscountsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToViewManageDiscountsDialogView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToYardDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateToYardDetailsDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateTypeLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Action<object> callback)
        {
            Navigate("TOMTypeLookupView", navigationContext, new Dictionary<string, object> { { "IsActive", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateUpdateJobDescriptionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateUpdateJobDescriptionDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateUsageHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateUsageHistory), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateVesselCompaniesLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback)
        {
            Navigate("VesselCompanyLookupView", navigationContext, callback);
        }

        /// <inheritdoc />
        public void NavigateVesselInspectionListReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateVesselInspectionListReport), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateVesselInspectionNeverDoneView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters parameter)
        {
            Navigate(nameof(NavigateVesselInspectionNeverDoneView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateVesselLookup), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateVesselOperationalIndexDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate("VesselOperationalIndexDetailView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselOperationalIndexDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateVesselOperationalIndexDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselOrderStatusReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateVesselOrderStatusReport), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateVesselSentinelRatingDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard.SentinelDashboardNavigationParameter parameter)
        {
            Navigate(nameof(NavigateVesselSentinelRatingDetailView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselServiceLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Action<object> callback)
        {
            Navigate(nameof(NavigateVesselServiceLookupView), navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "selectedServiceChange", callback } });
        }

        /// <inheritdoc />
        public void NavigateVesselStoredOrdersReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateVesselStoredOrdersReport), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateViewAttachmentsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateViewAttachmentsDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateViewLinkedServiceRequisitionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateViewLinkedServiceRequisitionDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewSpareImageView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateViewSpareImageView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewVOIRatingDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(NavigateViewVOIRatingDetailsDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVoyageLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback, string text, object value, bool flag, bool flag2, bool flag3, EvraTo.Framework.Common.Services.INavigationContext navigationContext2)
        {
            Navigate(nameof(NavigateVoyageLookup), navigationContext, new Dictionary<string, object> { { "SelectetalteFenChange", callback }, { "VesselId", text }, { "ParentId", value }, { "IsFormSeaPassage", flag }, { "RecordContainingSearchText", flag2 }, { "IsAdvancePortPlanning", flag3 }, { "ParentNavigationContext", navigationContext2 } });
        }

        /// <inheritdoc />
        public void NavigationAddEditHazard(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.RiskAssessmentParameters parameter)
        {
            Navigate(nameof(NavigationAddEditHazard), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void ReportFleetTreeDialogNavigate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback, object value, object value2)
        {
            Navigate(nameof(ReportFleetTreeDialogNavigate), navigationContext, callback, value, value2);
        }

        /// <inheritdoc />
        public void SeaRoutesWeatherDetailNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.SeaRoutesWeatherFeatures seaRoutesWeatherFeatures, double doubleValue, double doubleValue2)
        {
            Navigate(nameof(SeaRoutesWeatherDetailNavigation), navigationContext, new Dictionary<string, object> { { "SeaRoutesWeather", seaRoutesWeatherFeatures }, { "Top", doubleValue }, { "Left", doubleValue2 } });
        }

        /// <inheritdoc />
        public void UploadCloudDocuments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> items, string text, EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory documentCategory, object value)
        {
            Navigate(nameof(UploadCloudDocuments), navigationContext, new Dictionary<string, object> { { "Files", items }, { "MatchedId", text }, { "Category", documentCategory }, { "FileType", value }, { "CrewId", null }, { "VesselId", null }, { "CmpId", null }, { "CoyId", null } });
        }

        /// <inheritdoc />
        public void VesselConsolidatedARInvoiceDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("VesselConsARInvoiceMainDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void VesselNavigationAuthorizeContractSupplier(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(VesselNavigationAuthorizeContractSupplier), navigationContext, items);
        }

        /// <inheritdoc />
        public void VesselOrderCreateInvoiceManually(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(VesselOrderCreateInvoiceManually), navigationContext, items);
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
