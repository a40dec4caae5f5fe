/*
 * Each method here opens a SalesInvoicing view by calling the inherited NavigateToView, and every
 * call passes "SalesInvoicing" as the module and a view name as a string. Most methods either
 * forward the caller's parameter as it is or put their arguments into a new string-keyed
 * dictionary. The view that opens must read those keys with exactly the same spelling. Methods
 * that take an INavigationContext pass it on, and the rest use the overloads that take no context.
 * A few methods merge a caller's dictionary with extra keys, or choose which keys to send from the
 * runtime types of their arguments. The class has no fields of its own, and the constructor only
 * hands the module name and the service to the base class.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.SalesInvoicing
{
    /// <summary>
    /// The navigation of the SalesInvoicing area: each method opens the registered view its name stands for, or the view it
    /// names where the method name and the view name differ.
    /// </summary>
    public class SalesInvoicingNavigation : BaseModuleNavigation, ISalesInvoicingNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public SalesInvoicingNavigation(IModuleService moduleService)
            : base("SalesInvoicing", moduleService)
        {
        }

        /// <inheritdoc />
        public void AddCustGenerateBillingDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary is passed as the same instance, not copied. Its keys reach
            // the view directly, and any later change the caller makes is seen by whatever keeps
            // that reference.
            NavigateToView("SalesInvoicing", "AddCustGenerateBillingDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void AddCustGroupMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The parameter is typed object, so the compiler checks nothing about its shape. The
            // caller must build whatever the view expects.
            NavigateToView("SalesInvoicing", "AddCustGroupMaintainerDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void AddEditCopyBasicLineItemsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedBasicLineRowIdentifier, object accountingCompanyId, string title, object chartHeaderId, object baseCurrency)
        {
            // The view name uses the singular Item, unlike the method name. The five arguments
            // become five keys in a new dictionary. A null baseCurrency, for example, is stored as
            // a null value under "BaseCurrency" rather than left out.
            NavigateToView("SalesInvoicing", "AddEditCopyBasicLineItemDialogView", navigationContext, new Dictionary<string, object> { { "SelectedBasicLineRowIdentifier", selectedBasicLineRowIdentifier }, { "AccountingCompanyId", accountingCompanyId }, { "Title", title }, { "ChartHeaderId", chartHeaderId }, { "BaseCurrency", baseCurrency } });
        }

        /// <inheritdoc />
        public void AddEditMapLegalEntityDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The dictionary is forwarded as it is, so every key the map dialog needs comes from
            // the caller.
            NavigateToView("SalesInvoicing", "AddEditMapLegalEntityDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void AddEditVesselSaleTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            // This string overload sends the text itself as the whole parameter. The next overload
            // sends a dictionary to the same view. That view therefore receives either a string or
            // a dictionary, depending on which overload the caller chose.
            NavigateToView("SalesInvoicing", "AddEditVesselSalesTemplateView", navigationContext, text);
        }

        /// <inheritdoc />
        public void AddEditVesselSaleTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Same view as the string overload above, but here a dictionary is forwarded
            // unchanged.
            NavigateToView("SalesInvoicing", "AddEditVesselSalesTemplateView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void AddGroupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("SalesInvoicing", "AddGroupDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void AddInvoiceRateScheduleDetailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object chartHeaderId, object rateScheduleDetail, bool isNew, object invScheduleRateId, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> attributeDefinitionsForInvSRDetails, object coyId)
        {
            // Six keys are built, and two are spelled unlike the rest:
            // "attributeDefinitionsForInvSRDetails" starts in lower case, and "Coy Id" contains a
            // space. The dictionary uses the default string comparer, which is ordinal and
            // case-sensitive, so a lookup with any other spelling or casing finds nothing.
            NavigateToView("SalesInvoicing", "AddInvoiceRateScheduleDetailDialogView", navigationContext, new Dictionary<string, object> { { "ChartHeaderId", chartHeaderId }, { "RateScheduleDetail", rateScheduleDetail }, { "IsNew", isNew }, { "InvScheduleRateId", invScheduleRateId }, { "attributeDefinitionsForInvSRDetails", attributeDefinitionsForInvSRDetails }, { "Coy Id", coyId } });
        }

        /// <inheritdoc />
        public void AddInvoiceRateScheduleDetailForHOBRatesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object chartHeaderId, object rateScheduleDetail, object title, object invScheduleRateId, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> attributeDefinitionsForInvSRDetails, object coyId)
        {
            // Same keys as the rate schedule detail dialog above, except that a title goes under
            // "Title" in place of the IsNew flag.
            NavigateToView("SalesInvoicing", "AddInvoiceRateScheduleDetailForHOBRatesDialogView", navigationContext, new Dictionary<string, object> { { "ChartHeaderId", chartHeaderId }, { "RateScheduleDetail", rateScheduleDetail }, { "Title", title }, { "InvScheduleRateId", invScheduleRateId }, { "attributeDefinitionsForInvSRDetails", attributeDefinitionsForInvSRDetails }, { "Coy Id", coyId } });
        }

        /// <inheritdoc />
        public void AddPeriodDescGroupMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            NavigateToView("SalesInvoicing", "AddPeriodDescGroupMaintainerDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void AddRateScheduleDetailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object chartHeaderId, object rateScheduleDetail, object baseCurrency, bool isNew, object invScheduleRateId, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> attributeDefinitionsForInvSRDetails, object coyId)
        {
            // Adds "BaseCurrency" to the key set that AddInvoiceRateScheduleDetailDialogView
            // sends. isNew is boxed, so the view reads back an object that holds a bool.
            NavigateToView("SalesInvoicing", "AddRateScheduleDetailDialogView", navigationContext, new Dictionary<string, object> { { "ChartHeaderId", chartHeaderId }, { "RateScheduleDetail", rateScheduleDetail }, { "BaseCurrency", baseCurrency }, { "IsNew", isNew }, { "InvScheduleRateId", invScheduleRateId }, { "attributeDefinitionsForInvSRDetails", attributeDefinitionsForInvSRDetails }, { "Coy Id", coyId } });
        }

        /// <inheritdoc />
        public void AddRateScheduleDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object rateScheduleEntity, object attributeManager, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> attributeDefinitionsForInvSRDetails)
        {
            // Three keys. The attribute list is stored as the same List instance, so any change
            // the view makes to it is also seen by the caller.
            NavigateToView("SalesInvoicing", "AddRateScheduleDialogView", navigationContext, new Dictionary<string, object> { { "RateScheduleEntity", rateScheduleEntity }, { "AttributeManager", attributeManager }, { "attributeDefinitionsForInvSRDetails", attributeDefinitionsForInvSRDetails } });
        }

        /// <inheritdoc />
        public void AddSupplierDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool isSupplier, object coyAndCoyNameDisplay, object accountingCompanyId, object invScheduleRateId)
        {
            // The flag goes under "isSupplier" in lower camel case, unlike the other keys here. A
            // reader must use that exact casing, because the default comparer tells case apart.
            NavigateToView("SalesInvoicing", "AddSupplierDetailsDialogView", navigationContext, new Dictionary<string, object> { { "isSupplier", isSupplier }, { "CoyAndCoyNameDisplay", coyAndCoyNameDisplay }, { "AccountingCompanyId", accountingCompanyId }, { "InvScheduleRateId", invScheduleRateId } });
        }

        /// <inheritdoc />
        public void AllEntityProjectCodeLookupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            // A CommonViewNavigationParameter is forwarded as it is.
            // EntityProjectCodeLookupDialogView takes the same type but opens a different view.
            NavigateToView("SalesInvoicing", "AllEntityProjectCodeLookupDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void AttachToEmailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> documentList, string customerCompanyId, object issueBatchRequest = null)
        {
            // issueBatchRequest defaults to null, and the "IssueBatchRequest" key is added even
            // then. The view therefore finds the key present with a null value, not missing.
            NavigateToView("SalesInvoicing", "AttachToEmailDialogView", navigationContext, new Dictionary<string, object> { { "DocumentList", documentList }, { "CustomerCompanyId", customerCompanyId }, { "IssueBatchRequest", issueBatchRequest } });
        }

        /// <inheritdoc />
        public void BasicLineItemsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, string chartHeaderId, string customerCompanyId, string customerAccountingCompanyId, string baseCurrency, System.Collections.Generic.Dictionary<string, object> basicLines, System.Collections.Generic.List<EvraTo.Framework.Common.Model.DefferedMappedAccount> deferredMappedAccounts, System.Delegate callback)
        {
            // Starts from a copy of basicLines, so the caller's dictionary is never changed, then
            // adds seven keys with Add. Add throws ArgumentException if basicLines already holds
            // one of these keys, such as "AccountingCompanyId". A null basicLines makes the copy
            // constructor throw ArgumentNullException before any view opens. The callback goes
            // under "ShowServiceDateMandatoryRequired" and the accounts under
            // "DefferedMappedAccounts", spelled exactly as here.
            NavigateToView("SalesInvoicing", "BasicLineItemsDialogView", navigationContext, new Dictionary<string, object>(basicLines) { { "AccountingCompanyId", accountingCompanyId }, { "ChartHeaderId", chartHeaderId }, { "CustomerCompanyId", customerCompanyId }, { "CustomerAccountingCompanyId", customerAccountingCompanyId }, { "BaseCurrency", baseCurrency }, { "DefferedMappedAccounts", deferredMappedAccounts }, { "ShowServiceDateMandatoryRequired", callback } });
        }

        /// <inheritdoc />
        public void BatchProcessingDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyName, string accountingCompanyId)
        {
            // Sends the accounting company's name and id under two fixed keys.
            // GenerateBatchProcessingDialog and VesselBatchProcessingDialog build the same two
            // keys for their own views.
            NavigateToView("SalesInvoicing", "BatchProcessingDialogView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyName", accountingCompanyName }, { "AccountingCompanyId", accountingCompanyId } });
        }

        /// <inheritdoc />
        public void CompleteAuxCodeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object completeAuxCodeCollection)
        {
            // The collection object itself is the parameter and is not wrapped in a dictionary.
            NavigateToView("SalesInvoicing", "CompleteAuxCodeDialogView", navigationContext, completeAuxCodeCollection);
        }

        /// <inheritdoc />
        public void ConsolidatedAttachToEmailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> documentList, string customerCompanyId)
        {
            // Like AttachToEmailDialogView, but with only two keys: no "IssueBatchRequest" key is
            // added at all.
            NavigateToView("SalesInvoicing", "ConsolidatedAttachToEmailDialogView", navigationContext, new Dictionary<string, object> { { "DocumentList", documentList }, { "CustomerCompanyId", customerCompanyId } });
        }

        /// <inheritdoc />
        public void CopyCustGroupMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            NavigateToView("SalesInvoicing", "CopyCustGroupMaintainerDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void CopyRateScheduleDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object rateScheduleEntity, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> attributeDefinitionsForInvSRDetails)
        {
            // Same "RateScheduleEntity" and attribute-list keys as AddRateScheduleDialogView, but
            // with no attribute manager.
            NavigateToView("SalesInvoicing", "CopyRateScheduleDialogView", navigationContext, new Dictionary<string, object> { { "RateScheduleEntity", rateScheduleEntity }, { "attributeDefinitionsForInvSRDetails", attributeDefinitionsForInvSRDetails } });
        }

        /// <inheritdoc />
        public void CopyVesselSaleTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Opens CopyVesselSalesTemplateView, the copy counterpart of the view that both
            // AddEditVesselSaleTemplateDialogView overloads open.
            NavigateToView("SalesInvoicing", "CopyVesselSalesTemplateView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void CopyVesselSalesInvoiceWithAuxiliaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            // The delegate itself is the whole parameter. CopyWithAuxiliaryDialogView, by
            // contrast, wraps its delegates in a dictionary.
            NavigateToView("SalesInvoicing", "CopyVesselSalesInvoiceWithAuxiliaryDialogView", navigationContext, callback);
        }

        /// <inheritdoc />
        public void CopyWithAuxiliaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback, bool isAuxPresent, System.Delegate callback2)
        {
            // Both delegates and the flag go into one dictionary: the first callback under
            // "CopyAuxMethod" and the second under "CopyAuxDialogClosed". Both are plain Delegate,
            // so the compiler cannot tell them apart. Swapping the arguments at a call site swaps
            // the roles the view gives them.
            NavigateToView("SalesInvoicing", "CopyInvoiceWithAuxiliaryDialogView", navigationContext, new Dictionary<string, object> { { "CopyAuxMethod", callback }, { "IsAuxPresent", isAuxPresent }, { "CopyAuxDialogClosed", callback2 } });
        }

        /// <inheritdoc />
        public void CreateAdministrativeTools()
        {
            // No context and no parameter, so the two-argument overload is used.
            // NavigateToAdministrativeToolView opens the same view with an optional parameter.
            NavigateToView("SalesInvoicing", "AdministrativeToolsNavigationView");
        }

        /// <inheritdoc />
        public void CreateEntitySalesMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object invoiceId, object replyMemoId = default, bool isRejectInvoice = default)
        {
            // The shape of the parameter depends on the runtime type of invoiceId. A List<string>,
            // or a subclass of it, is passed on alone, and replyMemoId and isRejectInvoice are not
            // sent. Anything else, including null, is wrapped with the other two values. For
            // example, a list of two ids reaches the view as that list. A single id string reaches
            // it as a three-key dictionary, with IsRejectInvoice false by default.
            NavigateToView("SalesInvoicing", "CreateEntitySalesInvoiceMemoDialogView", navigationContext, invoiceId is List<string> ? invoiceId : new Dictionary<string, object> { { "InvoiceId", invoiceId }, { "ReplyMemoId", replyMemoId }, { "IsRejectInvoice", isRejectInvoice } });
        }

        /// <inheritdoc />
        public void CreateFromMasterTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, string chartHeaderId, string accountingCompanyName, string baseCurrency, string customerCompanyId, string customerAccountingCompanyId, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Copies the caller's dictionary and adds six keys, so the caller's instance stays
            // unchanged. As in BasicLineItemsDialogView, a key that is already in parameter makes
            // Add throw ArgumentException, and a null parameter throws ArgumentNullException.
            NavigateToView("SalesInvoicing", "CreateFromMasterTemplateDialogView", navigationContext, new Dictionary<string, object>(parameter) { { "AccountingCompanyId", accountingCompanyId }, { "ChartHeaderId", chartHeaderId }, { "AccountingCompanyName", accountingCompanyName }, { "BaseCurrency", baseCurrency }, { "CustomerCompanyId", customerCompanyId }, { "CustomerAccountingCompanyId", customerAccountingCompanyId } });
        }

        /// <inheritdoc />
        public void CreateFromMasterVesselDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The vessel master dialog gets the caller's dictionary unchanged; this class adds no
            // company or currency keys here.
            NavigateToView("SalesInvoicing", "CreateFromMasterVesselDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void CreateHobBillingInputDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The view is HOBBillingInputDialogView; the word Create in the method name is not
            // part of the view name.
            NavigateToView("SalesInvoicing", "HOBBillingInputDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void CreateInvoiceOperations()
        {
            // Parameterless counterpart of NavigateToInvoiceOperationsView, opening the same view.
            NavigateToView("SalesInvoicing", "InvoiceOperationsNavigationView");
        }

        /// <inheritdoc />
        public void CreateMasterInvoiceWizard(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, string chartHeaderId, string accountingCompanyName, string supplierCompanyId, string baseCurrency)
        {
            // Each of the five string arguments goes under its own key. Unlike
            // CreateSalesInvoiceWizard, no type or flag key is added.
            NavigateToView("SalesInvoicing", "CreateMasterInvoiceWizardMainView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyId", accountingCompanyId }, { "ChartHeaderId", chartHeaderId }, { "AccountingCompanyName", accountingCompanyName }, { "SupplierCompanyId", supplierCompanyId }, { "BaseCurrency", baseCurrency } });
        }

        /// <inheritdoc />
        public void CreateMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string invoiceId, string replyMemoId, bool isRejectInvoice)
        {
            // A typed counterpart of CreateEntitySalesMemoDialog for a different view. The three
            // values are always sent as a dictionary, and there is no list case.
            NavigateToView("SalesInvoicing", "CreateSalesInvoiceMemoDialogView", navigationContext, new Dictionary<string, object> { { "InvoiceId", invoiceId }, { "ReplyMemoId", replyMemoId }, { "IsRejectInvoice", isRejectInvoice } });
        }

        /// <inheritdoc />
        public void CreateRechargeRecoveryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Accounts.AccountingCompanyPreview accountingCompanyPreview, string supplierCompanyId)
        {
            // accountingCompanyPreview stays an AccountingCompanyPreview inside the object value,
            // so the view can cast it back to that type.
            NavigateToView("SalesInvoicing", "RechargeRecoveryDialogView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyPreview", accountingCompanyPreview }, { "SupplierCompanyId", supplierCompanyId } });
        }

        /// <inheritdoc />
        public void CreateReverseAndCreditNoteDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string selectedInvoiceId, string selectedInvoiceNo, string selectedVoucherNo, string selectedCustomerName, bool isMultiPartInvoice, bool isPartialReverse, object salesInvoiceCompanyPreview)
        {
            // Seven keys, two of them booleans. IsMultiPartInvoice and IsPartialReverse are set
            // independently, so any combination of the two reaches the view.
            NavigateToView("SalesInvoicing", "ReasonForReverseAndCreditNoteDialogView", navigationContext, new Dictionary<string, object> { { "SelectedInvoiceId", selectedInvoiceId }, { "SelectedInvoiceNo", selectedInvoiceNo }, { "SelectedVoucherNo", selectedVoucherNo }, { "SelectedCustomerName", selectedCustomerName }, { "IsMultiPartInvoice", isMultiPartInvoice }, { "IsPartialReverse", isPartialReverse }, { "SalesInvoiceCompanyPreview", salesInvoiceCompanyPreview } });
        }

        /// <inheritdoc />
        public void CreateSalesInvoiceWizard(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string salesInvoiceType, string accountingCompanyId, string chartHeaderId, string accountingCompanyName, string supplierCompanyId, string baseCurrency, object value, object value2 = default, object value3 = default)
        {
            // The six common keys are set first. The key "Sales Invoice Type" contains spaces and
            // must be read with exactly that text. The branches below add the remaining keys by
            // testing which optional argument holds a boxed bool.
            var values = new Dictionary<string, object> { { "Sales Invoice Type", salesInvoiceType }, { "AccountingCompanyId", accountingCompanyId }, { "ChartHeaderId", chartHeaderId }, { "AccountingCompanyName", accountingCompanyName }, { "SupplierCompanyId", supplierCompanyId }, { "BaseCurrency", baseCurrency } };
            // The order of the tests decides the case: value is checked before value3, so when
            // both are bool the recharge and recovery branch wins. A null value fails the is-bool
            // test and falls through to the next check.
            if (value is bool)
            {
                // The recharge and recovery flag first (false for a plain invoice), then its summary and lines.
                values.Add("IsRechargeRecovery", value);
                // value2 and value3 are stored even when they keep their default null, so the view
                // always sees both keys in this branch.
                values.Add("InvoiceSummaryDetails", value2);
                values.Add("RechargeRecoveryInvoiceDetails", value3);
            }
            else if (value3 is bool)
            {
                // A HOB invoice: its summary and lines, then the flag.
                values.Add("InvoiceSummaryDetails", value);
                // Reached only when value is not a bool but value3 is. For example, value set to a
                // summary object, value2 to the HOB lines and value3 to true gives
                // InvoiceSummaryDetails, HOBInvoiceDetails and IsHOB true.
                values.Add("HOBInvoiceDetails", value2);
                values.Add("IsHOB", value3);
            }
            else
            {
                // A sales order's invoice: the order, then the flag.
                values.Add("OrderSummaryDetails", value);
                // The fallback when neither value nor value3 is a bool, for example when value3
                // keeps its default null. value2 is stored as given, without checking that it is a
                // bool, and may be null.
                values.Add("IsSalesOrderInvoice", value2);
            }

            // The finished dictionary holds nine keys when a recharge or HOB branch ran (six
            // common plus three), or eight keys after the sales order branch (six common plus
            // two).
            NavigateToView("SalesInvoicing", "CreateSalesInvoiceWizardMainView", navigationContext, values);
        }

        /// <inheritdoc />
        public void CreateVesConsReverseAndCreditNoteDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The reverse and credit note keys for the consolidated vessel case come entirely from
            // the caller's dictionary.
            NavigateToView("SalesInvoicing", "VesConsReverseAndCreditNoteDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void CreateVesselMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string invoiceId, object replyMemoId, bool isRejectInvoice, string searchedStatus)
        {
            // Sends four keys. CreateVesselSalesMemoDialog opens the same
            // CreateVesselSalesMemoDialogView but forwards a dictionary the caller built, so both
            // paths must use the same key names.
            NavigateToView("SalesInvoicing", "CreateVesselSalesMemoDialogView", navigationContext, new Dictionary<string, object> { { "InvoiceId", invoiceId }, { "ReplyMemoId", replyMemoId }, { "IsRejectInvoice", isRejectInvoice }, { "SearchedStatus", searchedStatus } });
        }

        /// <inheritdoc />
        public void CreateVesselSalesInvoiceConsolidatedView(System.Collections.Generic.Dictionary<string, object> parameter, string invoiceId = null)
        {
            // Uses the overload without a navigation context and forwards parameter unchanged.
            NavigateToView("SalesInvoicing", "CreateVesselSalesInvoiceConsolidatedView", parameter);
        }

        /// <inheritdoc />
        public void CreateVesselSalesInvoiceView(System.Collections.Generic.Dictionary<string, object> parameter, object invoiceId = default)
        {
            // Like the consolidated view above, the dictionary is passed unchanged and without a
            // context.
            NavigateToView("SalesInvoicing", "CreateVesselSalesInvoiceView", parameter);
        }

        /// <inheritdoc />
        public void CreateVesselSalesMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("SalesInvoicing", "CreateVesselSalesMemoDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void CustomerGroupAccValidationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The validation view receives the caller's dictionary with no keys added here.
            NavigateToView("SalesInvoicing", "CustomerGroupAccValidationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void EntViewProjectForEntityView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The parameter is typed object and forwarded as it is.
            NavigateToView("SalesInvoicing", "EntViewProjectForEntityView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void EntityAttachToEmailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> documentList, bool diffCompaniesSelected, object issueBatchRequest, bool isAttachSupplierIdsAvailable)
        {
            // Four keys, two of them booleans. Unlike AttachToEmailDialogView, there is no
            // CustomerCompanyId key, and issueBatchRequest has no default value.
            NavigateToView("SalesInvoicing", "EntityAttachToEmailDialogView", navigationContext, new Dictionary<string, object> { { "DocumentList", documentList }, { "DiffCompaniesSelected", diffCompaniesSelected }, { "IssueBatchRequest", issueBatchRequest }, { "IsAttachSupplierIdsAvailable", isAttachSupplierIdsAvailable } });
        }

        /// <inheritdoc />
        public void EntityProjectCodeLookupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("SalesInvoicing", "EntityProjectCodeLookupDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void EntitySalesInvoiceDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string invoiceId, string accountingCompanyId, bool allowToCreateOrReplyToMemo)
        {
            // Opens EntitySalesInvoiceMainDialogView, with the permission flag stored under
            // "AllowToCreateOrReplyToMemo".
            NavigateToView("SalesInvoicing", "EntitySalesInvoiceMainDialogView", navigationContext, new Dictionary<string, object> { { "InvoiceId", invoiceId }, { "AccountingCompanyId", accountingCompanyId }, { "AllowToCreateOrReplyToMemo", allowToCreateOrReplyToMemo } });
        }

        /// <inheritdoc />
        public void EntitySalesOrderNavItemView(System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // No context here: the dictionary goes through the overload that takes only a module,
            // a view and a parameter.
            NavigateToView("SalesInvoicing", "EntitySalesOrderNavItemView", parameter);
        }

        /// <inheritdoc />
        public void EntitySalesQuoteApproveWizardDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Each sales quote dialog from here through EntitySalesQuoteWonDialogView forwards the
            // caller's dictionary untouched. The keys they need are set by the caller, not by this
            // class.
            NavigateToView("SalesInvoicing", "EntitySalesQuoteApproveWizardDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void EntitySalesQuoteCloseReasonDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("SalesInvoicing", "EntitySalesQuoteCloseReasonDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void EntitySalesQuoteEmailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("SalesInvoicing", "EntitySalesQuoteEmailView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void EntitySalesQuoteRejectReasonDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("SalesInvoicing", "EntitySalesQuoteRejectReasonDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void EntitySalesQuoteWonDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("SalesInvoicing", "EntitySalesQuoteWonDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void GenerateBatchProcessingDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyName, string accountingCompanyId)
        {
            // Same two keys as BatchProcessingDialog, but this opens
            // GenerateIssueBatchProcessingDialogView.
            NavigateToView("SalesInvoicing", "GenerateIssueBatchProcessingDialogView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyName", accountingCompanyName }, { "AccountingCompanyId", accountingCompanyId } });
        }

        /// <inheritdoc />
        public void GenerateInvoiceSummaryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            NavigateToView("SalesInvoicing", "GenerateInvoiceSummaryDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void GetMissingRatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId)
        {
            // Builds a one-key dictionary rather than passing the id alone, as
            // NavigateToAutoConfigsNavigationView does.
            NavigateToView("SalesInvoicing", "MissingRatesDialogView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyId", accountingCompanyId } });
        }

        /// <inheritdoc />
        public void InvoiceConsolidatedPreviewDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string invoiceId)
        {
            // The invoice id string is passed alone, not inside a dictionary.
            NavigateToView("SalesInvoicing", "InvoiceConsolidatedPreviewDocumentView", navigationContext, invoiceId);
        }

        /// <inheritdoc />
        public void IssueInvoiceSummaryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Opens BatchProcessingSummaryDialogView, whose name does not follow the method name.
            NavigateToView("SalesInvoicing", "BatchProcessingSummaryDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void ManageScheduleDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Context only: the overload without a parameter is used.
            NavigateToView("SalesInvoicing", "ManageSchedulesDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateCreateSalesOrderEntityMemo(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("SalesInvoicing", "CreateEntitySalesOrderMemoView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEntityConfirmShipment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Opens ConfirmShipmentWizardView with the caller's dictionary as it is.
            NavigateToView("SalesInvoicing", "ConfirmShipmentWizardView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEntityEditPoDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("SalesInvoicing", "EntitySalesQuoteEditPoDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEntityProjectCodeDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("SalesInvoicing", "EntityProjectCodeDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEntitySalesOrderCreatePart(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string coyId, object componentId, System.Delegate callback)
        {
            // The callback is stored under "Action", the same key
            // NavigateToEntityPrintQuoteDialogView uses. coyId and componentId go under "CoyId"
            // and "ComponentId".
            NavigateToView("SalesInvoicing", "EntitySalesOrderCreatePartView", navigationContext, new Dictionary<string, object> { { "CoyId", coyId }, { "ComponentId", componentId }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateSalesShipmentDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("SalesInvoicing", "SalesShipmentDetailNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateStatusChangeSummaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // This overload opens AddEntitySalesOrderLinesNavigationView with the caller's
            // dictionary. The overload below, with the same name, opens
            // IssueInvoiceSummaryDialogView, so the argument types at the call site decide which
            // view appears.
            NavigateToView("SalesInvoicing", "AddEntitySalesOrderLinesNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateStatusChangeSummaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> responseList, EvraTo.DataServices.Shared.Enumerations.Accounts.TemporaryInvoiceHeaderAttribute actionToPerform)
        {
            // responseList keeps its Dictionary<string, List<string>> type inside the object
            // value. The enum value is boxed under "ActionToPerform".
            NavigateToView("SalesInvoicing", "IssueInvoiceSummaryDialogView", navigationContext, new Dictionary<string, object> { { "ResponseList", responseList }, { "ActionToPerform", actionToPerform } });
        }

        /// <inheritdoc />
        public void NavigateToAddAttachmentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, string hbiId, bool isForDelDoc, System.Delegate callback)
        {
            // The callback goes under "RefreshOnChange", the key also used by
            // NavigateToCompleteAuxCodeGenerateBillsDialogView and UploadLogoDialog.
            NavigateToView("SalesInvoicing", "AddAttachmentDialogView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyId", accountingCompanyId }, { "HbiId", hbiId }, { "IsForDelDoc", isForDelDoc }, { "RefreshOnChange", callback } });
        }

        /// <inheritdoc />
        public void NavigateToAddEditAttachmentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, string invoiceId, System.Collections.Generic.IEnumerable<string> filenames, System.Collections.Generic.List<EvraTo.Framework.Common.Model.DocumentAPI.CloudEntityExtensionDetail> cloudEntityExtensionDetail)
        {
            // filenames is reused when it already is a List<string>; otherwise it is copied into a
            // new list, so an array of three names becomes a three-element list. A null filenames
            // fails the 'as' test, and the List constructor then throws ArgumentNullException.
            NavigateToView("SalesInvoicing", "AddEditAttachmentDialogView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyId", accountingCompanyId }, { "InvoiceId", invoiceId }, { "Filenames", filenames as List<string> ?? new List<string>(filenames) }, { "CloudEntityExtensionDetail", cloudEntityExtensionDetail } });
        }

        /// <inheritdoc />
        public void NavigateToAddPeriodDescAutoConfigsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("SalesInvoicing", "AddPeriodDescAutoConfigsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAdministrativeToolView(object parameter = default)
        {
            // parameter defaults to null and goes through the overload without a context.
            NavigateToView("SalesInvoicing", "AdministrativeToolsNavigationView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToAutoConfigsNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId)
        {
            // The company id string alone is the parameter.
            NavigateToView("SalesInvoicing", "AutoConfigsNavigationView", navigationContext, accountingCompanyId);
        }

        /// <inheritdoc />
        public void NavigateToCompleteAuxCodeGenerateBillsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object auxCodeCollection, System.Delegate callback)
        {
            // The aux code collection and the refresh callback share one dictionary. The callback
            // key matches the one UploadLogoDialog uses.
            NavigateToView("SalesInvoicing", "CompleteAuxCodeGenerateBillsDialogView", navigationContext, new Dictionary<string, object> { { "AuxCodeCollection", auxCodeCollection }, { "RefreshOnChange", callback } });
        }

        /// <inheritdoc />
        public void NavigateToConfigureRateScheduleView(object parameter = default)
        {
            // Opens RateScheduleStartView; parameter may be left at null.
            NavigateToView("SalesInvoicing", "RateScheduleStartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToCopyInvoiceTab(string invoiceId, object salesInvoiceCompanyPreview, bool isReversed, string reverseReason, object reasonId, bool isDeleteMultiPartGroup)
        {
            // Both NavigateToCopyInvoiceTab overloads and NavigateToEditInvoiceTab open
            // CopyEditInvoiceNavigationView. Both copy overloads add IsCopyInvoice true, and this
            // one also passes the reversal details.
            NavigateToView("SalesInvoicing", "CopyEditInvoiceNavigationView", new Dictionary<string, object> { { "InvoiceId", invoiceId }, { "SalesInvoiceCompanyPreview", salesInvoiceCompanyPreview }, { "IsReversed", isReversed }, { "ReverseReason", reverseReason }, { "ReasonId", reasonId }, { "IsDeleteMultiPartGroup", isDeleteMultiPartGroup }, { "IsCopyInvoice", true } });
        }

        /// <inheritdoc />
        public void NavigateToCopyInvoiceTab(string invoiceId, string accountingCompanyId, string chartHeaderId, string accountingCompanyName, string supplierCompanyId, string baseCurrency, int documentCount)
        {
            // The second copy overload: company, chart and currency keys take the place of the
            // reversal keys, and IsCopyInvoice is fixed at true.
            NavigateToView("SalesInvoicing", "CopyEditInvoiceNavigationView", new Dictionary<string, object> { { "InvoiceId", invoiceId }, { "AccountingCompanyId", accountingCompanyId }, { "ChartHeaderId", chartHeaderId }, { "AccountingCompanyName", accountingCompanyName }, { "SupplierCompanyId", supplierCompanyId }, { "BaseCurrency", baseCurrency }, { "IsCopyInvoice", true } });
        }

        /// <inheritdoc />
        public void NavigateToCopyMasterInvoiceTab(string invoiceId, string accountingCompanyId, string chartHeaderId, string accountingCompanyName, string supplierCompanyId, string baseCurrency, int documentCount)
        {
            // Opens CopyEditMasterInvoiceView with the same seven keys as the overload above.
            // NavigateToEditMasterInvoiceTab sends the same keys with IsCopyInvoice false, and
            // that flag is the only difference this class makes between the two cases.
            NavigateToView("SalesInvoicing", "CopyEditMasterInvoiceView", new Dictionary<string, object> { { "InvoiceId", invoiceId }, { "AccountingCompanyId", accountingCompanyId }, { "ChartHeaderId", chartHeaderId }, { "AccountingCompanyName", accountingCompanyName }, { "SupplierCompanyId", supplierCompanyId }, { "BaseCurrency", baseCurrency }, { "IsCopyInvoice", true } });
        }

        /// <inheritdoc />
        public void NavigateToCreateMasterInvoiceAutoTemplate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The master auto-template view gets the caller's dictionary unchanged.
            NavigateToView("SalesInvoicing", "MasterInvAutoMainView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEditInvoiceTab(object invoiceId, object accountingCompanyId, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The dictionary goes on as given, and this method adds no IsCopyInvoice key. Any copy
            // or edit flag must therefore already be in parameter.
            NavigateToView("SalesInvoicing", "CopyEditInvoiceNavigationView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToEditMasterInvoiceTab(string invoiceId, string accountingCompanyId, string chartHeaderId, string accountingCompanyName, string supplierCompanyId, string baseCurrency)
        {
            // Same key set as NavigateToCopyMasterInvoiceTab, except that IsCopyInvoice is false.
            NavigateToView("SalesInvoicing", "CopyEditMasterInvoiceView", new Dictionary<string, object> { { "InvoiceId", invoiceId }, { "AccountingCompanyId", accountingCompanyId }, { "ChartHeaderId", chartHeaderId }, { "AccountingCompanyName", accountingCompanyName }, { "SupplierCompanyId", supplierCompanyId }, { "BaseCurrency", baseCurrency }, { "IsCopyInvoice", false } });
        }

        /// <inheritdoc />
        public void NavigateToEntityPreviewQuoteDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object coyId, object orderNumber)
        {
            NavigateToView("SalesInvoicing", "EntityPreviewQuoteDocumentView", navigationContext, new Dictionary<string, object> { { "CoyId", coyId }, { "OrderNumber", orderNumber } });
        }

        /// <inheritdoc />
        public void NavigateToEntityPrintQuoteDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object orderNotes, System.Delegate callback)
        {
            // The print quote dialog receives the delegate under "Action" alongside the notes.
            NavigateToView("SalesInvoicing", "EntityPrintQuoteDialogView", navigationContext, new Dictionary<string, object> { { "OrderNotes", orderNotes }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateToGenerateBillingInputsView(string accountingCompanyId, bool isFromInvOp)
        {
            // No context: the two keys go through the module, view and parameter overload to
            // BillingInputMainView.
            NavigateToView("SalesInvoicing", "BillingInputMainView", new Dictionary<string, object> { { "AccountingCompanyId", accountingCompanyId }, { "IsFromInvOp", isFromInvOp } });
        }

        /// <inheritdoc />
        public void NavigateToInvoiceOperationsView(object parameter = default)
        {
            NavigateToView("SalesInvoicing", "InvoiceOperationsNavigationView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToManageDescriptionOrderView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("SalesInvoicing", "ManageDescriptionOrderDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateToSalesInvoiceTemplateView(object parameter)
        {
            // Both start views, this one and EntitySalesOrdersStartView, are opened without a
            // context and pass parameter through unchanged.
            NavigateToView("SalesInvoicing", "SalesInvoiceTemplateStartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToSalesQuotesAndOrder(object parameter)
        {
            NavigateToView("SalesInvoicing", "EntitySalesOrdersStartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToTaxCodeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.Finance.RNRAndHOBDetailsPagedRequest rnrAndHOBDetailsPagedRequest)
        {
            // The paged request object itself is forwarded as the parameter.
            NavigateToView("SalesInvoicing", "TaxCodeDialogView", navigationContext, rnrAndHOBDetailsPagedRequest);
        }

        /// <inheritdoc />
        public void OpenCreateEntityQuotation(System.Collections.Generic.Dictionary<string, object> parameter, System.Delegate callback, object value = default)
        {
            // Copies the caller's dictionary, or an empty one when parameter is null, then sets
            // "OnRefreshComplete" through the indexer. The indexer overwrites an existing entry
            // instead of throwing as Add would. A null parameter with a callback gives a one-key
            // dictionary. A parameter that already holds OnRefreshComplete has that value replaced
            // in the copy only.
            NavigateToView("SalesInvoicing", "CreateEntityQuotationView", new Dictionary<string, object>(parameter ?? new Dictionary<string, object>()) { ["OnRefreshComplete"] = callback });
        }

        /// <inheritdoc />
        public void OpenVesselAddEditCopyBasicLineItemDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("SalesInvoicing", "VesselAddEditCopyBasicLineItemDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void RecoveriesAndRechargeDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string coyId, string invoicedCompanyId, string invoicedCoyId, string baseCurrency, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> copyEditInvoiceLineItems)
        {
            // Three keys contain spaces: "Coy Id", "Invoiced Company Id" and "Copy Edit Invoice
            // Line Items". "InvoicedCoyId" has none. invoicedCompanyId and invoicedCoyId are both
            // sent, each under its own key.
            NavigateToView("SalesInvoicing", "RecoveriesAndRechargeDialogView", navigationContext, new Dictionary<string, object> { { "Coy Id", coyId }, { "Invoiced Company Id", invoicedCompanyId }, { "InvoicedCoyId", invoicedCoyId }, { "BaseCurrency", baseCurrency }, { "Copy Edit Invoice Line Items", copyEditInvoiceLineItems } });
        }

        /// <inheritdoc />
        public void SalesInvoiceDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The invoice details dialog receives only what the caller put in the dictionary.
            NavigateToView("SalesInvoicing", "SalesInvoiceMainDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void SalesInvoicePreviewDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("SalesInvoicing", "SalesInvoicePreviewDocumentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void SalesInvoicingDocumentsAddEditConsolidatedView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("SalesInvoicing", "SalesInvoicingDocumentsAddEditConsolidatedView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void SalesOrderNavigateCopyOrder(System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Opens SalesOrderCopyQuoteView without a context.
            NavigateToView("SalesInvoicing", "SalesOrderCopyQuoteView", parameter);
        }

        /// <inheritdoc />
        public void SalesOrderNavigateInvoiceSearch()
        {
            // Parameterless: opens the search start view through the two-argument overload.
            NavigateToView("SalesInvoicing", "EntitySearchSalesQuotesAndOrderStartView");
        }

        /// <inheritdoc />
        public void ScheduleDateInvoiceDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("SalesInvoicing", "ScheduleDateDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void ScheduleInvoiceDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string parentInvoiceId, bool isMasterInvoice, bool isCreateAPEnabled, string accountingCompanyId, System.Delegate callback)
        {
            // The callback is stored under "SearchActionMethod". Both booleans go in boxed, and
            // parentInvoiceId and accountingCompanyId go in as strings.
            NavigateToView("SalesInvoicing", "CreateInvoiceScheduleDialogView", navigationContext, new Dictionary<string, object> { { "ParentInvoiceId", parentInvoiceId }, { "IsMasterInvoice", isMasterInvoice }, { "IsCreateAPEnabled", isCreateAPEnabled }, { "AccountingCompanyId", accountingCompanyId }, { "SearchActionMethod", callback } });
        }

        /// <inheritdoc />
        public void UploadLogoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            // A one-key dictionary that holds only the callback, under "RefreshOnChange".
            NavigateToView("SalesInvoicing", "UploadLogoDialogView", navigationContext, new Dictionary<string, object> { { "RefreshOnChange", callback } });
        }

        /// <inheritdoc />
        public void VesselBasicLineItemsConsolidatedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("SalesInvoicing", "VesselBasicLineItemsConsolidatedDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void VesselBasicLineItemsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("SalesInvoicing", "VesselBasicLineItemsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void VesselBatchProcessingDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyName, string accountingCompanyId)
        {
            // Same two keys as BatchProcessingDialog, sent to the vessel view.
            NavigateToView("SalesInvoicing", "VesselBatchProcessingDialogView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyName", accountingCompanyName }, { "AccountingCompanyId", accountingCompanyId } });
        }

        /// <inheritdoc />
        public void VesselEditDateDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> invoiceId, string salesInvoicing)
        {
            // Here "InvoiceId" holds a List<string> of ids, not a single id as in the memo and
            // detail dialogs. The string goes under "SalesInvoicing".
            NavigateToView("SalesInvoicing", "VesselEditDateDialogView", navigationContext, new Dictionary<string, object> { { "InvoiceId", invoiceId }, { "SalesInvoicing", salesInvoicing } });
        }

        /// <inheritdoc />
        public void VesselIssueInvoiceSummaryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Vessel counterpart of IssueInvoiceSummaryDialog, forwarding parameter to
            // VesselBatchProcessingSummaryDialogView.
            NavigateToView("SalesInvoicing", "VesselBatchProcessingSummaryDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void VesselNavigateStatusChangeSummaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedItems)
        {
            // selectedItems is forwarded as the whole parameter, without a dictionary, unlike the
            // NavigateStatusChangeSummaryDialogView overload that builds one.
            NavigateToView("SalesInvoicing", "VesselIssueInvoiceSummaryDialogView", navigationContext, selectedItems);
        }

        /// <inheritdoc />
        public void VesselSalesInvoicingAddDocumentConsolidatedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object documentList, System.Delegate callback, bool isViewMode)
        {
            // Same three keys as VesselSalesInvoicingAddDocumentDialogView below, sent to the
            // consolidated view. The callback goes under "DocumentAction".
            NavigateToView("SalesInvoicing", "VesselSalesInvoicingAddDocumentConsolidatedDialogView", navigationContext, new Dictionary<string, object> { { "DocumentList", documentList }, { "DocumentAction", callback }, { "IsViewMode", isViewMode } });
        }

        /// <inheritdoc />
        public void VesselSalesInvoicingAddDocumentDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object documentList, System.Delegate callback, bool isViewMode)
        {
            NavigateToView("SalesInvoicing", "VesselSalesInvoicingAddDocumentDialogView", navigationContext, new Dictionary<string, object> { { "DocumentList", documentList }, { "DocumentAction", callback }, { "IsViewMode", isViewMode } });
        }

        /// <inheritdoc />
        public void VesselSalesInvoicingDocumentsAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, string invoiceId, System.Collections.Generic.IEnumerable<string> filenames, double sizeOfDocumentsAdded)
        {
            // Filenames becomes a List<string> the same way as in
            // NavigateToAddEditAttachmentDialog, so a null sequence throws ArgumentNullException.
            // The document size is boxed as a double under "SizeOfDocumentsAdded".
            NavigateToView("SalesInvoicing", "VesselSalesInvoicingDocumentsAddEditView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyId", accountingCompanyId }, { "InvoiceId", invoiceId }, { "Filenames", filenames as List<string> ?? new List<string>(filenames) }, { "SizeOfDocumentsAdded", sizeOfDocumentsAdded } });
        }
    }
}
