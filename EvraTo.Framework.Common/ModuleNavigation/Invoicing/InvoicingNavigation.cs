/*
 * Maps each call of the Invoicing area's navigation interface onto one NavigateToView call of the
 * base class, naming the area "Invoicing" and a view. Most methods pack their arguments into a new
 * Dictionary<string, object>. The target view must read those keys under exactly these spellings,
 * because the default string comparer is case-sensitive. Some methods instead forward a dictionary
 * or object the caller built, and the start views pass no navigation context at all. The methods
 * keep no state of their own, and only the invoice management method builds its dictionary
 * conditionally.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.Invoicing
{
    /// <summary>
    /// The navigation of the Invoicing area: each method opens the registered view its name stands for, or the view it names
    /// where the method name and the view name differ.
    /// </summary>
    public class InvoicingNavigation : BaseModuleNavigation, IInvoicingNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public InvoicingNavigation(IModuleService moduleService)
            : base("Invoicing", moduleService)
        {
        }

        /// <inheritdoc />
        public void AddEditRecoveryLinesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedDetailLineId, object recoveryLines, object chartHeaderId, object coyId, object invoiceCurrencyId, string description, object amount, object customerCompany)
        {
            // Packs the dialog's inputs into a new dictionary with eight keys. Two keys come from
            // Common.Constants, so sender and view share one key string, and the rest are
            // literals. Every key is present even when its value is null.
            NavigateToView("Invoicing", "AddEditRecoveryLinesDialogView", navigationContext, new Dictionary<string, object> { { "SelectedDetailLineId", selectedDetailLineId }, { Common.Constants.RecoveryLines, recoveryLines }, { "ChartHeaderId", chartHeaderId }, { "CoyId", coyId }, { Common.Constants.InvoiceCurrencyId, invoiceCurrencyId }, { "Description", description }, { "Amount", amount }, { "CustomerCompany", customerCompany } });
        }

        /// <inheritdoc />
        public void AgentAdvancesLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string currencyId, System.Delegate callback, object invoiceLookupRequest, object selectedAdvances)
        {
            // The callback is stored under "ActionForAddingAgents", not under its parameter name,
            // so the lookup view must read that key to reach it. It travels as a plain
            // System.Delegate, so its signature is not checked here.
            NavigateToView("Invoicing", "AgentAdvancesLookupView", navigationContext, new Dictionary<string, object> { { "CurrencyId", currencyId }, { "ActionForAddingAgents", callback }, { "InvoiceLookupRequest", invoiceLookupRequest }, { "SelectedAdvances", selectedAdvances } });
        }

        /// <inheritdoc />
        public void EntityAddEditRechargeLinesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string rechargeCompanyCode, string rechargeCompanyType, bool allowRecharge, string customerCompany)
        {
            // allowRecharge is a bool and is boxed into the dictionary, so the view gets a copy of
            // the value. Changing it on the view side does not reach the caller.
            NavigateToView("Invoicing", "EntityAddEditRechargeLinesDialogView", navigationContext, new Dictionary<string, object> { { "RechargeCompanyCode", rechargeCompanyCode }, { "RechargeCompanyType", rechargeCompanyType }, { "AllowRecharge", allowRecharge }, { "CustomerCompany", customerCompany } });
        }

        /// <inheritdoc />
        public void EntityAddEditRecoveryLinesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedDetailLineId, object recoveryLines, object chartHeaderId, object coyId, object invoiceCurrencyId, object coyCurrencyId, string description, object amount, object customerCompany, System.Delegate callback, object hasRecoveryLines, object crewSpecificAccountType, object lineDetails)
        {
            // The widest call in this class, with thirteen keys, three of them from
            // Common.Constants. The callback goes under "Action" and lineDetails under
            // "LineDetails". NavigateSeafarerRecoveriesDialog uses the same two key names.
            NavigateToView("Invoicing", "EntityAddEditRecoveryLinesDialogView", navigationContext, new Dictionary<string, object> { { "SelectedDetailLineId", selectedDetailLineId }, { Common.Constants.RecoveryLines, recoveryLines }, { "ChartHeaderId", chartHeaderId }, { "CoyId", coyId }, { Common.Constants.InvoiceCurrencyId, invoiceCurrencyId }, { Common.Constants.CoyCurrencyId, coyCurrencyId }, { "Description", description }, { "Amount", amount }, { "CustomerCompany", customerCompany }, { "Action", callback }, { "HasRecoveryLines", hasRecoveryLines }, { "CrewSpecificAccountType", crewSpecificAccountType }, { "LineDetails", lineDetails } });
        }

        /// <inheritdoc />
        public void EntityAllocateAccountDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object coyId, object voucherNumber, object invoiceNumber, object invoiceApprovalStatus, object invoiceSourceType)
        {
            // The approval status is turned into its string form with ?.ToString(). The view
            // receives either a string or, for a null status, a null value under a key that is
            // still present. NavigateAllocateAccount does the same, while the edit methods pass
            // the status unchanged.
            NavigateToView("Invoicing", "EntityAllocateAccountDialogView", navigationContext, new Dictionary<string, object> { { "CoyId", coyId }, { "VoucherNumber", voucherNumber }, { "InvoiceNumber", invoiceNumber }, { "InvoiceApprovalStatus", invoiceApprovalStatus?.ToString() }, { "InvoiceSourceType", invoiceSourceType } });
        }

        /// <inheritdoc />
        public void EntityDisputeNonPOInvoiceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedInvoiceDetail, bool isDisputeResolved, string entityCompanyName, string invoiceTitle, System.Delegate callback)
        {
            // InvoicingNavigateDisputeInvoice hands its values to NavigateToView one by one. This
            // entity variant wraps them in a dictionary keyed by name instead, with the callback
            // under "Action".
            NavigateToView("Invoicing", "EntityDisputeNonPOInvoiceDialogView", navigationContext, new Dictionary<string, object> { { "SelectedInvoiceDetail", selectedInvoiceDetail }, { "IsDisputeResolved", isDisputeResolved }, { "EntityCompanyName", entityCompanyName }, { "InvoiceTitle", invoiceTitle }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void EntityInvoicingApproveInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object status, object invoices, int usersMaxLimitForAuthInvoice, int usersMaxLimitForAuthCreditNote)
        {
            // The method name differs from the view it opens. The two limit keys start with a
            // lower-case letter, unlike the other keys here, and the dictionary compares keys
            // case-sensitively. For example, a lookup of "UsersMaxLimitForAuthInvoice" would not
            // find the value.
            NavigateToView("Invoicing", "EntityApproveInvoiceDialogView", navigationContext, new Dictionary<string, object> { { "Status", status }, { "Invoices", invoices }, { "usersMaxLimitForAuthInvoice", usersMaxLimitForAuthInvoice }, { "usersMaxLimitForAuthCreditNote", usersMaxLimitForAuthCreditNote } });
        }

        /// <inheritdoc />
        public void EntityInvoicingNavigateChangeRouting(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectInvoicesForChangeRouting)
        {
            // The selection is passed on as it is, not wrapped in a dictionary. Its shape is
            // whatever the caller built, and the change-routing dialog receives that object
            // directly.
            NavigateToView("Invoicing", "EntityChangeRoutingDialogView", navigationContext, selectInvoicesForChangeRouting);
        }

        /// <inheritdoc />
        public void EntityInvoicingNavigateEditInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object coyId, object voucherNumber, object invoiceNumber, object invoiceApprovalStatus, bool isCopyToCreditNote, bool isInvoiceCreatedInInvoiceApproval)
        {
            // Opens the same dialog as EntityInvoicingNavigateRegisterInvoice, and the two calls
            // differ only in the keys they send. This one sends the invoice identity (company,
            // voucher and invoice number), the status and two flags, while the register call sends
            // only Title.
            NavigateToView("Invoicing", "EntityAddEditNonPOInvoiceDialogView", navigationContext, new Dictionary<string, object> { { "CoyId", coyId }, { "VoucherNumber", voucherNumber }, { "InvoiceNumber", invoiceNumber }, { "InvoiceApprovalStatus", invoiceApprovalStatus }, { "IsCopyToCreditNote", isCopyToCreditNote }, { "IsInvoiceCreatedInInvoiceApproval", isInvoiceCreatedInInvoiceApproval } });
        }

        /// <inheritdoc />
        public void EntityInvoicingNavigateRegisterInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string title, object value = default)
        {
            // Only the title is sent, so this dictionary holds no CoyId, VoucherNumber or
            // InvoiceNumber key for the dialog to read.
            NavigateToView("Invoicing", "EntityAddEditNonPOInvoiceDialogView", navigationContext, new Dictionary<string, object> { { "Title", title } });
        }

        /// <inheritdoc />
        public void EntityInvoicingViewInvoiceOrderDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object invoiceId)
        {
            // A single-key dictionary. The method name speaks of order detail, but the view opened
            // is EntityInvoiceOrderDialogView.
            NavigateToView("Invoicing", "EntityInvoiceOrderDialogView", navigationContext, new Dictionary<string, object> { { "InvoiceId", invoiceId } });
        }

        /// <inheritdoc />
        public void EntityReplaceAccountCodesDialogViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary is handed on as it is, so its keys are set by the caller.
            // The view and the caller hold the same instance, so entries the view changes are
            // visible to the caller.
            NavigateToView("Invoicing", "EntityReplaceAccountCodesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void EntityUnmatchedViewOrderDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Same pass-through as the method above: no keys are added or checked here.
            NavigateToView("Invoicing", "EntityUnmatchedViewOrderDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void InvoicingApproveInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // EntityInvoicingApproveInvoice builds its own keys, but this approval call takes a
            // ready-made dictionary from the caller.
            NavigateToView("Invoicing", "ApproveInvoiceDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void InvoicingApproveInvoiceForNonPO(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object status, object invoices)
        {
            // Sends only Status and Invoices, without the two limit keys that the entity approval
            // call adds.
            NavigateToView("Invoicing", "ApproveInvoiceForNonPOOpexDialogView", navigationContext, new Dictionary<string, object> { { "Status", status }, { "Invoices", invoices } });
        }

        /// <inheritdoc />
        public void InvoicingNavigateChangeRouting(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object invoices)
        {
            // The invoices object is passed on unchanged, in the same way
            // EntityInvoicingNavigateChangeRouting passes its selection.
            NavigateToView("Invoicing", "ChangeRoutingDialogView", navigationContext, invoices);
        }

        /// <inheritdoc />
        public void InvoicingNavigateDisputeInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object invoiceToDispute, bool isDisputeResolved, string vesselName, string title, bool isEntity, System.Delegate callback)
        {
            // The only call in this class that hands its values to NavigateToView one by one after
            // the context instead of in one object. They go in the same order as this method's
            // parameters, and the view name here has no View suffix.
            NavigateToView("Invoicing", "DisputeNonPOInvoice", navigationContext, invoiceToDispute, isDisputeResolved, vesselName, title, isEntity, callback);
        }

        /// <inheritdoc />
        public void InvoicingNavigateEditInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object coyId, object voucherNumber, object invoiceNumber, object invoiceApprovalStatus, bool isCopyToCreditNote, object isCalledForEntityInvoiceManagement, object isInvoiceCreatedInInvoiceApproval, object ettId = default, bool normalToMultiInvTypeChangeNonPO = default)
        {
            // Sends nine keys, and "EttId" and "NormalToMultiInvTypeChangeNonPO" are always added.
            // Left out, they hold null and false. The flag key is the string
            // IsCalledForEntitynvoiceManagement, the same string InvoicingNavigateRegisterInvoice
            // uses.
            NavigateToView("Invoicing", "EditNonPOInvoiceDialogView", navigationContext, new Dictionary<string, object> { { "CoyId", coyId }, { "VoucherNumber", voucherNumber }, { "InvoiceNumber", invoiceNumber }, { "InvoiceApprovalStatus", invoiceApprovalStatus }, { "IsCopyToCreditNote", isCopyToCreditNote }, { "IsCalledForEntitynvoiceManagement", isCalledForEntityInvoiceManagement }, { "IsInvoiceCreatedInInvoiceApproval", isInvoiceCreatedInInvoiceApproval }, { "EttId", ettId }, { "NormalToMultiInvTypeChangeNonPO", normalToMultiInvTypeChangeNonPO } });
        }

        /// <inheritdoc />
        public void InvoicingNavigateEntityInvoiceManagement(System.Collections.Generic.Dictionary<string, object> parameter = default)
        {
            // No navigation context is passed. With the default argument the parameter is null and
            // is handed on as null.
            NavigateToView("Invoicing", "EntityInvoiceManagementMainView", parameter);
        }

        /// <inheritdoc />
        public void InvoicingNavigateInvoiceManagement(object vesselDetails, object invoice, object invoiceApprovalStatus, bool showAgedInvoices, bool showAllDepartments, EvraTo.DataServices.Shared.Enumerations.Accounts.AwaitingApprovalInvoiceTypeEnum awaitingApprovalInvoiceTypeEnum = default, object treeSelection = default)
        {
            // These five keys are always present. The two checks below add optional keys only when
            // the caller gave a value, so a missing setting shows up as a missing key rather than
            // a key holding a default.
            var values = new Dictionary<string, object> { { "VesselDetails", vesselDetails }, { "Invoice", invoice }, { "InvoiceApprovalStatus", invoiceApprovalStatus }, { "ShowAgedInvoices", showAgedInvoices }, { "ShowAllDepartments", showAllDepartments } };
            // The default of the enum is its zero value. For example, calling with the enum left
            // out gives five keys, while passing any other member adds AwaitingInvoiceApprovalType
            // as a sixth.
            if (awaitingApprovalInvoiceTypeEnum != default)
            {
                // The indexer is used rather than Add. The key cannot already be present here, so
                // both behave alike, but the indexer would overwrite instead of throwing.
                values["AwaitingInvoiceApprovalType"] = awaitingApprovalInvoiceTypeEnum;
            }

            // A null tree selection leaves the key out. With both optional values given, the
            // dictionary holds seven keys.
            if (treeSelection != null)
            {
                values["TreeSelection"] = treeSelection;
            }

            // Unlike the dialog methods, no navigation context is passed here, only the area, the
            // view name and the built dictionary.
            NavigateToView("Invoicing", "VesselInvoiceManagementMainView", values);
        }

        /// <inheritdoc />
        public void InvoicingNavigateInvoiceManagement(object vesselDetails, object invoice, object invoiceApprovalStatus, bool showAgedInvoices, bool showAllDepartments, object treeSelection, EvraTo.DataServices.Shared.Enumerations.Accounts.AwaitingApprovalInvoiceTypeEnum awaitingApprovalInvoiceTypeEnum = default)
        {
            // Swaps treeSelection and the enum into the order of the first overload and forwards,
            // so both overloads build the same dictionary. treeSelection is typed object and
            // cannot convert implicitly to the enum, so this call binds to the other overload
            // rather than to itself.
            InvoicingNavigateInvoiceManagement(vesselDetails, invoice, invoiceApprovalStatus, showAgedInvoices, showAllDepartments, awaitingApprovalInvoiceTypeEnum, treeSelection);
        }

        /// <inheritdoc />
        public void InvoicingNavigateInvoiceSearch()
        {
            // A start view opened with neither context nor parameters.
            NavigateToView("Invoicing", "InvoiceSearchView");
        }

        /// <inheritdoc />
        public void InvoicingNavigateRegisterInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string title, bool isCalledForEntityInvoiceManagement = default, object value = default, bool isMultiInvoiceNonPo = default)
        {
            // Sends three keys. The two flags are bools, so when left out they are sent as false
            // rather than omitted.
            NavigateToView("Invoicing", "EditNonPOInvoiceDialogView", navigationContext, new Dictionary<string, object> { { "Title", title }, { "IsCalledForEntitynvoiceManagement", isCalledForEntityInvoiceManagement }, { "IsMultiInvoiceNonPo", isMultiInvoiceNonPo } });
        }

        /// <inheritdoc />
        public void NavigateAddEditCommitmentsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary goes through unchanged, with no keys added.
            NavigateToView("Invoicing", "AddEditCommitmentsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAllocateAccount(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object coyId, object voucherNumber, object invoiceNumber, object invoiceApprovalStatus, object vesselEntity, object invoiceSourceType)
        {
            // The same pattern as EntityAllocateAccountDialogView plus a VesselEntity key, six
            // keys in all. The status is again converted with ?.ToString(), so a null status
            // arrives as a null value.
            NavigateToView("Invoicing", "AllocateAccountDialogView", navigationContext, new Dictionary<string, object> { { "CoyId", coyId }, { "VoucherNumber", voucherNumber }, { "InvoiceNumber", invoiceNumber }, { "InvoiceApprovalStatus", invoiceApprovalStatus?.ToString() }, { "VesselEntity", vesselEntity }, { "InvoiceSourceType", invoiceSourceType } });
        }

        /// <inheritdoc />
        public void NavigateCashAccountApprovedLogDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The method name says dialog, but the view opened is
            // CashAccountApprovedLogDetailsView, and the caller's dictionary is passed unchanged.
            NavigateToView("Invoicing", "CashAccountApprovedLogDetailsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCopyVesselCashAccountsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary goes through unchanged.
            NavigateToView("Invoicing", "CopyVesselCashAccountsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateDisputedIncoicesView()
        {
            // Opens DisputedInvoiceView with no context or parameters.
            NavigateToView("Invoicing", "DisputedInvoiceView");
        }

        /// <inheritdoc />
        public void NavigateEntityAddNonPoDocument(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The view opened is NonPOInvoiceDocDialogView, whose name differs from the method's,
            // and the caller's dictionary is passed unchanged.
            NavigateToView("Invoicing", "NonPOInvoiceDocDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEntityAuthoriseDisputeComparator(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Opens AuthoriseDisputeEntityInvoiceView with the caller's dictionary as it is.
            NavigateToView("Invoicing", "AuthoriseDisputeEntityInvoiceView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEntityCostApprovalOverview()
        {
            // A start view opened with neither context nor parameters.
            NavigateToView("Invoicing", "EntityCostApprovalOverviewStartView");
        }

        /// <inheritdoc />
        public void NavigateEntityDeleteComparator(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Opens DeleteEntityComparatorInvoiceView with the caller's dictionary as it is.
            NavigateToView("Invoicing", "DeleteEntityComparatorInvoiceView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEntityEditUnmatchedInvoiceView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object invoiceId, System.Delegate callback)
        {
            // The callback goes under "ActionToBePerformed", while
            // NavigateToEditEntityComparatorInvoice uses "Action", so each view has its own key
            // for its callback.
            NavigateToView("Invoicing", "EditEntityUnmatchedInvoiceView", navigationContext, new Dictionary<string, object> { { "InvoiceId", invoiceId }, { "ActionToBePerformed", callback } });
        }

        /// <inheritdoc />
        public void NavigateEntityInvoiceSearchView()
        {
            // The view opened is EntityInvoiceSearchListView, with no context or parameters.
            NavigateToView("Invoicing", "EntityInvoiceSearchListView");
        }

        /// <inheritdoc />
        public void NavigateExceptionInvoiceReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Passes a context but no parameter object, like the comparator and pending invoices
            // report calls.
            NavigateToView("Invoicing", "ExceptionInvoiceReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateInvoiceComparator(object accountingCompanyId = default)
        {
            // No context is passed. The company id goes on as a raw object rather than in a
            // dictionary, and it is null when left out.
            NavigateToView("Invoicing", "InvoiceCamparatorView", accountingCompanyId);
        }

        /// <inheritdoc />
        public void NavigateInvoiceComparatorAnalysisView()
        {
            // A start view opened with neither context nor parameters.
            NavigateToView("Invoicing", "InvoiceComparatorAnalysisView");
        }

        /// <inheritdoc />
        public void NavigateInvoiceComparatorReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Passes the context only, with no parameter object.
            NavigateToView("Invoicing", "InvoiceComparatorReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateMultiAllocateAccount(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedInvoices)
        {
            // A single-key dictionary wrapping the selected invoices.
            NavigateToView("Invoicing", "MultiAllocateAccountView", navigationContext, new Dictionary<string, object> { { "SelectedInvoices", selectedInvoices } });
        }

        /// <inheritdoc />
        public void NavigateOcrDocValidationInfoDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary goes through unchanged.
            NavigateToView("Invoicing", "OcrDocValidationInfoDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigatePurchasingInvoiceAnalysisView()
        {
            // A start view opened with neither context nor parameters.
            NavigateToView("Invoicing", "PurchasingInvoiceAnalysisView");
        }

        /// <inheritdoc />
        public void NavigateReviewSubmittedVcaDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object accountHeaderId, object vesselId, object currencyName, System.DateTime? transactionMonth, object period, System.Action<string> action)
        {
            // transactionMonth is a nullable DateTime. Boxing it stores a null reference when it
            // has no value, and a boxed DateTime otherwise. The Action<string> goes under
            // "ActionId".
            NavigateToView("Invoicing", "ReviewSubmittedVcaDialogView", navigationContext, new Dictionary<string, object> { { "AccountHeaderId", accountHeaderId }, { "VesselId", vesselId }, { "CurrencyName", currencyName }, { "TransactionMonth", transactionMonth }, { "Period", period }, { "ActionId", action } });
        }

        /// <inheritdoc />
        public void NavigateSaveSeafarerRecoverySummary(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, string> saveRecoveryErrors, System.Delegate callback)
        {
            // The error map is a Dictionary<string, string> stored as one value inside the outer
            // dictionary. The view gets the same instance, so entries changed there are visible to
            // the caller.
            NavigateToView("Invoicing", "SaveSeafarerRecoverySummaryDialogView", navigationContext, new Dictionary<string, object> { { "SaveRecoveryErrors", saveRecoveryErrors }, { "OnSaveSummaryDialogCloseAction", callback } });
        }

        /// <inheritdoc />
        public void NavigateSeafarerRecoveries()
        {
            // A start view opened with neither context nor parameters.
            NavigateToView("Invoicing", "SeafarerRecoveriesStartView");
        }

        /// <inheritdoc />
        public void NavigateSeafarerRecoveriesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object lineDetails, object seafarerRecoveryConsumeLines, System.Delegate callback, bool isSeafarerRecoverySelected)
        {
            // Four keys, with the callback under "Action" and the selection flag boxed as a bool.
            NavigateToView("Invoicing", "SeafarerRecoveriesDialogViews", navigationContext, new Dictionary<string, object> { { "LineDetails", lineDetails }, { "SeafarerRecoveryConsumeLines", seafarerRecoveryConsumeLines }, { "Action", callback }, { "IsSeafarerRecoverySelected", isSeafarerRecoverySelected } });
        }

        /// <inheritdoc />
        public void NavigateSeafarerRecoveryAuditLogsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary goes through unchanged.
            NavigateToView("Invoicing", "SeafarerRecoveryAuditLogsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateSeafarerRecoveryDuplicatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object entity, object invoiceStatusDesc)
        {
            // A two-key dictionary holding the entity and its status description.
            NavigateToView("Invoicing", "SeafarerRecoveryDuplicatesDialogView", navigationContext, new Dictionary<string, object> { { "Entity", entity }, { "InvoiceStatusDesc", invoiceStatusDesc } });
        }

        /// <inheritdoc />
        public void NavigateSeafarerRecoveryLinkInvoiceDetailDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object coyId, object voucherNumber, System.Collections.Generic.List<System.Tuple<string, string>> recoveryList)
        {
            // The list of tuples is stored by reference, so the view and the caller share one
            // list.
            NavigateToView("Invoicing", "SeafarerRecoveryInvoiceLinkDialogView", navigationContext, new Dictionary<string, object> { { "CoyId", coyId }, { "VoucherNumber", voucherNumber }, { "RecoveryList", recoveryList } });
        }

        /// <inheritdoc />
        public void NavigateSeafarerSuspenseJournal()
        {
            // A start view opened with neither context nor parameters.
            NavigateToView("Invoicing", "SeafarerSuspenseJournalStartView");
        }

        /// <inheritdoc />
        public void NavigateToAgentAdvances(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter = null)
        {
            // The parameter defaults to null and is passed on without any check or replacement.
            NavigateToView("Invoicing", "AddEditAgentsAdvancesOrInvoiceDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEditEntityComparatorInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object invoiceId, object accountingCompanyId, System.Action<string> action)
        {
            // The Action<string> goes under "Action", next to the invoice and accounting company
            // ids.
            NavigateToView("Invoicing", "EditEntityComparatorInvoiceView", navigationContext, new Dictionary<string, object> { { "InvoiceId", invoiceId }, { "AccountingCompanyId", accountingCompanyId }, { "Action", action } });
        }

        /// <inheritdoc />
        public void NavigateToPendingInvoicesReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // The view name has a Navigation infix that the method name lacks, and only the
            // context is passed.
            NavigateToView("Invoicing", "PendingInvoicesReportNavigationView", navigationContext);
        }

        /// <inheritdoc />
        public void ReplaceAccountCodesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Opens ReplaceAccountCodesDialogView with the caller's dictionary.
            // EntityReplaceAccountCodesDialogViewModel takes the same kind of argument but opens
            // EntityReplaceAccountCodesDialogView.
            NavigateToView("Invoicing", "ReplaceAccountCodesDialogView", navigationContext, parameter);
        }
    }
}
