/*
 * Defines BusinessExceptionDetail, the catalogue of business-rule failures. Each case is tagged
 * with the EnumExceptionData attribute from the imported DataAttributes namespace, which holds its
 * user-facing message and its string code. The enum has no logic of its own. A member's text and
 * code can only be read back by reflecting over that member's field for the attribute. Messages
 * containing {n} slots are composite format strings and need at least n+1 arguments when
 * formatted. All members except the last two take their integer from position; those two are set
 * by hand and carry no attribute.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Exceptions
{
	/// <summary>
	/// Each member carries its user-facing text and numeric error code in an EnumExceptionData
	/// attribute. Members have no explicit values, so their integer values follow declaration
	/// order, starting at 0 for InvalidInputField. Inserting, removing or reordering a member
	/// shifts the integer of every member after it. Anything that stores or sends the integer
	/// instead of the name will then resolve to a different case, so new members go at the end.
	/// </summary>
	public enum BusinessExceptionDetail
	{
        /// <summary>
        /// Code is a string, not a number. Compare it as text, for example "3001", rather than as
        /// an integer.
        /// </summary>
        [EnumExceptionData(Message = "Invalid Value for field.",            Code = "3001")]
		InvalidInputField,

        /// <summary>
        /// No placeholder, so the message cannot say which field is missing and reads the same for
        /// every field.
        /// </summary>
        [EnumExceptionData(Message = "Field not specified.", Code = "3002")]
		MissingInputField,

        /// <summary>
        /// Last of the three 3xxx codes. Every other member that has the attribute uses a
        /// four-digit code starting with 6, except UnexpectedError.
        /// </summary>
        [EnumExceptionData(Message = "Set at least one search filter.", Code = "3003")]
		NoFilterSpecifiedForSearch,

        /// <summary>
        /// Placing a member here does not fix its integer value. That still comes only from its
        /// position in the list.
        /// </summary>
        [EnumExceptionData(Message = "Cannot rollback order. Purchase order not found.", Code = "6001")]
        RollbackFailedPurchaseOrderNotFound,

        /// <summary>
        /// Declaration order gives this member the integer 4, while its code is 6002. The code is
        /// not the integer plus a fixed offset, so converting between the two has to go through the
        /// attribute.
        /// </summary>
        [EnumExceptionData(Message = "Invoice recorded for order. Cannot rollback order.", Code = "6002")]
        RollbackFailedInvoiceExists,

        /// <summary>
        /// Integer 5 by position, code 6003. The text gives no reason, only the refusal.
        /// </summary>
        [EnumExceptionData(Message = "Supplier order cannot be authorized.", Code = "6003")]
        SupplierOrderCannotBeAuthorized,

        /// <summary>
        /// Generic message for a purchase order. The specific order failures further down each
        /// carry their own code.
        /// </summary>
        [EnumExceptionData(Message = "Invalid purchase order.", Code = "6004")]
        InvalidPurchaseOrder,

        /// <summary>
        /// Starts the three copy-order cases, 6005 to 6007. Each one names which source record was
        /// not found during a copy.
        /// </summary>
        [EnumExceptionData(Message = "Could not find purchase order to be copied.", Code = "6005")]
        CopyOrderFailedPurchaseOrderMissing,

        [EnumExceptionData(Message = "Could not find component details to be copied.", Code = "6006")]
        CopyOrderFailedComponentDetailsMissing,

        [EnumExceptionData(Message = "Could not find part inventory details to be copied.", Code = "6007")]
        CopyOrderFailedpartInventoryDetailsMissing,

        /// <summary>
        /// Flight details (6008) and transport details (6009) are reported apart from the freight
        /// order itself (6010), so the code shows which of the three lookups came back empty.
        /// </summary>
        [EnumExceptionData(Message = "Freight order flight details not found.", Code = "6008")]
        FreightOrderFlightDetailsNotFound,

        [EnumExceptionData(Message = "Freight order transport details not found.", Code = "6009")]
        FreightOrderTransportDetailsNotFound,

        /// <summary>
        /// Plain not-found text for a freight order, with no identifier slot.
        /// </summary>
        [EnumExceptionData(Message = "Freight order not found.", Code = "6010")]
        FreightOrderNotFound,

        [EnumExceptionData(Message = "Cannot add freight order as cargo.", Code = "6011")]
        CannotAddFreightOrderInCargo,

        [EnumExceptionData(Message = "Cargo Already Exists.", Code = "6012")]
        CargoAlreadyExists,

        /// <summary>
        /// The codes jump from 6012 to 6014 here. No member in this enum carries 6013.
        /// </summary>
        [EnumExceptionData(Message = "Invalid Freight or Purchase order.", Code = "6014")]
        InvalidFreightOrPurchaseOrder,
        
        [EnumExceptionData(Message = "Selected supplier is already attached.", Code = "6015")]
        SupplierAlreadyAttached,

        /// <summary>
        /// Worded for purchase orders specifically. The generic ItemNotFound (6020) and
        /// EntityNotFound (6025) below keep separate codes.
        /// </summary>
        [EnumExceptionData(Message = "No purchase order found.", Code = "6016")]
        PurchaseOrderNotFound,

        /// <summary>
        /// The two allowed stages are written as fixed words in the text, and nothing is
        /// substituted into it.
        /// </summary>
        [EnumExceptionData(Message = "Supplier can only be attached in enquiry or requisition stage.", Code = "6017")]
        CannotAttachSupplierInRequisitionAndEnquiryStage,
        
        /// <summary>
        /// Messages holding {0}-style placeholders need matching arguments when formatted. Here one
        /// argument, the order reference, yields "Purchase Order: X has already been split. It
        /// cannot be split again."
        /// </summary>
        [EnumExceptionData(Message = "Purchase Order: {0} has already been split. It cannot be split again.", Code = "6018")]
        SplitOrderFailedOrderAlreadySplit,
        
        /// <summary>
        /// Same shape as InvalidPurchaseOrder further up, but for a supplier order, with its own
        /// code 6019.
        /// </summary>
        [EnumExceptionData(Message = "Invalid supplier order.", Code = "6019")]
        InvalidSupplierOrder,

        /// <summary>
        /// Generic not-found text. More specific members, such as PurchaseOrderNotFound or
        /// CrewNotFound, carry their own codes.
        /// </summary>
        [EnumExceptionData(Message = "The request item was not found.", Code = "6020")]
        ItemNotFound,

        /// <summary>
        /// The required minimum length is not part of the text, and there is no placeholder for it.
        /// </summary>
        [EnumExceptionData(Message = "The item does not contain the sufficient amount of characters.", Code = "6021")]
        MinimumLengthRestriction,
        
        /// <summary>
        /// Two sentences with no placeholder. The message says the whole split was cancelled, not
        /// which split order lacked lines.
        /// </summary>
        [EnumExceptionData(Message = "One or more of the Split Orders has no associated Order Lines. The Purchase Order Split operation has been cancelled.", Code = "6022")]
        SplitOrderFailedOrderLinesMissing,
        
        /// <summary>
        /// This member sits among the 6xxx cases, but its code is 1001. Its integer value still
        /// comes from its position in the list, not from its code.
        /// </summary>
        [EnumExceptionData(Message = "An un expected error occurred.", Code = "1001")] 
        UnexpectedError,

        /// <summary>
        /// Code 6023 follows directly after 6022 above, so UnexpectedError's 1001 sits between two
        /// consecutive 6xxx codes.
        /// </summary>
        [EnumExceptionData(Message = "Order authorisation not found.", Code = "6023")]
        OrderAuthorisationNotFound,

        /// <summary>
        /// No user name is inserted. The refusal is stated in general terms.
        /// </summary>
        [EnumExceptionData(Message = "Order already authorised by user.", Code = "6024")]
        OrderAlreadyAuthorisedByUser,

        /// <summary>
        /// Names no entity type, so the wording is the same whatever kind of record was missing.
        /// </summary>
        [EnumExceptionData(Message = "The entity not found.", Code = "6025")]
        EntityNotFound,

        /// <summary>
        /// The text lists the combination in a fixed order: vessel, account, supplier, currency.
        /// </summary>
        [EnumExceptionData(Message = "The vessel, account, supplier, currency combination already exists.", Code = "6026")]
        VesselAccountSupplierCurrencyCombinationAlreadyExists,

        [EnumExceptionData(Message = "An attempt to fetch or save information was rejected as no details were supplied.", Code = "6027")]
        NoDetailsSupplied,

        /// <summary>
        /// Name clashes (6028) and number clashes (6029) for a parent certificate are separate
        /// members, so each can be raised on its own.
        /// </summary>
        [EnumExceptionData(Message = "Parent certificate name already exists.", Code = "6028")]
        MasterCertificateNameAlreadyExists,

        [EnumExceptionData(Message = "Parent certificate number already exists.", Code = "6029")]
        MasterCertificateNumberAlreadyExists,

        /// <summary>
        /// Unlike IMONumberAlreadyExists just below, this message takes no argument and does not
        /// say which vessel already holds the name.
        /// </summary>
        [EnumExceptionData(Message = "Vessel name already exists.", Code = "6030")]
        VesselNameAlreadyExists,

        /// <summary>
        /// One placeholder. The argument fills the "for {0}" part of the text.
        /// </summary>
        [EnumExceptionData(Message = "IMO number already exists for {0}.", Code = "6031")]
        IMONumberAlreadyExists,

        [EnumExceptionData(Message = "Memo to reply id does not exists.", Code = "6032")]
        MemoToReplyIdNotExists,

        /// <summary>
        /// No reason is given in the text. Later merge cases, such as CannotMergeOrderWithStatus
        /// (6119) and CannotMergeEnquiryWithSupplierAttached (6120), carry specific causes.
        /// </summary>
        [EnumExceptionData(Message = "Cannot merge requisition.", Code = "6033")]
        CannotMergeRequisition,

        /// <summary>
        /// One plain sentence with no date slot. The start date it asks the user to check is not
        /// included in the text.
        /// </summary>
        [EnumExceptionData(Message = "This management period overlaps previous entry, please check management start date.", Code = "6034")]
        ManagementServiceOverlapping,

        [EnumExceptionData(Message = "Vessel accounting company already exists.", Code = "6035")]
        VesselAccountingCompanyAlreadyExists,

        /// <summary>
        /// This issue refusal and the authorise refusal below both state the refused action first
        /// and the reason after the full stop.
        /// </summary>
        [EnumExceptionData(Message = "Cannot issue order. No supplier authorised for order.", Code = "6036")]
        IssueOrderFailedNoAuthorisedSupplier,

        [EnumExceptionData(Message = "Cannot authorise order. Authoriser Details not found for current order.", Code = "6037")]
        OrderAuthoriserDetailsNotFound,

        /// <summary>
        /// The status list is literal text inside the message. Changing which statuses block a
        /// rollback means editing this string by hand.
        /// </summary>
        [EnumExceptionData(Message = "Cannot rollback order in RT / RA / RV / PD / SW / PF / OH / ZZ status.", Code = "6038")]
        RollbackFailedInvalidStatusForRollback,

        /// <summary>
        /// Pairs with the status-based rollback case above (6038): that one refuses by status, this
        /// one by stage.
        /// </summary>
        [EnumExceptionData(Message = "Cannot rollback order. Order must be in authorised enquiry / purchase order stage.", Code = "6039")]
        RollbackFailedInvalidStageForRollback,

        /// <summary>
        /// Two placeholders: {0} goes into the rate wording and {1} after "for". With "exchange"
        /// and "EUR", the text reads "No valid historical exchange rate was found for EUR."
        /// </summary>
        [EnumExceptionData(Message = "No valid historical {0} rate was found for {1}.", Code = "6040")]
        NoValidHistoricalDateFoundForCurrency,

        [EnumExceptionData(Message = "Could not find supplier quote detail to be decline.", Code = "6041")]
        DeclineSupplierQuoteDetailsMissing,

        /// <summary>
        /// The rule reads "same or higher effective date", so an equal date falls under this case
        /// as well as a later one.
        /// </summary>
        [EnumExceptionData(Message = "Currency rate already exists with same or higher effective date.", Code = "6042")]
        CurrencyRateAlreadyExists,

        /// <summary>
        /// No count is substituted. The minimum of one is fixed in the wording.
        /// </summary>
        [EnumExceptionData(Message = "Minimum one voucher have to be requested.", Code = "6043")]
        MinimumOneVoucherRequested,

        /// <summary>
        /// Plural "Dates" and no placeholders, so the text does not say which of the two dates
        /// failed.
        /// </summary>
        [EnumExceptionData(Message = "Supplied Dates are not valid.", Code = "6044")]
        InvalidFromDateAndToDate,

        /// <summary>
        /// The "(s)" lets the same fixed text cover one line or several.
        /// </summary>
        [EnumExceptionData(Message = "Order Line(s) already added.", Code = "6045")]
        OrderLinesAlreadyAdded,

        /// <summary>
        /// Three placeholders fill the role list, so formatting needs three arguments. The embedded
        /// \n splits the text onto a second line wherever line breaks are rendered.
        /// </summary>
        [EnumExceptionData(Message = "Only {0}, {1} and {2} can authorise the order.\nFleet manager should be from the technical office of the vessel.", Code = "6046")]
        OrderCanNotBeAuthorise,

        /// <summary>
        /// The duplicate is described as the pair of passport number and passport country, not
        /// either one alone.
        /// </summary>
        [EnumExceptionData(Message = "Crew cannot be saved since a crew with similar Passport Number and Passport Country already exists.", Code = "6047")]
        CrewAlreadyExists,

        /// <summary>
        /// No interface name is inserted. The text only directs the user to an administrator.
        /// </summary>
        [EnumExceptionData(Message = "Could not load implementation for the given interface. Please contact your system administrator.", Code = "6048")]
        ImplementationNotFound,

        [EnumExceptionData(Message = "Could not find Status Details to be saved.", Code = "6049")]
        StatusDetailsNotFound,

        /// <summary>
        /// Plain not-found text for a crew record. CrewAlreadyExists (6047) and
        /// CrewAlreadyExistsInWorkingList (6051) cover the opposite situation.
        /// </summary>
        [EnumExceptionData(Message = "Crew not found.", Code = "6050")]
        CrewNotFound,

        [EnumExceptionData(Message = "Crew already exist in the Working List.", Code = "6051")]
        CrewAlreadyExistsInWorkingList,

        /// <summary>
        /// The "(s)" covers one or many cargo orders without an argument.
        /// </summary>
        [EnumExceptionData(Message = "Cargo order(s) could not be found.", Code = "6052")]
        CargoOrdersNotFound,

        /// <summary>
        /// Two words with no placeholder. The action that needs the justification is not named.
        /// </summary>
        [EnumExceptionData(Message = "Justification Required.", Code = "6053")]
        JustificationRequired,

        [EnumExceptionData(Message = "Vessel management detail not found.", Code = "6054")]
        VesselManagementDetailNotFound,

        [EnumExceptionData(Message = "Superintendent can authorise quote.", Code = "6055")]
        NonAuthenicUserForAuthoriseQuote,

        /// <summary>
        /// Buyer is the only role named, as fixed text. Compare OrderCanNotBeAuthorise, which takes
        /// its roles as arguments.
        /// </summary>
        [EnumExceptionData(Message = "Only buyer can issue the order.", Code = "6056")]
        OrderCanNotBeIssued,

        /// <summary>
        /// The "&amp;" is plain text. Composite formatting treats only braces specially, so no
        /// escaping is needed.
        /// </summary>
        [EnumExceptionData(Message = "Combination of certificate name & annotation already exists.", Code = "6057")]
        VesselCertificateNameAnnotationCombinationAlreadyExists,

        [EnumExceptionData(Message = "Next Of Kin already exists.", Code = "6058")]
        CrewNextOfKinAlreadyExists,

        [EnumExceptionData(Message = "This certificate is not aaplicable for vessel type of selected vessel.", Code = "6059")]
        CertificateVesslTypeCombinationDoesntExists,

        [EnumExceptionData(Message = "SIRE number already exist.", Code = "6060")]
        CertificateSIRENumberAlreadyExists,

        [EnumExceptionData(Message = "Email id already exists.", Code = "6061")]
        CrewEmailIdAlreadyExists,

        /// <summary>
        /// Same lead sentence as the freight-code case below. Only the missing code differs: tax
        /// here (6062), freight there (6063).
        /// </summary>
        [EnumExceptionData(Message = "Cannot perform operation. Tax code is missing.", Code = "6062")]
        InvoiceCannotBeProceededDueToTaxCode,

        [EnumExceptionData(Message = "Cannot perform operation. Freight code is missing.", Code = "6063")]
        InvoiceCannotBeProceededDueToFreightCode,

        /// <summary>
        /// States only that the totals differ. Neither total is passed in or shown.
        /// </summary>
        [EnumExceptionData(Message = "Current and projected invoice total does not match.", Code = "6064")]
        InvoiceTotalDoesNotMatch,

        /// <summary>
        /// Two placeholders, posting date first and invoice date second. Passing them in the other
        /// order produces a message that contradicts itself.
        /// </summary>
        [EnumExceptionData(Message = "Posting date selected {0} is before invoice date {1}.", Code = "6065")]
        InvoicePostingDateAfterInvoiceDate,

        /// <summary>
        /// The letters ZP are fixed text and are not filled from an argument.
        /// </summary>
        [EnumExceptionData(Message = "ZP account id found.", Code = "6066")]
        AccountIDZPFound,

        /// <summary>
        /// One placeholder, the account id that was rejected.
        /// </summary>
        [EnumExceptionData(Message = "Invalid account id {0} found.", Code = "6067")]
        InvalidAccountIDFound,

        /// <summary>
        /// {0} is the vessel short code and {1} the account id. Callers must pass them in that
        /// order.
        /// </summary>
        [EnumExceptionData(Message = "Invalid vessel short code {0} found for account id {1}.", Code = "6068")]
        InvalidVesselShortCodeFound,

        /// <summary>
        /// Two placeholders in the same order as InvalidVesselShortCodeFound above: short code
        /// first, account id second.
        /// </summary>
        [EnumExceptionData(Message = "Vessel short code {0} should be empty for account id {1}.", Code = "6069")]
        VesselShortCodeToBeEmpty,

        [EnumExceptionData(Message = "Invoice already posted.", Code = "6070")]
        InvoiceAlreadyPosted,

        /// <summary>
        /// Two placeholders, voyage code then account id, in the same order as the vessel short
        /// code pair above.
        /// </summary>
        [EnumExceptionData(Message = "Invalid voyage code {0} found for account id {1}.", Code = "6071")]
        InvalitalteFenCodeFound,

        /// <summary>
        /// Counterpart of the previous member for a voyage code that should have been left empty.
        /// The argument order is the same.
        /// </summary>
        [EnumExceptionData(Message = "Voyage code {0} should be empty for account id {1}.", Code = "6072")]
        VoyageCodeCodeToBeEmpty,

        /// <summary>
        /// The code moves from 6072 to 6074 here, and no member carries 6073. {0} is the voucher.
        /// </summary>
        [EnumExceptionData(Message = "Journal type is missing for voucher {0}.", Code = "6074")]
        JournalTypeMissing,

        /// <summary>
        /// {0} again stands for the voucher, as in JournalTypeMissing above.
        /// </summary>
        [EnumExceptionData(Message = "Control account number is missing for voucher {0}.", Code = "6075")]
        ControlAccountMissing,

        [EnumExceptionData(Message = "Counter table not setup", Code = "6075")]
        CounterTableNotSetup,

        [EnumExceptionData(Message = "The order can be issued in authorise enquiry stage only.", Code = "6076")]
        OrderCanBeIssuedInAuthoriseEnquiryStageOnly,

        /// <summary>
        /// Two clauses joined by a comma. No order or cargo identifier is inserted.
        /// </summary>
        [EnumExceptionData(Message = "Cannot remove the cargo, Cargo already received for this freight order.", Code = "6077")]
        CannotRemoveCargoAlreadyReceivedForFreightOrder,

        /// <summary>
        /// {0} appears once here, but the next member repeats {0} twice. One argument is enough for
        /// both, since String.Format reuses an index wherever it appears.
        /// </summary>
        [EnumExceptionData(Message = "Multiple '{0}' cannot be added for one crew.", Code = "6078")]
        CrewDocumentInvalidForMultipleAllowed,

        /// <summary>
        /// The same {0} appears twice, so a single argument fills both places.
        /// </summary>
        [EnumExceptionData(Message = "'{0}' for country already exists. Multiple '{0}' cannot be added for one country.", Code = "6079")]
        CrewDocumentInvalidForMultipleCountry,

        /// <summary>
        /// {0} is the invoice voucher whose detail lines are absent.
        /// </summary>
        [EnumExceptionData(Message = "Detail lines are missing for invoice voucher {0}.", Code = "6080")]
        InvoiceDetailsMissing,

        /// <summary>
        /// The text tells the user to refresh the accounting company and save again. It gives no
        /// detail of which status differed.
        /// </summary>
        [EnumExceptionData(Message = "Accounting company status does not match with existing company. Please refresh accounting company before saving again.", Code = "6081")]
        StatusMismtachForAccountingCompany,

        [EnumExceptionData(Message = "No main engine found.", Code = "6082")]
        NoMainEngineFound,

        /// <summary>
        /// Primary address (6083) and primary contact (6084) each have their own already-exists
        /// member.
        /// </summary>
        [EnumExceptionData(Message = "Primary address already exists.", Code = "6083")]
        PrimaryAddressAlreadyExists,

        [EnumExceptionData(Message = "Primary contact already exists.", Code = "6084")]
        PrimaryContactAlreadyExists,

        /// <summary>
        /// {0} is the status the selected work order needs to have.
        /// </summary>
        [EnumExceptionData(Message = "Selected work order status should be {0}.", Code = "6085")]
        InvalidWorkOrderStatus,

        /// <summary>
        /// Fixed text, with no buyer or order identifier inserted.
        /// </summary>
        [EnumExceptionData(Message = "Buyer details not found.", Code = "6086")]
        BuyerDetailsNotFound,

        [EnumExceptionData(Message = "Active Service record cannot be deleted.", Code = "6087")]
        ActiveServiceRecordDeleteNotAllowed,

        /// <summary>
        /// Starts the confirm-payment checks, 6088 to 6093. Codes 6088, 6090, 6091 and 6092 each
        /// report selected invoices that do not share one value.
        /// </summary>
        [EnumExceptionData(Message = "Invalid invoices found having multiple accounting companies.", Code = "6088")]
        ConfirmPaymentInvalidInvoiceMultipleCoy,

        /// <summary>
        /// Sits inside the payment group but reports an empty result rather than a mismatch.
        /// </summary>
        [EnumExceptionData(Message = "Invoices not found for parameters passed.", Code = "6089")]
        InvoicesNotFoundParameter,

        [EnumExceptionData(Message = "Invalid invoices found having multiple suppliers.", Code = "6090")]
        ConfirmPaymentInvalidInvoiceMultipleSupplier,

        /// <summary>
        /// Currency member of the payment mismatch group, between the supplier check (6090) and the
        /// bank account check (6092).
        /// </summary>
        [EnumExceptionData(Message = "Invalid invoices found having multiple currencies.", Code = "6091")]
        ConfirmPaymentInvalidInvoiceMultipleCurrency,

        [EnumExceptionData(Message = "Invalid invoices found having multiple bank accounts.", Code = "6092")]
        ConfirmPaymentInvalidInvoiceMultipleBankAccount,

        [EnumExceptionData(Message = "Payment date missing.", Code = "6093")]
        ConfirmPaymentInvalidPaymentDate,

        [EnumExceptionData(Message = "Order lines missing.", Code = "6094")]
        OrderLinesMissing,

        [EnumExceptionData(Message = "From and To date time is overlapping", Code = "6095")]
        FlightDetailsOverlapping,

        [EnumExceptionData(Message = "Selected job cannot be deleted as it is being used in Schedule Task.", Code = "6095")]
        DeleteJobException,

        [EnumExceptionData(Message = "Department already exists.", Code = "6096")]
        DepartmentAlreadyExists,

        /// <summary>
        /// Two quantity checks work together. This one needs at least one line above 0; the next
        /// one needs every line to be above 0.
        /// </summary>
        [EnumExceptionData(Message = "Atleast 1 order line quantity should be greater than 0.", Code = "6097")]
        Atleast1OrderLineQuantityGreaterThanZero,

        [EnumExceptionData(Message = "Order Line(s) quantity should be greater than 0.", Code = "6098")]
        OrderLinesQuantityGreaterThanZero,

        /// <summary>
        /// {0} is the lower bound for the parent's running hours. "Greater than or equal" accepts a
        /// value equal to {0}.
        /// </summary>
        [EnumExceptionData(Message = "Parent component counter running hours should be greater than or equal to {0}.", Code = "6099")]
        ParentComponentCounterGreaterThanOrEqualToChild,

        /// <summary>
        /// Mirror of the parent case: {0} is the upper bound for the child's running hours, and a
        /// value equal to it is accepted.
        /// </summary>
        [EnumExceptionData(Message = "Child component counter running hours should be less than or equal to {0}.", Code = "6100")]
        ChildComponentCounterLessThanOrEqualToParent,

        [EnumExceptionData(Message = "Seafarer is already approved or ready for same or another vessel. Please check planning details.", Code = "6101")]
        PlanningApprovedReadyOverlap,

        /// <summary>
        /// {0} is the date the new reading must come after. "Greater than" rejects an equal date,
        /// unlike CounterReadingDateGreaterThanOrEqualTo further down.
        /// </summary>
        [EnumExceptionData(Message = "Counter reading date should be greater than {0}.", Code = "6102")]
        CounterReadingDateShouldBeGreater,

        /// <summary>
        /// No placeholder, so neither the reading value nor the counter is named.
        /// </summary>
        [EnumExceptionData(Message = "Invalid counter reading.", Code = "6103")]
        InvalidCounterReading,

        /// <summary>
        /// {0} is the purchase control account that was found with its bank flag set.
        /// </summary>
        [EnumExceptionData(Message = "Invalid purchase control account {0} having bank flag on.", Code = "6104")]
        InvalidPurchaseLedgerControlAccountWithBankFlagOn,

        [EnumExceptionData(Message = "Cannot manufactured order. Order must be in order issued status.", Code = "6105")]
        FailedManufacturedOrderStatus,

        [EnumExceptionData(Message = "Enquired quantity can be changed only in requisition or enquiry stage.", Code = "6106")]
        CannotChangedEnquiredQuantityInRequisitionAndEnquiryStage,

        [EnumExceptionData(Message = "Job with same name & type already exixts.", Code = "6107")]
        JobAlreadyExists,

        /// <summary>
        /// Same wording pattern as the cancel case CancelFailedOrderAddedInFO (6112) further down,
        /// with "rollback" in place of "cancel".
        /// </summary>
        [EnumExceptionData(Message = "Order added in freight order. Cannot rollback order.", Code = "6108")]
        RollbackFailedOrderAddedInFO,

        [EnumExceptionData(Message = "Cannot cancel order. Order must be in purchase order stage.", Code = "6109")]
        CancelFailedInvalidStageForCancel,

        /// <summary>
        /// Uses the same status list as the rollback case 6038. The two strings are stored
        /// separately, so a list change has to be made in each one.
        /// </summary>
        [EnumExceptionData(Message = "Cannot cancel order in RT / RA / RV / PD / SW / PF / OH / ZZ status.", Code = "6110")]
        CancelFailedInvalidStatusForCancel,

        /// <summary>
        /// The cancel checks 6109 to 6112 follow the rollback checks: by stage, by status, by
        /// recorded invoice and by freight order.
        /// </summary>
        [EnumExceptionData(Message = "Invoice recorded for order. Cannot cancel order.", Code = "6111")]
        CancelFailedInvoiceExists,

        [EnumExceptionData(Message = "Order added in freight order. Cannot cancel order.", Code = "6112")]
        CancelFailedOrderAddedInFO,

        /// <summary>
        /// On hold and cancelled summaries have to be requested apart from the other status
        /// summaries. The text states this as a fixed rule with no argument.
        /// </summary>
        [EnumExceptionData(Message = "On hold and cancelled status summary cannot be retreived with other status summaries.", Code = "6113")]
        WrongStatusForSummaries,

        [EnumExceptionData(Message = "Order already moved in another status.", Code = "6114")]
        OrderAlreadyMovedInAnotherStatus,

        /// <summary>
        /// Fixed text with no order identifier. It explains that receipt by the vessel locks the
        /// order's status.
        /// </summary>
        [EnumExceptionData(Message = "Order marked as received by vessel, so you cannot change the order status.", Code = "6115")]
        OrderReceivedByVessel,

        /// <summary>
        /// No location name is inserted. LocationExists (6271) is the variant that names where the
        /// clash is.
        /// </summary>
        [EnumExceptionData(Message = "Location already added on this vessel.", Code = "6116")]
        LocationAlreadyAdded,

        [EnumExceptionData(Message = "Part name and maker's reference number already exists in vessel inventory.", Code = "6117")]
        PartNameAndMakerReferenceNumberAlreadyExists,

        /// <summary>
        /// The formula is fixed text: invoice amount against received amount plus bank charges plus
        /// exchange difference. EntityReceivableFinalizeBaseAmountValidation later adds withholding
        /// tax to the same sum.
        /// </summary>
        [EnumExceptionData(Message = "Invoice amount is not equal to Received amount + Bank Charges + Exchange difference", Code = "6118")]
        ReceivableFinalizeBaseAmountValidation,

        /// <summary>
        /// {0} is the order status that blocks the merge.
        /// </summary>
        [EnumExceptionData(Message = "Cannot merge order with {0} status.", Code = "6119")]
        CannotMergeOrderWithStatus,

        [EnumExceptionData(Message = "Cannot merge enquiry with supplier attached.", Code = "6120")]
        CannotMergeEnquiryWithSupplierAttached,

        [EnumExceptionData(Message = "Account code missing cannot merge order.", Code = "6121")]
        AccountCodeMissingCannotMergeOrder,

        /// <summary>
        /// No placeholder, so the text does not name which amount was null.
        /// </summary>
        [EnumExceptionData(Message = "Amount cannot be null.", Code = "6122")]
        NullAmountInvalid,

        /// <summary>
        /// See ComponentNameExistsAsDeleted (6255) for the case where the clashing component is a
        /// deleted one.
        /// </summary>
        [EnumExceptionData(Message = "Component with same name already exists.", Code = "6123")]
        ComponentNameExists,

        [EnumExceptionData(Message = "Invoice can be deleted in invoice available for posting status only", Code = "6124")]
        InvoiceCanBeDeletedInInvoiceAvailableForPostingStatusOnly,

        /// <summary>
        /// Three supplier-change refusals run from 6125 to 6127: wrong stage, blocked status, and
        /// invoice already recorded.
        /// </summary>
        [EnumExceptionData(Message = "The supplier can be changed in purchasing stage only", Code = "6125")]
        SupplierCanBeChangedInPurchasingStageOnly,

        [EnumExceptionData(Message = "The supplier can not be changed in cancel and on-hold status", Code = "6126")]
        SupplierCanNotBeChangedInCancelAndOnHoldStatus,

        [EnumExceptionData(Message = "Invoice recorded for order. The supplier can not be changed", Code = "6127")]
        SupplierCanNotBeChangedInvoiceRecorded,

        /// <summary>
        /// The minimum of one hazard is written into the text and has no placeholder.
        /// </summary>
        [EnumExceptionData(Message = "Risk assessment should have atleast one hazard added", Code = "6128")]
        HazardsRequired,

        /// <summary>
        /// The threshold of 3 is fixed text in the message. If the rule that enforces it changes,
        /// this string does not change with it.
        /// </summary>
        [EnumExceptionData(Message = "Add further control measures for all hazards with risk factor 3 or more.", Code = "6129")]
        AdditionalControlMeasureRequired,

        [EnumExceptionData(Message = "Work done date cannot be less than initial meter reading date.", Code = "6130")]
        PreviousCounterReadingNotAvailable,

        /// <summary>
        /// The one-month limit is fixed in the text, with no placeholder.
        /// </summary>
        [EnumExceptionData(Message = "Report work done date & last meter reading date difference should not be greater than a month.", Code = "6131")]
        InvalidReadingsDateDifference,

        [EnumExceptionData(Message = "The comparator invoice can only be deleted in pending or disputed status", Code = "6132")]
        ComparatorInvoiceCanBeDeletedInPendingOrDisputedStatusOnly,

        [EnumExceptionData(Message = "Credit note invoice list can not be empty", Code = "6133")]
        CreditNoteListCanNotEmpty,

        [EnumExceptionData(Message = "Credit notes for invoice do not match", Code = "6133")]
        OffsetInvoicesNotFound,

        /// <summary>
        /// The offsetting checks from here to 6137 require one currency, one supplier, posted
        /// status and a zero balance across the invoice and its credit notes.
        /// </summary>
        [EnumExceptionData(Message = "Multiple currencies found on invoice / credit notes", Code = "6134")]
        OffsetInvoicesMultipleCurrencies,

        [EnumExceptionData(Message = "Multiple suppliers found on invoice / credit notes", Code = "6135")]
        OffsetInvoicesMultipleSuppliers,

        [EnumExceptionData(Message = "Both invoice / all credit notes needs to be in posted status for offsetting", Code = "6136")]
        OffsetInvoicesNotInPostedStatus,

        /// <summary>
        /// Zero is written into the text, so the expected balance is not passed in.
        /// </summary>
        [EnumExceptionData(Message = "Purchase invoice total amount and credit notes total amount should balance out to 0", Code = "6137")]
        OffsetInvoicesNotBalancedToZero,

        /// <summary>
        /// {0} is the voucher whose purchase ledger control account does not match.
        /// </summary>
        [EnumExceptionData(Message = "Current purchase ledger control account does not match on ledger for voucher {0}", Code = "6138")]
        PurchaseLedgerControlAccountMismatch,

        [EnumExceptionData(Message = "Invalid work order", Code = "6139")]
        InvalidWorkOrder,

        /// <summary>
        /// No module name is inserted. The text is the same for every module lookup.
        /// </summary>
        [EnumExceptionData(Message = "Module not found", Code = "6140")]
        ModuleNotFound,

        [EnumExceptionData(Message = "Auxiliary Id(s) missing", Code = "6141")]
        AuxiliaryIdsMissing,

        [EnumExceptionData(Message = "A Vessel group by this name already exists.", Code = "6142")]
        VesselGroupAlreadyNameExists,

        /// <summary>
        /// {0} is the maximum count. With 2, the text reads "Work order cannot be rescheduled more
        /// than 2 time(s)."
        /// </summary>
        [EnumExceptionData(Message = "Work order cannot be rescheduled more than {0} time(s).", Code = "6143")]
        RescheduleMaximumCount,

        /// <summary>
        /// {0} is the latest date a reschedule may reach.
        /// </summary>
        [EnumExceptionData(Message = "Reschedule can be done till {0}.", Code = "6144")]
        RescheduleMaximumDate,

        [EnumExceptionData(Message = "Only calender based job can be rescheduled.", Code = "6145")]
        RescheduleCalenderBasedJob,

        /// <summary>
        /// {0} is a number of weeks, placed before the word "weeks".
        /// </summary>
        [EnumExceptionData(Message = "Reschedule cannot be done for less than {0} weeks.", Code = "6146")]
        RescheduleMaximumWeekCount,

        [EnumExceptionData(Message = "Control not found", Code = "6147")]
        ControlNotFound,

        [EnumExceptionData(Message = "Fleet for selected office and department already exists.", Code = "6146")]
        FleetAlreadyExistsForOfficeAndDepartment,

        /// <summary>
        /// {0} is the fleet type, placed before the word "type".
        /// </summary>
        [EnumExceptionData(Message = "Fleet name already exists for {0} type fleet.", Code = "6147")]
        FleetNameAlreadyExists,

        /// <summary>
        /// Invoice creation is refused by order stage here (6148) and by order status in the next
        /// member (6149).
        /// </summary>
        [EnumExceptionData(Message = "Can not create invoice if order stage is requisition, enquiry or authorised enquiry", Code = "6148")]
        CanNotCreateInvoiceIfOrderStageIsRequisitionEnquiryOrAuthorisedEnquiry,

        [EnumExceptionData(Message = "Can not create invoice if order status is cancel or onhold", Code = "6149")]
        CanNotCreateInvoiceIfOrderStatusIsCancelOrOnhold,

        /// <summary>
        /// Fixed text. InvoiceDetailsMissing (6080) is the variant that names the voucher.
        /// </summary>
        [EnumExceptionData(Message = "Invoice detail lines are missing", Code = "6150")]
        InvoiceDetailLinesAreMissing,

        [EnumExceptionData(Message = "Table name is missing", Code = "6151")]
        TableNameMissing,

        /// <summary>
        /// {0} is the cutoff date. "On or before" means that date itself is also rejected.
        /// </summary>
        [EnumExceptionData(Message = "Work order cannot be rescheduled on or before {0}.", Code = "6152")]
        RescheduleMinimumDate,

        [EnumExceptionData(Message = "Control must have unique GUID", Code = "6153")]
        ControlMustHaveUniqueControlGUID,

        [EnumExceptionData(Message = "Already open checklist exist for selected risk assessment.", Code = "6154")]
        AlreadyOpenChecklist,

        /// <summary>
        /// Supplier-order counterpart of PurchaseOrderNotFound (6016), with no identifier slot.
        /// </summary>
        [EnumExceptionData(Message = "Supplier order not found.", Code = "6155")]
        SupplierOrderNotFound,

        [EnumExceptionData(Message = "Work activity already exist.", Code = "6156")]
        WorkActivityAlreadyExist,

        [EnumExceptionData(Message = "Invoice schedule date previews are missing", Code = "6157")]
        ScheduleDatePreviewsMissing,

        /// <summary>
        /// {0} is the latest due date to which a ship's work order can be scheduled.
        /// </summary>
        [EnumExceptionData(Message = "Ships work order can be scheduled till {0}.", Code = "6158")]
        ShipsWOScheduleMaximumDueDate,

        /// <summary>
        /// Two placeholders: passport number first, PCN second. DocumentNumberAlreadyExists later
        /// uses the same order.
        /// </summary>
        [EnumExceptionData(Message = "Passport Number {0} exists for PCN {1}.", Code = "6159")]
        PassportNumberAlreadyExists,

        [EnumExceptionData(Message = "Engine Log Book details already exist for this time slot.", Code = "6160")]
        EngineLogBookAlreadyExists,

        [EnumExceptionData(Message = "Duplicate schedule dates found.", Code = "6159")]
        DuplicateScheduleDatesFound,

        [EnumExceptionData(Message = "Only Last Closed Record of that Work Order can be edited.", Code = "6161")]
        LastClosedWorkOrder,

        /// <summary>
        /// {0} is the number of days after closure during which editing is still allowed.
        /// </summary>
        [EnumExceptionData(Message = "Work Order cannot be edited after {0} days of its closure.", Code = "6162")]
        EditWorkOrderDaysCount,

        [EnumExceptionData(Message = "Work Order of Type Week cannot be edited.", Code = "6163")]
        EditWeeklyWorkOrder,

        [EnumExceptionData(Message = "No log book details found to submit for this vessel and date", Code = "6164")]
        SubmitLogBookNotFound,

        [EnumExceptionData(Message = "Invoice cannot be issued from this site.", Code = "6165")]
        CannotIssueInvoiceFromSite,

        /// <summary>
        /// No status is inserted. The text only says the invoice already has the requested status.
        /// </summary>
        [EnumExceptionData(Message = "Invoice already in desired status so cannot change status.", Code = "6166")]
        InvoiceStatusIncorrectOnIssue,

        [EnumExceptionData(Message = "Invoice header currency invalid for supplier company.", Code = "6167")]
        InvoiceCurrencyInvalidForSupplier,

        /// <summary>
        /// {0} comes after the colon and should already be one joined string. Composite formatting
        /// writes a collection argument through its ToString result, not as its items.
        /// </summary>
        [EnumExceptionData(Message = "Invoice having detail line(s) with invalid sales accounts. Account(s): {0}", Code = "6168")]
        InvoiceWithDetailLineHavingInvalidAcc,

        [EnumExceptionData(Message = "Supplier bank missing.", Code = "6169")]
        SupplierBankMissing,

        [EnumExceptionData(Message = "Invoice with detail lines found lacking aux codes.", Code = "6170")]
        InvoiceLacksDetailAuxCode,

        /// <summary>
        /// No invoice or group identifier is passed in. The one-invoice-per-group rule is fixed in
        /// the text.
        /// </summary>
        [EnumExceptionData(Message = "Other invoice(s) in a group selected. We can select only one invoice in a group at a time.", Code = "6171")]
        OtherInvoicesInGroupForIssue,

        [EnumExceptionData(Message = "Invoice issue out of sequence since invoice(s) unissued in group having earlier invoice date.", Code = "6172")]
        OutOfSequenceGroupInvoiceIssued,

        /// <summary>
        /// The 7-day limit is written into the text itself and has no placeholder. A different
        /// limit in code would not show up in this message.
        /// </summary>
        [EnumExceptionData(Message = "Invoice more than 7 days old. It has to be 7 days or within 7 days from today to issue.", Code = "6173")]
        InvoiceDateMoreThanXDaysOld,

        [EnumExceptionData(Message = "Invoice description is missing.", Code = "6174")]
        InvoiceNotesMissing,

        /// <summary>
        /// Two placeholders, the record kind first and the day count second. For example,
        /// "Timesheet" and 30 give "Timesheet cannot be edited after 30 days."
        /// </summary>
        [EnumExceptionData(Message = "{0} cannot be edited after {1} days.", Code = "6175")]
        EditRecordLockInPeriodExceeded,

        [EnumExceptionData(Message = "Please approve previous records pending for Approval", Code = "6176")]
        PreviousApprovalPending,

        /// <summary>
        /// No record identifier is inserted.
        /// </summary>
        [EnumExceptionData(Message = "Selected Record is already approved.", Code = "6177")]
        RecordApproved,

        /// <summary>
        /// {0} is the kind of record, placed between "Approve" and "record".
        /// </summary>
        [EnumExceptionData(Message = "Approve {0} record cannot be edited.", Code = "6178")]
        CannotEditApprovedRecord,

        [EnumExceptionData(Message = "Order currency not found.", Code = "6179")]
        OrderCurrencyNotFound,

        [EnumExceptionData(Message = "Invoice currency not found.", Code = "6180")]
        InvoiceCurrencyNotFound,

        /// <summary>
        /// {0} names the kind of approved record that cannot be deleted, in the same way
        /// CannotEditApprovedRecord uses {0}.
        /// </summary>
        [EnumExceptionData(Message = "Cannot delete approved {0} record ", Code = "6181")]
        CannotDeleteApprovedRecord,

        /// <summary>
        /// Says From cannot be greater than To, so equal dates are not covered by this wording.
        /// </summary>
        [EnumExceptionData(Message = "Budget From Date can not be greater than To Date.", Code = "6182")]
        InvalidBudgetFromAndToDate,

        /// <summary>
        /// Enquiry stage is the only stage named, both for authorising a supplier (6183) and for
        /// changing the supplier order currency (6184).
        /// </summary>
        [EnumExceptionData(Message = "The supplier can be authorised in enquiry stage only.", Code = "6183")]
        SupplierCanBeAuthorisedInEnquiryStageOnly,

        [EnumExceptionData(Message = "The supplier order currency can be changed in enquiry stage only.", Code = "6184")]
        SupplierOrderCurrencyCanBeChangedInEnquiryStageOnly,

        [EnumExceptionData(Message = "Fleet for selected client already exists.", Code = "6185")]
        FleetAlreadyExistsForClient,

        [EnumExceptionData(Message = "Cost split up description for selected account code already exists.", Code = "6186")]
        CostSplitUpDescriptionAlreadyExists,

        /// <summary>
        /// The ranges 0.01 to 999 here and 0.01 to 99 in the next three members appear only as
        /// text. The checks that enforce them live elsewhere and must be kept in step by hand.
        /// </summary>
        [EnumExceptionData(Message = "Design consumption should be between 0.01 and 999", Code = "6186")]
        InvalidDesignConsumption,

        [EnumExceptionData(Message = "Design consumption speed should be between 0.01 and 99", Code = "6187")]
        InvalidDesignConsumptionSpeed,

        [EnumExceptionData(Message = "Keel to masthead height should be between 0.01 and 99", Code = "6188")]
        InvalidKeelMastHead,

        [EnumExceptionData(Message = "Keel to top hatchcover height should be between 0.01 and 99", Code = "6189")]
        InvalidKeelHatchCover,

        [EnumExceptionData(Message = "Start date cannot be greater than end date", Code = "6190")]
        InvalidStartDate,

        /// <summary>
        /// Three defect date rules, 6191 to 6193, together order the dates as reported, then
        /// estimated start, then estimated completion.
        /// </summary>
        [EnumExceptionData(Message = "Reported date cannot be greater than estimated completion date", Code = "6191")]
        InvalidDefectReportDate,

        [EnumExceptionData(Message = "Reported date cannot be greater than estimated start date", Code = "6192")]
        InvalidDefectEstimatedStartDate,

        [EnumExceptionData(Message = "Estimated start date cannot be greater than estimated completion date", Code = "6193")]
        InvalidDefectEstimatedCompletionDate,

        /// <summary>
        /// No cost element identifier is inserted.
        /// </summary>
        [EnumExceptionData(Message = "Budget cost element not found", Code = "6194")]
        BudgetCostElementNotFound,

        [EnumExceptionData(Message = "Change Not Implemented", Code = "6195")]
        ChangeNotImplemented,

        /// <summary>
        /// A currency change for an order is blocked by a recorded invoice (6196) or by stage
        /// (6197). OrderCurrencyCanBeChangedInPurchaseOrder (6362) later names only the purchase
        /// order stage.
        /// </summary>
        [EnumExceptionData(Message = "The order currency cannot be changed since the invoice has been recorded", Code = "6196")]
        OrderCurrencyCanNotBeChangedInvoiceRecorded,

        [EnumExceptionData(Message = "The order currency can be changed in purchase order and freight order stage only", Code = "6197")]
        OrderCurrencyCanBeChangedInPurchaseOrderAndFreightOrderStageOnly,

        [EnumExceptionData(Message = "Base currency not found", Code = "6198")]
        BaseCurrencyNotFound,

        /// <summary>
        /// Fixed text. The order lines lacking certificates are not listed.
        /// </summary>
        [EnumExceptionData(Message = "Certificates not received for orderlines", Code = "6199")]
        OrderLineCertificatesNotReceived,

        /// <summary>
        /// PD and RV are fixed text. Both also appear in the rollback and cancel status lists
        /// above.
        /// </summary>
        [EnumExceptionData(Message = "Order can only be closed in PD or RV status", Code = "6200")]
        InvalidStatusForOrderClosure,

        /// <summary>
        /// PL is fixed text, and no status is passed in.
        /// </summary>
        [EnumExceptionData(Message = "Order can only be cancelled in PL status", Code = "6201")]
        InvalidStatusForCancelDraftOrder,

        [EnumExceptionData(Message = "Task already added on this vessel.", Code = "6202")]
        TaskAlreadyAdded,

        /// <summary>
        /// {0} is the highest number of active fleets a user may hold.
        /// </summary>
        [EnumExceptionData(Message = "User cannot have more than {0} active fleets.", Code = "6203")]
        UserMaximumFleetLimitExceed,

        /// <summary>
        /// Two dates, read from "between {0} to {1}": {0} is the earliest and {1} the latest
        /// allowed reschedule date.
        /// </summary>
        [EnumExceptionData(Message = "Defect work order reschedule can be done between {0} to {1}.", Code = "6204")]
        DefectWorkOrderRescheduleMinMaxDate,

        [EnumExceptionData(Message = "The management contract has ended, no further actions can be completed under this contract.", Code = "6205")]
        VesselManagementEnd,

        /// <summary>
        /// Refers to the purchasing end date in words, without inserting the date.
        /// </summary>
        [EnumExceptionData(Message = "Invoices for selected vessel cannot be processed. Purchasing end date has already passed.", Code = "6206")]
        ManagementPurchasingDateEnd,

        [EnumExceptionData(Message = "Cannot Reassign Report Form Mapped to Job", Code = "6207")]
        MappedReportForm,

        /// <summary>
        /// {0} names the part of the report that still needs mandatory fields. The next member uses
        /// {0} the same way for causations.
        /// </summary>
        [EnumExceptionData(Message = "Please Complete all mandatory fields in {0}.", Code = "6208")]
        HazOccManFlds,

        [EnumExceptionData(Message = "Please Select at least one Causation in {0}.", Code = "6209")]
        HazOccCausationFlds,

        /// <summary>
        /// Unlike the two members above, this one has no placeholder.
        /// </summary>
        [EnumExceptionData(Message = "Please Complete all Open Actions.", Code = "6210")]
        HazOccActionFlds,

        /// <summary>
        /// Delete-side counterpart of MappedReportForm (6207). Both refer to report forms mapped to
        /// jobs.
        /// </summary>
        [EnumExceptionData(Message = "Cannot delete report form. Selected report form mapped to one or more job(s).", Code = "6211")]
        ReportFormMappedToJobs,

        [EnumExceptionData(Message = "Payscale Template with same description already exists.", Code = "6212")]
        PaysacleTemplateDescriptionAlreadyExists,

        [EnumExceptionData(Message = "Contract with same description already exists.", Code = "6213")]
        PayrollContractDescriptionAlreadyExists,

        [EnumExceptionData(Message = "Computer Online Test has already been conducted for the same date.", Code = "6214")]
        ComputerTestAlreadyConductedOnDate,

        [EnumExceptionData(Message = "Spoken English Test has already been conducted for the same date.", Code = "6215")]
        SpokenTestAlreadyConductedOnDate,

        /// <summary>
        /// Covers both tests on the same date. The single-test cases above have their own codes,
        /// 6214 and 6215.
        /// </summary>
        [EnumExceptionData(Message = "Computer Online and Spoken English Test have already been conducted for the same date.", Code = "6216")]
        MarlinsTestAlreadyConductedOnDate,

        [EnumExceptionData(Message = "Old supplier and new supplier currency is mismatched.", Code = "6217")]
        OldSupplierAndNewSupplierCurrencyIsMismatched,

        /// <summary>
        /// Three blockers share one message: mapped jobs, child components and mapped spares. The
        /// text does not say which one applies.
        /// </summary>
        [EnumExceptionData(Message = "Component with mapped jobs, child components or mapped spares cannot be deleted.", Code = "6218")]
        DeleteComponentException,

        /// <summary>
        /// TQ is fixed text.
        /// </summary>
        [EnumExceptionData(Message = "Supplier status should be in TQ.", Code = "6219")]
        SupplierStatusShouldInTQ,

        [EnumExceptionData(Message = "Purchasing manager and technical manager required to authorise order.", Code = "6220")]
        PurchasingManagerAndTechnicalManagerRequiredToAuthorisedOrder,

        [EnumExceptionData(Message = "Selected category cannot be inactive since it is in use.", Code = "6221")]
        CategoryCannotInactiveAsItIsInUse,

        [EnumExceptionData(Message = "Category name should not be same for its parent category name.", Code = "6222")]
        CategoryNameShouldNotBeSameForItsParentCategoryName,

        [EnumExceptionData(Message = "Category name already exists.", Code = "6223")]
        CategoryNameAlreadyExist,

        /// <summary>
        /// Pairs with ChildCertifcateDeleteRequired (6266). The texts ask for children to be
        /// deleted before the parent, and for the parent to be restored before anything under it.
        /// </summary>
        [EnumExceptionData(Message = "Restore the parent certificate first.", Code = "6224")]
        RestoreParentCertificateRequired,

        [EnumExceptionData(Message = "The type name already exists.", Code = "6225")]
        TypeNameAlreadyExists,

        [EnumExceptionData(Message = "Attribute type already exists.", Code = "6226")]
        AttributeTypeAlreadyExists,

        [EnumExceptionData(Message = "The role name already exists.", Code = "6227")]
        RoleNameAlreadyExists,

        [EnumExceptionData(Message = "Voyage is not editable.", Code = "6228")]
        VoyageNotEditable,

        [EnumExceptionData(Message = "Voyage Code already exists.", Code = "6229")]
        VoyageCodeAlreadyExist,

        /// <summary>
        /// {0} is the account code id found to be duplicated.
        /// </summary>
        [EnumExceptionData(Message = "Account code with id {0} already exists in account master.", Code = "6230")]
        DuplicateAccountCodeFoundInRequest,

        [EnumExceptionData(Message = "Please add compulsory fields in vessel setup", Code = "6231")]
        VoyageDetailsNotSetupForVessel,

        /// <summary>
        /// {0} is the summary account id whose child accounts are still active.
        /// </summary>
        [EnumExceptionData(Message = "Summary account code with id {0} has active child accounts.", Code = "6232")]
        SummaryAccountWithActiveChild,

        [EnumExceptionData(Message = "Root level summary account can not be deleted.", Code = "6233")]
        SummaryMainParentAccountCannotBeDeleted,

        /// <summary>
        /// AP, C and RJ are fixed status letters in the text.
        /// </summary>
        [EnumExceptionData(Message = "Cannot cancel JSA in status AP/C/RJ", Code = "6234")]
        CancelJSAException,

        [EnumExceptionData(Message = "Job can be sent to office for approval only in Approval Pending status", Code = "6235")]
        SendJSAToOfficeException,

        [EnumExceptionData(Message = "Kindly create port activity", Code = "6236")]
        CreatePortActivity,

        /// <summary>
        /// The port activity and sea passage checks, 6236 to 6239, each name the event that must be
        /// completed first.
        /// </summary>
        [EnumExceptionData(Message = "Please complete FAOP event in previous port activity", Code = "6237")]
        PortWithoutFaop,

        [EnumExceptionData(Message = "Please complete EOSP event of seapassage", Code = "6238")]
        SeaPassageEospNotCompleted,

        [EnumExceptionData(Message = "Can not create event since future port activity already started", Code = "6239")]
        FutureActivityAlreadyStarted,

        /// <summary>
        /// System-area and part-level versions of the same concurrency message carry codes 6240 and
        /// 6241.
        /// </summary>
        [EnumExceptionData(Message = "Multiple operation performing at the same time on a system area.", Code = "6240")]
        MultipleOperationOnASystemArea,

        [EnumExceptionData(Message = "Multiple operation performing at the same time on a part.", Code = "6241")]
        MultipleOperationOnAPart,

        [EnumExceptionData(Message = "User not found.", Code = "6242")]
        UserNotFound,

        [EnumExceptionData(Message = "Site detail not found.", Code = "6243")]
        SiteDetailNotFound,

        [EnumExceptionData(Message = "PCN number should be unique.", Code = "6244")]
        PCNNumberShouldBeUnique,

        [EnumExceptionData(Message = "Login id should be unique.", Code = "6245")]
        LoginIdShouldBeUnique,

        [EnumExceptionData(Message = "Posting account has active mapping chart.", Code = "6246")]
        PostingAccountWithMapping,

        [EnumExceptionData(Message = "Role not found.", Code = "6247")]
        RoleNotFound,

        /// <summary>
        /// Old-password (6248), same-as-old (6249) and same-as-default (6252) checks are separate
        /// members.
        /// </summary>
        [EnumExceptionData(Message = "Old password you have entered is incorrect.", Code = "6248")]
        OldPasswordIsIncorrect,

        [EnumExceptionData(Message = "New password can not be same as old password.", Code = "6249")]
        NewPasswordCanNotBeSameAsOldPassword,

        [EnumExceptionData(Message = "Certificate already restored", Code = "6250")]
        CertificateAlreadyRestored,

        [EnumExceptionData(Message = "User cannot be signed off due to hours pending approval, Kindly approve all hours prior to sign off date.", Code = "6251")]
        InvalidCrewSignOff,

        [EnumExceptionData(Message = "Password can not be same as default password.", Code = "6252")]
        PasswordCanNotBeSameAsDefaultPassword,

        /// <summary>
        /// {0} is the posting account. The single quotes around it are printed as typed.
        /// </summary>
        [EnumExceptionData(Message = "The posting account '{0}' is used in chart header, so cannot be deleted.", Code = "6253")]
        PostingAccountCannotBeDeleted,

        [EnumExceptionData(Message = "Union / Subscription dates are overlapping.", Code = "6254")]
        InvalidVesselAgreement,

        /// <summary>
        /// Complements ComponentNameExists (6123) for a name held by a deleted component. The text
        /// tells the user to retrieve that component.
        /// </summary>
        [EnumExceptionData(Message = "Deleted component with same name already exists. Retrieve the deleted compoment.", Code = "6255")]
        ComponentNameExistsAsDeleted,

        [EnumExceptionData(Message = "Invoice authorisation not required.", Code = "6256")]
        InvoiceAuthorisationNotRequired,

        /// <summary>
        /// Superintendent (6257) and fleet manager (6258) authorisation cases are separate members.
        /// TechnicalDirectorAuthorisationRequired (6431) adds a third.
        /// </summary>
        [EnumExceptionData(Message = "Superientendent authorisation required.", Code = "6257")]
        SuperientendentAuthorisationRequired,

        [EnumExceptionData(Message = "Fleet manager authorisation required.", Code = "6258")]
        FleetManagerAuthorisationRequired,

        [EnumExceptionData(Message = "Cargo Type Already Exists.", Code = "6259")]
        CargoTypeAlreadyExists,

        [EnumExceptionData(Message = "Target has already been added for the selected year.", Code = "6260")]
        SeempTargetAlreadyAdded,

        [EnumExceptionData(Message = "Seemp report has already been created for the selected date range.", Code = "6261")]
        SeempReportAlreadyCreated,

        [EnumExceptionData(Message = "Seemp target not created", Code = "6262")]
        SeempTargetNotCreated,

        [EnumExceptionData(Message = "Cannot post invoice in current month as accruals have already been posted to accounts", Code = "6263")]
        PostingDateInvalidDueToAccrualDoneAlready,

        /// <summary>
        /// {0} is the date that already has an event.
        /// </summary>
        [EnumExceptionData(Message = "Event already exist for date {0}", Code = "6263")]
        DuplicateEvent,

        [EnumExceptionData(Message = "Locations not found.", Code = "6264")]
        LocationNotFound,

        [EnumExceptionData(Message = "Only locations without spares can be deleted.", Code = "6265")]
        LocationHasSpares,

        [EnumExceptionData(Message = "Delete the child certificate(s) first.", Code = "6266")]
        ChildCertifcateDeleteRequired,

        [EnumExceptionData(Message = "Invalid role(s) for authorisation.", Code = "6267")]
        InvalidRoleForAuthorisation,

        [EnumExceptionData(Message = "Authorization role(s) not found.", Code = "6268")]
        AuthorizationRoleNotFound,

        [EnumExceptionData(Message = "Control account is missing.", Code = "6269")]
        ControlAccountRequired,

        [EnumExceptionData(Message = "Account already closed.", Code = "6270")]
        AccountAlreadyClosed,

        /// <summary>
        /// {0} is where the same-named location already exists.
        /// </summary>
        [EnumExceptionData(Message = "Location with same name already exists in {0}. Please enter another name.", Code = "6271")]
        LocationExists,

        /// <summary>
        /// The \r\n pairs split the text into three lines. {0} is the target name and {1} the list
        /// of locations, which can itself span several lines.
        /// </summary>
        [EnumExceptionData(Message = "Locations cannot be mapped.\r\nThe following locations already exists on {0}:\r\n{1}", Code = "6272")]
        MultipleLocationExists,

        [EnumExceptionData(Message = "An unmapped location with same name already exists. Please enter another name.", Code = "6273")]
        UnmappedLocationExists,

        [EnumExceptionData(Message = "Rank short code already exists.", Code = "6274")]
        RankShortCodeAlreadyExists,

        [EnumExceptionData(Message = "Cannot plan the Reliever as per planning configuration of vessel.", Code = "6275")]
        CannotPlanReliever,

        /// <summary>
        /// {0} is the allowed overlap in days. With 5, the text reads "...allowed overlap period of
        /// 5 days..."
        /// </summary>
        [EnumExceptionData(Message = "You cannot update NAN details because another assignment on this berth is exceeding allowed overlap period of {0} days. Please amend joining date of assignment.", Code = "6276")]
        NANSentToAnotherCrewForBerth,

        [EnumExceptionData(Message = "Cannot create NAN as NAN is already sent to crew or crew is approved for another berth and same time duration.", Code = "6277")]
        NANSentToCrewForAnotherBerth,

        [EnumExceptionData(Message = "Cannot create NAN as reliever is onboard a vessel owned by a different owner.", Code = "6278")]
        NANRestrictedDueToDifferentOwner,

        [EnumExceptionData(Message = "The Accounts Aux Code already exists for this COY.", Code = "6279")]
        TheAccountAuxCodeAndCoyCombinationAlreadyExists,

        [EnumExceptionData(Message = "Company already disassociated.", Code = "6280")]
        CompanyAlreadyDisassociated,

        [EnumExceptionData(Message = "Coy Id missing", Code = "6281")]
        CoyIdIsMissing,

        [EnumExceptionData(Message = "Cannot close, please submit the minutes to office for approval.", Code = "6282")]
        WeeklyMinutesCloseValidation,

        [EnumExceptionData(Message = "Cannot reopen, please submit the minutes to office for approval.", Code = "6282")]
        WeeklyMinutesReopenValidation,

        /// <summary>
        /// Two planning refusals: the restricted case compares the planning cell only, and the next
        /// one compares planning cell and owner fleet.
        /// </summary>
        [EnumExceptionData(Message = "You cannot plan this crew because vessel's planning cell does not match for a Restricted crew.", Code = "6283")]
        CannotPlanRestrictedCrew,

        [EnumExceptionData(Message = "You cannot plan this crew because vessel's planning cell and owner fleet does not match for a Restricted & Escalated crew.", Code = "6284")]
        CannotPlanRestritedAndEscalatedCrew,

        [EnumExceptionData(Message = "Payment XML template not found.", Code = "6283")]
        PaymentXMLTemplateNotFound,

        [EnumExceptionData(Message = "The payment XML directory not found.", Code = "6284")]
        PaymentXMLDirectoryNotFound,

        [EnumExceptionData(Message = "Atleast one supplier should be mapped.", Code = "6285")]
        AtleastOneSupplierShouldBeMapped,

        /// <summary>
        /// Generic file message with no file name argument. ReportFileNotFound (6341) is the
        /// report-specific one.
        /// </summary>
        [EnumExceptionData(Message = "File not found.", Code = "6286")]
        FileNotFound,

        /// <summary>
        /// {0} is the start date of the schedule that is already present.
        /// </summary>
        [EnumExceptionData(Message = "You should mention expiry date as schedule is already present with start date {0} OR delete the overlapping schedule.", Code = "6287")]
        ShouldEnterExpiryDate,

        /// <summary>
        /// Placeholders appear in reverse order in the text: {1}, the new expiry date, comes before
        /// {0}, the schedule start date. Arguments are still passed by index, start date first.
        /// </summary>
        [EnumExceptionData(Message = "This will update the expiry date to {1} which has schedule start date {0}.", Code = "6288")]
        SystemWillSetExpireyDateForDBShedule,

        /// <summary>
        /// {0} and {1} are the start and the end of the existing schedule, in that order.
        /// </summary>
        [EnumExceptionData(Message = "The entered schedule is overlapping with the existing schedule from {0} to {1}.", Code = "6289")]
        OverlapingSheduleMessage,

        /// <summary>
        /// Same meaning as the previous member but without the date range, so it takes no argument.
        /// </summary>
        [EnumExceptionData(Message = "The entered schedule is overlapping with the existing schedule.", Code = "6290")]
        OverlapingCatalogueScheduleDates,

        [EnumExceptionData(Message = "Catalogue is already mapped to specific vessel(s).", Code = "6291")]
        CatalogueHasMappedVessels,

        [EnumExceptionData(Message = "Transaction cannot be saved. Account has been closed for the requested month. Please change the account month.", Code = "6292")]
        AccountClosedForTransaction,

        [EnumExceptionData(Message = "Mid term review already done.", Code = "6263")]
        MidTermReviewAlreadyDone,

        [EnumExceptionData(Message = "Cannot plan this crew as he/she is restricted to another vessel.", Code = "6264")]
        CannotPlanRestrictedCrewOnAnotherVessel,

        [EnumExceptionData(Message = "Order authorisation not required.", Code = "6265")]
        OrderAuthorisationNotRequired,

        [EnumExceptionData(Message = "Fixed allotment cannot be deleted.", Code = "6266")]
        CannotDeleteFixedAllotment,

        /// <summary>
        /// The \n splits the text before the request to contact the payroll office.
        /// CannotEditAllotmentInProcess uses the same two-line layout.
        /// </summary>
        [EnumExceptionData(Message = "Bank details cannot be deleted. Allotment request for this account is in progress.\nPlease contact the payroll office.", Code = "6267")]
        CannotDeleteAllotmentInProcess,

        /// <summary>
        /// Goods amount here and freight amount below must both be above zero; zero itself fails.
        /// </summary>
        [EnumExceptionData(Message = "Goods amount should be more than zero.", Code = "6268")]
        GoodsAmountShouldBeMoreThanZero,

        [EnumExceptionData(Message = "Freight amount should be more than zero.", Code = "6269")]
        FreightAmountShouldBeMoreThanZero,

        /// <summary>
        /// {0} is the earliest allowed date, and that date itself is accepted, unlike
        /// CounterReadingDateShouldBeGreater (6102).
        /// </summary>
        [EnumExceptionData(Message = "Counter reading date should be greater than or equal to {0}.", Code = "6270")]
        CounterReadingDateGreaterThanOrEqualTo,

        /// <summary>
        /// No placeholder. The bound is the latest parent reading date, which is described rather
        /// than passed in.
        /// </summary>
        [EnumExceptionData(Message = "Counter reading date should be less than or equal to latest parent counter reading date.", Code = "6271")]
        CounterReadingDateLessThanOrEqualToParentReading,

        [EnumExceptionData(Message = "Supplier is already deleted from catalog.", Code = "6272")]
        CatalogSuppierAlreadyDeleted,

        [EnumExceptionData(Message = "Cannot delete a training need which is added from office.", Code = "6273")]
        CannotDeleteTrainingNeedAddedFromOffice,

        [EnumExceptionData(Message = "Cannot delete the crew training need added in the past service record.", Code = "6274")]
        CannotDeleteTrainingNeedAddedForPastService,

        /// <summary>
        /// Shared owner fleet, planning cell and mobilisation cell names each have their own
        /// already-exists member. QueueCellNameExists later adds one more.
        /// </summary>
        [EnumExceptionData(Message = "A shared owner fleet by this name already exists.", Code = "6273")]
        SharedOwnerFleetNameExists,

        [EnumExceptionData(Message = "A Planning Cell by this name already exists.", Code = "6274")]
        PlanningCellNameExists,

        [EnumExceptionData(Message = "A Mobilisation Cell by this name already exists.", Code = "6275")]
        MobilisationCellNameExists,

        [EnumExceptionData(Message = "Fixed allotment cannot be editied.", Code = "6278")]
        CannotEditFixedAllotment,

        /// <summary>
        /// Same two-line layout as CannotDeleteAllotmentInProcess, with editing in place of
        /// deleting.
        /// </summary>
        [EnumExceptionData(Message = "Bank details cannot be editied. Allotment request for this account is in progress.\nPlease contact the payroll office.", Code = "6279")]
        CannotEditAllotmentInProcess,

        [EnumExceptionData(Message = "Pay scale code already exist.", Code = "6280")]
        PayScaleCodeAlreadyExist,

        [EnumExceptionData(Message = "Client name already exist.", Code = "6281")]
        ClientNameAlreadyExist,

        /// <summary>
        /// {0} is the client that already holds the vessel, printed inside single quotes.
        /// </summary>
        [EnumExceptionData(Message = "Selected vessel already mapped to '{0}' client.", Code = "6282")]
        VesselAlreadyExistInOtherClientSetup,

        [EnumExceptionData(Message = "You cannot delete reviewed objective.", Code = "6283")]
        CannotDeleteReviewedObjective,

        /// <summary>
        /// {0} is the posting date. The two dates it is measured against are described in words,
        /// not passed in.
        /// </summary>
        [EnumExceptionData(Message = "Posting date selected {0} should be after agent ledger cut off date if available OR vessel management start date.", Code = "6263")]
        PostingDateInvalidDueToLessThanAgentCutOffAlready,

        /// <summary>
        /// Takes the number and then the PCN, the same order as PassportNumberAlreadyExists (6159).
        /// </summary>
        [EnumExceptionData(Message = "Document Number {0} exists for PCN {1}.", Code = "6284")]
        DocumentNumberAlreadyExists,

        [EnumExceptionData(Message = "Section name already exists for selected catalog.", Code = "6285")]
        SectionNameAlreadyExists,

        [EnumExceptionData(Message = "Sub sections already exists for selected section. Please delete sub sections first.", Code = "6286")]
        SubSectionsExists,

        /// <summary>
        /// {0} is the bound. "Less than or equal to" means a value equal to {0} is rejected.
        /// </summary>
        [EnumExceptionData(Message = "Rescheduled Interval cannot be less than or equal to {0}.", Code = "6287")]
        RescheduleMinimumInterval,

        [EnumExceptionData(Message = "Selected crew has already signed off.", Code = "6288")]
        CrewSignedOff,

        [EnumExceptionData(Message = "Planning Optimisation Request Failed! Please try again.", Code = "6289")]
        OptimiserRequestFailed,

        [EnumExceptionData(Message = "Report already added in favourite list.", Code = "6290")]
        ReportAlreadyAddedInFavouriteList,

        [EnumExceptionData(Message = "Vessel regime not found. Please add new regime details.", Code = "6291")]
        VesselRegimeNotFound,

        [EnumExceptionData(Message = "Combination of contribution type and nationality is not unique.", Code = "6292")]
        UniquePayscaleItemAndNationality,

        [EnumExceptionData(Message = "Date range overlaps.", Code = "6293")]
        DateRangeOverlaps,

        [EnumExceptionData(Message = "Time on passage and Synopsis time mismatch", Code = "6294")]
        TimeOnPassageAndSynopsisTimeMismatch,

        [EnumExceptionData(Message = "You will have to map atleast one client or mark this template as default to activate.", Code = "6295")]
        EitherSelectDefaultFlagOrMapClient,

        /// <summary>
        /// The planning limits mirror the reschedule limits above: a maximum count (6296), a latest
        /// date (6297) and an earliest rejected date (6298), each passed as {0}.
        /// </summary>
        [EnumExceptionData(Message = "Work order cannot be planned for more than {0} time(s).", Code = "6296")]
        PlannedForMaximumCount,

        [EnumExceptionData(Message = "Work order can be planned till {0}.", Code = "6297")]
        PlannedForMaximumDate,

        [EnumExceptionData(Message = "Work order cannot be planned on or before {0}.", Code = "6298")]
        PlannedForMinimumDate,

        [EnumExceptionData(Message = "Cannot delete top level parent relation.", Code = "6299")]
        TopLevelParentDelete,

        [EnumExceptionData(Message = "Relation does not exist.", Code = "6300")]
        RelationDoesNotExist,

        [EnumExceptionData(Message = "Issue Date is less than General Ledger Cut Off Date.", Code = "6301")]
        IssueGeneralLedgerCutOffValidation,

        /// <summary>
        /// The code jumps from 6301 to 6303, and no member carries 6302.
        /// </summary>
        [EnumExceptionData(Message = "Invoice currency on header does not match invoice currency on detail(s).", Code = "6303")]
        InvalidInvoiceCurrency,

        [EnumExceptionData(Message = "Cannot Post to account as previous period is not posted.", Code = "6304")]
        PostAccountFailed,

        [EnumExceptionData(Message = "Relief rule template name already exists.", Code = "6305")]
        ReliefRuleTemplateAlreadyExists,

        [EnumExceptionData(Message = "Combine experience template name already exists.", Code = "6306")]
        CombineExperienceTemplateAlreadyExists,

        [EnumExceptionData(Message = "There could only be one entry per language type.", Code = "6307")]
        OneEntryPerLanguageType,

        [EnumExceptionData(Message = "Allotment with salary account is mandatory.", Code = "6308")]
        SalaryAccountMandatory,

        [EnumExceptionData(Message = "Kindly either Publish, Discard or Cancel the last run to Proceed with Next Run.", Code = "6309")]
        OptimiserNextRunRestrict,

        /// <summary>
        /// The text names Publish and Discard as the ways to clear a completed run. It carries no
        /// run identifier.
        /// </summary>
        [EnumExceptionData(Message = "Completed request cannot be cancelled. Kindly Publish/Discard the run to initiate the next run.", Code = "6310")]
        OptimiserCancelRestrict,

        [EnumExceptionData(Message = "Duplicate Barcode", Code = "6311")]
        DuplicateBarcode,

        [EnumExceptionData(Message = "Only one pay center can be added for one site.", Code = "6312")]
        UniqueDefaultPaycenter,

        [EnumExceptionData(Message = "Orders of type service Cannot be split.", Code = "6313")]
        CannotSplitServiceOrder,

        /// <summary>
        /// The text asks for more than 1 order line, so a single-line order cannot be split.
        /// </summary>
        [EnumExceptionData(Message = "Orderline should be more than 1 to split the order.", Code = "6314")]
        OrderLinesMoreThanZeroToBeSplit,

        /// <summary>
        /// Needs more than 1 supplier in TA status. The text spells out TA itself in brackets.
        /// </summary>
        [EnumExceptionData(Message = "There should be more than 1 supplier with Tender awaiting authorisation(TA) status for order split.", Code = "6315")]
        TASupplierMoreThanZeroToBeSplit,

        [EnumExceptionData(Message = "Pay scale items are already mapped.", Code = "6316")]
        DuplicatePayScaleMappingFound,

        [EnumExceptionData(Message = "Some of the crew are already processed.Please refresh screen to get updated data.", Code = "6317")]
        CrewAlreadyProcessed,

        [EnumExceptionData(Message = "Auto cargo update failed.", Code = "6318")]
        AutoCargoUpdateFailed,

        [EnumExceptionData(Message = "Pay centre name must be unique.", Code = "6319")]
        PayCenterNameAlreadyExists,

        [EnumExceptionData(Message = "Port already exists.", Code = "6320")]
        PortAlreadyExists,

        [EnumExceptionData(Message = "Designer already exists.", Code = "6321")]
        DesignerAlreadyExists,

        [EnumExceptionData(Message = "Optimiser Data Locking Failed!", Code = "6322")]
        OptimiserDataLockingFailed,

        [EnumExceptionData(Message = "Model is already exists.", Code = "6323")]
        ModelAlreadyExists,

        /// <summary>
        /// The apostrophe in "Sender’s" is a typographic right single quote, not a plain ASCII
        /// apostrophe, which matters for any exact text comparison.
        /// </summary>
        [EnumExceptionData(Message = "Sender’s email address not found.", Code = "6324")]
        SenderEmailIdNotFound,

        [EnumExceptionData(Message = "Report Work Done cannot be edited as the work order is now deleted.", Code = "6325")]
        DeletedWorkOrderDaySelected,

        [EnumExceptionData(Message = "Selected work order already has an active delete request.", Code = "6326")]
        WorkOrderHasActiveDeleteRequest,

        [EnumExceptionData(Message = "Cannot rollback order. Part order is received.", Code = "6327")]
        RollbackFailedPartOrderReceived,

        [EnumExceptionData(Message = "Split order is not applicale for selected vessel.", Code = "6328")]
        SmartSplitNotApplicableForVessel,

        [EnumExceptionData(Message = "We already have scanned details of this PC. Kindly select the record from PC Inventory to update.", Code = "6329")]
        DuplicateMacIdFound,

        [EnumExceptionData(Message = "Report upload location not set.", Code = "6330")]
        ReportLoctionNotSet,

        [EnumExceptionData(Message = "Purchase Order Text Already Exists for given Company", Code = "6331")]
        POTextAlreadyExistsForCoy,

        [EnumExceptionData(Message = "Cannot delete invoice in disputed status.", Code = "6332")]
        CannotDeleteExceptionInvoice,

        [EnumExceptionData(Message = "Rank group does not consists any rank.", Code = "6333")]
        NoRankExistsInRankGroup,

        [EnumExceptionData(Message = "A Queue Cell by this name already exists.", Code = "6334")]
        QueueCellNameExists,

        [EnumExceptionData(Message = "Same days and discount cannot be entered multiple times.", Code = "6335")]
        DiscountForAllOfficesAlreadyApplied,

        [EnumExceptionData(Message = "Same days cannot be added for mapped office, please modify existing record.", Code = "6336")]
        DaysDiscountCombinationAlreadyExist,

        [EnumExceptionData(Message = "Setup at least Hull Machinery or P&I Club details.", Code = "6337")]
        EitherHMOrPIShouldSet,

        /// <summary>
        /// {0} is the kind of period, inserted after "This".
        /// </summary>
        [EnumExceptionData(Message = "This {0} period overlaps with another entry, please check start and/or end date.", Code = "6338")]
        InsuranceMaintainerPeriodOverlap,

        [EnumExceptionData(Message = "Please enter scale against all sections to activate this template.", Code = "6339")]
        ValidateTemplateSectionAgreedScale,

        [EnumExceptionData(Message = "Active primary report location not found.", Code = "6340")]
        ActivePrimaryReportLocationNotFound,

        [EnumExceptionData(Message = "Report file not found.", Code = "6341")]
        ReportFileNotFound,

        [EnumExceptionData(Message = "User login log not found.", Code = "6342")]
        UserLoginLogNotFound,

        [EnumExceptionData(Message = "Country already exists.", Code = "6343")]
        CountryAlreadyExists,

        /// <summary>
        /// Add-crew (6344) and delete-crew (6356) timesheet status checks are separate members.
        /// </summary>
        [EnumExceptionData(Message = "Invalid timesheet tracker status for add crew.", Code = "6344")]
        InvalidTimesheetStatusForAddCrew,

        [EnumExceptionData(Message = "The crew cannot be transferred to the target vessel as there is already a crew overlapping the current on-board berth.", Code = "6345")]
        OverlapOnTargetBerthWhileTransfer,

        [EnumExceptionData(Message = "Invalid details, please try again or inform the Master to sign you on.", Code = "6346")]
        InvalidUserDetail,

        [EnumExceptionData(Message = "Reference number already exists.", Code = "6347")]
        ReferenceNumberAlreadyExists,

        [EnumExceptionData(Message = "Please submit previous pending records for Approval.", Code = "6348")]
        PreviousSubmitForApprovalPending,

        /// <summary>
        /// The approve and sign-off refusals for ORB Part A take 6349 and 6350. The other logbook
        /// kinds below follow with their own pairs.
        /// </summary>
        [EnumExceptionData(Message = "Cannot approve ORB Part A logbook.", Code = "6349")]
        CannotApproveORBPartALogbook,

        [EnumExceptionData(Message = "Cannot sign off ORB Part A logbook.", Code = "6350")]
        CannotSignOffORBPartALogbook,

        [EnumExceptionData(Message = "Environment electronic logbook date is not defined.", Code = "6351")]
        EnvironmentElectronicLogbookDateNotFound,

        /// <summary>
        /// The \n puts the list passed as {0} on its own line after the heading.
        /// </summary>
        [EnumExceptionData(Message = "Following adjustment(s) are already added for this crew: \n{0}", Code = "6352")]
        AdjustmentAlreadyExistsForTheCrew,

        [EnumExceptionData(Message = "Your password is invalid, please try again.", Code = "6353")]
        InvalidUserPassword,

        [EnumExceptionData(Message = "Invalid user. Logbook verification failed.", Code = "6354")]
        SignOffVerificationFailed,

        [EnumExceptionData(Message = "FDS record for the crew is missing.", Code = "6355")]
        NoFDSRecordPresentForTheCrew,

        [EnumExceptionData(Message = "Invalid timesheet tracker status for delete crew from timesheet.", Code = "6356")]
        InvalidTimesheetStatusForDeleteCrew,

        [EnumExceptionData(Message = "Cannot create requisition, coy is already inactive.", Code = "6357")]
        CannotCreateRequisitionInActiveCoy,

        [EnumExceptionData(Message = "Cannot approve Garbage logbook.", Code = "6358")]
        CannotApproveGarbageLogbook,

        [EnumExceptionData(Message = "Cannot sign off Garbage logbook.", Code = "6359")]
        CannotSignOffGarbageLogbook,

        [EnumExceptionData(Message = "User cannot edit the data since payroll is already processed for the crew.", Code = "6360")]
        InvalidCrewPayrollStatus,

        [EnumExceptionData(Message = "User cannot rollback timesheet since some crew data already processed.", Code = "6361")]
        TimesheetCannotRollback,

        [EnumExceptionData(Message = "The order currency can be changed in purchase order only.", Code = "6362")]
        OrderCurrencyCanBeChangedInPurchaseOrder,

        [EnumExceptionData(Message = "Delivery address not available for the selected warehouse. Please add delivery adrress to proceed further.", Code = "6363")]
        DeliveryAddressNotExists,

        /// <summary>
        /// {0} lists the required document types after the colon and should arrive as one joined
        /// string.
        /// </summary>
        [EnumExceptionData(Message = "Cannot close this inspection as Supporting Documents are mandatory. Following document types are required : {0}", Code = "6364")]
        InspectionRequireDocumentMissing,

        [EnumExceptionData(Message = "B2B username already exists.", Code = "6365")]
        B2BUsernameAlreadyExists,

        /// <summary>
        /// ODS approve codes are 6366 and 6367 and the sign-off codes are 6368 and 6369, so
        /// Annexure II and III are interleaved rather than paired.
        /// </summary>
        [EnumExceptionData(Message = "Cannot approve ODS Annexure II logbook.", Code = "6366")]
        CannotApproveODSAnnexureIILogbook,

        [EnumExceptionData(Message = "Cannot approve ODS Annexure III logbook.", Code = "6367")]
        CannotApproveODSAnnexureIIILogbook,

        [EnumExceptionData(Message = "Cannot sign off ODS Annexure II logbook.", Code = "6368")]
        CannotSignOffODSAnnexureIILogbook,

        [EnumExceptionData(Message = "Cannot sign off ODS Annexure III logbook.", Code = "6369")]
        CannotSignOffODSAnnexureIIILogbook,

        [EnumExceptionData(Message = "Entity inventory part already exists.", Code = "6370")]
        EntityInventoryPartAlreadyExists,

        /// <summary>
        /// Same layout as the invalid sales accounts case (6168), with {0} listing tax accounts
        /// after the colon.
        /// </summary>
        [EnumExceptionData(Message = "Invoice having detail line(s) with invalid tax accounts. Account(s): {0}", Code = "6371")]
        InvoiceWithDetailLineHavingInvalidTaxAcc,

        /// <summary>
        /// The status list matches CancelFailedInvalidStatusForCancel (6110) with RO added. The two
        /// are separate strings.
        /// </summary>
        [EnumExceptionData(Message = "Cannot cancel order in RT / RA / RV / RO / PD / SW / PF / OH / ZZ status.", Code = "6372")]
        CancelFailedInvalidStatusForEntityCancelOrder,

        [EnumExceptionData(Message = "Cannot approve sewage logbook.", Code = "6373")]
        CannotApproveSewageLogbook,

        [EnumExceptionData(Message = "Cannot sign off sewage logbook.", Code = "6374")]
        CannotSignOffSewageLogbook,

        [EnumExceptionData(Message = "A HOB Group by this name already exists.", Code = "6375")]
        HOBGroupNameExists,

        [EnumExceptionData(Message = "Temporary vouchers need to be posted or deleted. Cannot close the General Ledger.", Code = "6376")]
        UnpostedVouchersExist,

        [EnumExceptionData(Message = "Unposted invoices need to be posted. Cannot close the Purchase Ledger.", Code = "6377")]
        UnpostedInvoicesExist,

        /// <summary>
        /// Joins the texts of 6376 and 6377 with \n into one two-line message. Editing either of
        /// those members does not change this one.
        /// </summary>
        [EnumExceptionData(Message = "Temporary vouchers need to be posted or deleted. Cannot close the General Ledger. \nUnposted invoices need to be posted. Cannot close the Purchase Ledger.", Code = "6378")]
        UnpostedVouchersInvoicesExist,

        [EnumExceptionData(Message = "Product name and reference number already exists in entity inventory.", Code = "6379")]
        EntityPartNameAndMakerReferenceNumberAlreadyExists,

        [EnumExceptionData(Message = "Cannot approve ORB Part B logbook.", Code = "6380")]
        CannotApproveORBPartBLogbook,

        [EnumExceptionData(Message = "Cannot sign off ORB Part B logbook.", Code = "6381")]
        CannotSignOffORBPartBLogbook,

        [EnumExceptionData(Message = "Catalogue is already mapped to specific entitie(s).", Code = "6382")]
        CatalogueHasMappedEntity,

        [EnumExceptionData(Message = "Inspection no. already exists.", Code = "6383")]
        InspectionNoAlreadyExists,

        /// <summary>
        /// The fixed-asset account checks, 6384 to 6391, each name one missing account. The
        /// matching not-in-chart members near the end use 6432 to 6438.
        /// </summary>
        [EnumExceptionData(Message = "Disposals account is missing", Code = "6384")]
        DisposalsAccountCodeMissing,

        [EnumExceptionData(Message = "Release On Disposals account is missing", Code = "6385")]
        ReleaseOnDispAccountCodeMissing,

        [EnumExceptionData(Message = "Loss Or Profit account is missing", Code = "6386")]
        LossOrProfitAccountCodeMissing,

        /// <summary>
        /// The disposal date here and the impairment date in ImpairmentDateCutOffDateValidation
        /// must both be strictly after the ledger cut-off date, as "greater than" states.
        /// </summary>
        [EnumExceptionData(Message = "Cannot create voucher. Disposal Date should be greater than the Ledger Cut-off Date", Code = "6387")]
        DisposalDateCutOffDateValidation,

        [EnumExceptionData(Message = "Depreciation Interco Transfer account  is missing", Code = "6388")]
        FasIntercoDepnTransAccountMissing,

        [EnumExceptionData(Message = "Interco Transfer account is missing", Code = "6389")]
        FasIntercoTransAccountMissing,

        [EnumExceptionData(Message = "Impairment account is missing", Code = "6390")]
        FasImpairmentAccountMissing,

        [EnumExceptionData(Message = "Accumulated impairment account is missing", Code = "6391")]
        FasAccumulatedimpairmentAccountMissing,

        [EnumExceptionData(Message = "Invalid cancellation request.", Code = "6392")]
        InvalidCancellationRequest,

        [EnumExceptionData(Message = "Invalid close request.", Code = "6393")]
        InvalidCloseRequest,

        [EnumExceptionData(Message = "Cannot create voucher. Impairment Date should be greater than the Ledger Cut-off Date", Code = "6394")]
        ImpairmentDateCutOffDateValidation,

        [EnumExceptionData(Message = "Cannot rollback order. Order must be in authorised enquiry stage.", Code = "6395")]
        EntityRollbackFailedInvalidStageForRollback,

        /// <summary>
        /// Entity rollback uses a shorter status list than RollbackFailedInvalidStatusForRollback,
        /// with OH and ZZ only.
        /// </summary>
        [EnumExceptionData(Message = "Cannot rollback order in OH / ZZ status.", Code = "6396")]
        EntityRollbackFailedInvalidStatusForRollback,

        [EnumExceptionData(Message = "Company service cannot be added with missing details of StartDate/EndDate/Category with Vetting Required.", Code = "6397")]
        CompanServiceDetailMissingForNewVettingRequiredService,

        [EnumExceptionData(Message = "Company service cannot be deleted.", Code = "6398")]
        CompanServiceNotDeleted,

        /// <summary>
        /// States the rule as strictly less than, so equal start and end dates fail under this
        /// wording.
        /// </summary>
        [EnumExceptionData(Message = "Start date should be less than End date.", Code = "6399")]
        StartDateShouldBeLessThanEndDate,

        [EnumExceptionData(Message = "Company service cannot be added with missing details of StartDate with Vetting Not Required.", Code = "6340")]
        CompanServiceDetailMissingForNewVettingNotRequiredService,

        [EnumExceptionData(Message = "Inter company Loss or Profit account is missing.", Code = "6341")]
        IcLossOrProfitAccountIsMissing,

        [EnumExceptionData(Message = "One time supplier company not allowed for all services.", Code = "6342")]
        OneTimeSupplierCompanyShouldNotAlloAllCompanyTypes,

        /// <summary>
        /// Two reasons for refusing a credit link: net book value below the credit amount here, and
        /// an account code mismatch in the next member.
        /// </summary>
        [EnumExceptionData(Message = "Cannot link selected credit entry to the asset. The asset's net book value is less than credit amount.", Code = "6343")]
        CannotLinkCreditInvoiceToTheAsset,

        [EnumExceptionData(Message = "Cannot link selected credit entry to the asset. Account code does not match.", Code = "6344")]
        CannotLinkCreditInvoiceToTheAssetAccountCodeDoesNotMatch,

        [EnumExceptionData(Message = "Failed to link selected credit entry. Another credit entry is already mapped to asset.", Code = "6345")]
        CreditInvoiceIsAlreadyMappedToAsset,

        /// <summary>
        /// Third of the detail-line account checks, after sales (6168) and tax (6371). {0} lists
        /// the inactive accounts after the colon.
        /// </summary>
        [EnumExceptionData(Message = "Invoice having detail line(s) with inactive accounts. Account(s): {0}", Code = "6346")]
        InvoiceWithDetailLineHavingInactiveAcc,

        [EnumExceptionData(Message = "Withholding Tax account is missing.", Code = "6347")]
        WithholdingTaxIsNotMapped,

        [EnumExceptionData(Message = "Invoice amount is not equal to Received amount + Bank Charges + Withholding Tax + Exchange difference", Code = "6348")]
        EntityReceivableFinalizeBaseAmountValidation,

        [EnumExceptionData(Message = "Activation of received calibrated component failed.", Code = "6349")]
        ActivateReceivedComponentFailure,

        [EnumExceptionData(Message = "Order is already closed.", Code = "6350")]
        OrderAlreadyClosed,

        /// <summary>
        /// {1} is used before {0}. Argument 0 is the voucher list shown on the second line, and
        /// argument 1 is the word placed after "there", such as "is" or "are".
        /// </summary>
        [EnumExceptionData(Message = "Cannot close PO as there {1} invoice(s) awaiting posting. \nPlease post invoice voucher(s) {0}.", Code = "6351")]
        CannotCloseOrderInoviceExists,

        /// <summary>
        /// {0} is the invoice list and {1} the following wording. Both are passed by index, so
        /// their order must match the text.
        /// </summary>
        [EnumExceptionData(Message = "Cannot close PO as invoice(s) {0} {1} in comparator.", Code = "6352")]
        CannotCloseOrderInoviceExistsInComparator,

        /// <summary>
        /// Same argument order as InvoicePostingDateAfterInvoiceDate: posting date as {0}, receipt
        /// date as {1}.
        /// </summary>
        [EnumExceptionData(Message = "Posting date selected {0} is before receipt date {1}.", Code = "6353")]
        InvoicePostingDateAfterReceiptDate,

        [EnumExceptionData(Message = "Copying previous inspection detail failed.", Code = "6354")]
        CopyPreviousInspectionDetailFailure,

        [EnumExceptionData(Message = "Calculation of section average rating failed.", Code = "6355")]
        CalculateSectionAverageRatingFailure,

        /// <summary>
        /// {0} is the invoice number that was already processed.
        /// </summary>
        [EnumExceptionData(Message = "Invoice with number {0} already processed.", Code = "6356")]
        CannotProcessInvoiceAlreadyProcessed,

        [EnumExceptionData(Message = "Inventory reason code already deleted.", Code = "6357")]
        InventoryReasonCodeAlreadyDeleted,

        [EnumExceptionData(Message = "Failed to perform delete operation. Selected invoice is processed. Please refresh the list.", Code = "6358")]
        DeleteUnmatchedPoInvProcessedFailure,

        /// <summary>
        /// Sister of the previous member: there the invoice is processed, here it is already
        /// deleted. Both tell the user to refresh the list.
        /// </summary>
        [EnumExceptionData(Message = "Failed to perform delete operation. Selected invoice is already deleted. Please refresh the list.", Code = "6407")]
        DeleteUnmatchedPoInvDeletedFailure,

        /// <summary>
        /// {0} lists the unmatched invoices. The verb "exists" is fixed text whatever the count.
        /// </summary>
        [EnumExceptionData(Message = "Cannot close PO as unmatched invoice(s) {0} exists.", Code = "6361")]
        CannotCloseOrderUnmathedInoviceExists,

        [EnumExceptionData(Message = "Cannot rollback receipt as active invoice(s) exists in comparator.", Code = "6360")]
        EntityReceiptRollbackFailure,

        /// <summary>
        /// The "-&gt;" is literal text giving the tab path inside the message.
        /// </summary>
        [EnumExceptionData(Message = "Unable to Complete Report as Analysis and Evaluations are missing in the Causation -> Investigation Findings tab.", Code = "6400")]
        HazOccInvFindingFlds,

        /// <summary>
        /// Excluding, including and adding a crew promotion each have a separate already-done
        /// member, 6401 to 6403.
        /// </summary>
        [EnumExceptionData(Message = "Crew promotion already excluded.", Code = "6401")]
        CrewPromotionAlreadyExcluded,

        [EnumExceptionData(Message = "Crew promotion already included.", Code = "6402")]
        CrewPromotionAlreadyIncluded,

        [EnumExceptionData(Message = "Crew promotion already exist.", Code = "6403")]
        CrewPromotionAlreadyExist,

        /// <summary>
        /// {0} is the upper bound. A value equal to it is rejected.
        /// </summary>
        [EnumExceptionData(Message = "Rescheduled From Interval cannot be greater than or equal to {0}.", Code = "6404")]
        RescheduleMaximumInterval,

        [EnumExceptionData(Message = "Kindly update class & flag approval details in COC update view.", Code = "6405")]
        CocRequestAlreadyExists,

        [EnumExceptionData(Message = "Selected Finding is linked with defect which has approved COC. Kindly unlink the finding first in defect - update COC view to delete the finding in inspection.", Code = "6406")]
        CocDefectLinkedWithFinding,

        /// <summary>
        /// Two placeholders: the company first, then the month. The same order applies to the next
        /// member.
        /// </summary>
        [EnumExceptionData(Message = "Accruals already completed for coy {0} and Month {1}.", Code = "6408")]
        AccrualsCompletedForDate,

        [EnumExceptionData(Message = "Accruals already requested for coy {0} and Month {1}.", Code = "6409")]
        AccrualsRequestedForDate,

        /// <summary>
        /// The eight members from here on pair the travel and MTS interfaces with the two kinds of
        /// blocking. The four with "file" in their name expect the file name as {0}; the four
        /// transaction members take no argument.
        /// </summary>
        [EnumExceptionData(Message = "Processing of travel interface file {0} failed. Transaction processing already in progress, please try again later.", Code = "6410")]
        TravelFileProcessFailedDueToTransactionProcessing,

        [EnumExceptionData(Message = "Processing of travel interface file {0} failed. Another file already in process, please try later.", Code = "6411")]
        TravelFileProcessFailedDueToAnotherFileProcessing,

        [EnumExceptionData(Message = "Processing of MTS interface file {0} failed. Transaction processing already in progress, please try again later.", Code = "6412")]
        MTSFileProcessFailedDueToTransactionProcessing,

        [EnumExceptionData(Message = "Processing of MTS interface file {0} failed. Another file already in process, please try later.", Code = "6413")]
        MTSFileProcessFailedDueToAnotherFileProcessing,

        [EnumExceptionData(Message = "Processing of travel interface transaction failed. Transaction processing already in progress, please try again later.", Code = "6414")]
        TravelTransactionProcessFailedDueToTransactionProcessing,

        [EnumExceptionData(Message = "Processing of travel interface transaction failed. Another file already in process, please try later.", Code = "6415")]
        TravelTransactionProcessFailedDueToAnotherFileProcessing,

        [EnumExceptionData(Message = "Processing of MTS interface transaction failed. Transaction processing already in progress, please try again later.", Code = "6416")]
        MTSTransactionProcessFailedDueToTransactionProcessing,

        [EnumExceptionData(Message = "Processing of MTS interface transaction failed. Another file already in process, please try later.", Code = "6417")]
        MTSTransactionProcessFailedDueToAnotherFileProcessing,

        /// <summary>
        /// {0} is the list of user names currently issuing invoices.
        /// </summary>
        [EnumExceptionData(Message = "Invoices are being issued by user(s) {0}. Please try later.", Code = "6418")]
        SameInvoicesBeingIssued,

        [EnumExceptionData(Message = "Selected Finding is linked with defect which has approved COC. It cannot be reopen", Code = "6419")]
        COCDefectLinkedFindingCannotReopen,

        [EnumExceptionData(Message = "Selected Serial Number is used in approved/signed off ODS event. It cannot be deleted.", Code = "6420")]
        CannotDeleteApprovedODSLinkedSerialNumber,

        /// <summary>
        /// The message breaks onto a second line with \r\n. This is the only member in this range
        /// that uses that line-break form.
        /// </summary>
        [EnumExceptionData(Message = "Ledger transactions exist with this voyage code.\r\nDeletion not permitted.", Code = "6422")]
        CannotDeleteVoyageHasLedgerTransactions,

        /// <summary>
        /// Code 6421 is not carried by any member; the codes go from 6420 to 6422 just above.
        /// </summary>
        [EnumExceptionData(Message = "Rule short code already exists.", Code = "6423")]
        HOBRuleAlreadyExists,

        [EnumExceptionData(Message = "Crew document template upload location not set.", Code = "6424")]
        CrewDocumentTemplateLoctionNotSet,

        [EnumExceptionData(Message = "Purchase order should have only one order line.", Code = "6425")]
        LinkPOWithOnlyOneOrderLine,

        [EnumExceptionData(Message = "Action are changed for some seafarer recovery selected for consume.", Code = "6426")]
        SeafarerRecoveryActionChanged,

        [EnumExceptionData(Message = "Some seafarer recovery are not selected for auto consume.", Code = "6426")]
        AllSeafarerRecoveryNotSelected,

        [EnumExceptionData(Message = "Some seafarer recovery are not linked to invoice line and not selected for auto consume.", Code = "6426")]
        AllSeafarerRecoveryNotLinked,

        /// <summary>
        /// Third message in the "Cannot perform operation." family, after tax code (6062) and
        /// freight code (6063).
        /// </summary>
        [EnumExceptionData(Message = "Cannot perform operation. Packaging code is missing.", Code = "6427")]
        InvoiceCannotBeProceededDueToPackagingCode,

        [EnumExceptionData(Message = "No market place catalog mapped to selected system area or component.", Code = "6428")]
        NoMarketplaceCatalogAvailable,

        [EnumExceptionData(Message = "An allotment with an active salary account already exists for this crew.", Code = "6429")]
        DuplicateActiveSalaryAccountNotAllowed,

        [EnumExceptionData(Message = "At least one Action is mandatory to submit the report.", Code = "6430")]
        ActionMandatoryMessage,

        [EnumExceptionData(Message = "Technical director authorisation required.", Code = "6431")]
        TechnicalDirectorAuthorisationRequired,

        /// <summary>
        /// The members from here to the end repeat the earlier "account is missing" cases, this
        /// time for accounts that exist but are not in the chart. Each "not in chart" member has
        /// its own code, separate from the matching "missing" code.
        /// </summary>
        [EnumExceptionData(Message = "Disposals account is not in chart", Code = "6432")]
        DisposalsAccountCodeNotInChart,

        [EnumExceptionData(Message = "Release On Disposals account is not in chart", Code = "6433")]
        ReleaseOnDispAccountCodeNotInChart,

        [EnumExceptionData(Message = "Loss Or Profit account is not in chart", Code = "6434")]
        LossOrProfitAccountCodeNotInChart,

        [EnumExceptionData(Message = "Depreciation Interco Transfer account  is not in chart", Code = "6435")]
        FasIntercoDepnTransAccountNotInChart,

        [EnumExceptionData(Message = "Interco Transfer account is not in chart", Code = "6436")]
        FasIntercoTransAccountNotInChart,

        [EnumExceptionData(Message = "Impairment account is not in chart", Code = "6437")]
        FasImpairmentAccountNotInChart,

        [EnumExceptionData(Message = "Accumulated impairment account is not in chart", Code = "6438")]
        FasAccumulatedimpairmentAccountNotInChart,

        /// <summary>
        /// New members must be added after this one, so the integer values of existing members stay
        /// the same.
        /// </summary>
        [EnumExceptionData(Message = "Inter company Loss or Profit account is not in chart.", Code = "6439")]
        IcLossOrProfitAccountIsNotInChart,
        /// <summary>
        /// Set explicitly to 504, so its integer does not come from its position. It has no
        /// EnumExceptionData attribute, so no message or code is attached to it.
        /// </summary>
        DescriptionAlreadyExists = 504,
        /// <summary>
        /// Set to 505 by hand like the member above, and also without an attribute. A member added
        /// after this one without a value would get 506, because C# counts on from the previous
        /// member.
        /// </summary>
        PayscaleTemplateDescriptionAlreadyExists = 505,

    }
}
