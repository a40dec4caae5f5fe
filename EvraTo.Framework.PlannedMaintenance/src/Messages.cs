/*
 * Holds the user-facing text of a maintenance application as named string members: validation
 * errors, yes/no confirmation questions, success and failure notices, and format templates with
 * numbered placeholders such as {0}. The class keeps no state and has no methods, so there is no
 * call order to respect; callers read a member by name and, for a template, supply the placeholder
 * values through composite formatting such as string.Format. Every member except the last is a
 * const, so its literal is copied into each calling assembly when that assembly is compiled. The
 * last member is a writable static field that callers read at runtime instead. Region blocks only
 * group the texts by feature and do not change the compiled result.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.PlannedMaintenance
{
    /// <summary>
    /// Declared static, so it cannot be instantiated or inherited and its members are reached
    /// through the type name. Because the const values are inlined at compile time, editing a text
    /// here reaches another assembly only after that assembly is rebuilt; until then it keeps
    /// showing the old wording. Const strings can also be used where C# demands a constant, such as
    /// switch case labels, attribute arguments and optional parameter defaults, which the static
    /// field at the end of the class cannot.
    /// </summary>
    public static class Messages
    {
        /// <summary>
        /// Template with two placeholders filled in argument order. For example,
        /// string.Format(AuditLogPrintSuccess, "PO-17", 42) yields "The audit log for OrderNo:
        /// PO-17,CoyId: 42 has been downloaded successfully."; there is no space after the comma,
        /// so the order number and "CoyId" run together. Passing fewer than two arguments makes
        /// string.Format throw a FormatException.
        /// </summary>
        public const string AuditLogPrintSuccess = "The audit log for OrderNo: {0},CoyId: {1} has been downloaded successfully.";
        /// <summary>
        /// Takes the same two arguments in the same order as AuditLogPrintSuccess, so a caller can
        /// format either one with a single argument list and only switch the template on the
        /// outcome.
        /// </summary>
        public const string AuditLogPrintFailed = "The audit log for OrderNo: {0},CoyId: {1} has failed.";
        /// <summary>
        /// Phrased as a yes/no question; the warning about unsaved data describes what follows a
        /// "yes", but nothing in this class holds or discards any data.
        /// </summary>
        public const string ConfirmCancelWizard = "Are you sure you want to cancel the current operation? Unsaved data will be lost.";
        public const string AttachedDocumentDeleteConfirmation = "Are you sure you want to delete selected document?";
        /// <summary>
        /// Covers viewing an attached file; adding a file whose source is gone has its own text,
        /// CannotAddDocumentFileDoesNotExist, so the two cases can be worded independently.
        /// </summary>
        public const string CannotViewDocumentFileDoesNotExist = "Cannot view document. File does not exist.";
        /// <summary>
        /// {0} takes the file name, e.g. "report.pdf" gives "File report.pdf is greater than 10
        /// MB!". The 10 MB figure is literal text only; nothing here enforces a limit, so a change
        /// to the real limit needs a matching edit here and in FileIsLargeMultipleMessage, which
        /// carries the same wording.
        /// </summary>
        public  const string FileIsLargeMultiple = "File {0} is greater than 10 MB!";
        /// <summary>
        /// {0} takes the file name. The text does not list the accepted types, so changing the
        /// allowed set needs no edit here.
        /// </summary>
        public  const string FileNotCorrectMultiple = "File {0} is not a acceptable type!";
        /// <summary>
        /// {0} takes the file name; e.g. "empty.txt" gives "File empty.txt is a 0 byte file!".
        /// FileIs0SizeMultipleMessage is a separate constant with the same text, and editing one
        /// leaves the other unchanged.
        /// </summary>
        public  const string FileIs0SizeMultiple = "File {0} is a 0 byte file!";
        /// <summary>
        /// The "(s)" suffix lets one string serve both a single and a multiple selection without
        /// any pluralisation logic; many confirmations below use the same device.
        /// </summary>
        public const string DeleteSparesConfirmationMessage = "Are you sure you want to delete selected spare(s)?";
        public const string DeleteCertificateConfirmationMessage = "Are you sure you want to delete selected certificate(s)?";
        //Job
        public const string MappedComponentsClearConfirmMessage = "All data for mapped components will be removed and will be required to be updated on the  Schedule Task level. Would you like to continue with Job type change?";
        public const string SameSystemAreaSelected = "Same system area has been selected.";
        public const string PurchaseBasketComponentDeletedSuccessfully = "Component deleted sucessfully.";
        public const string PurchaseBasketSparePartDeletedSuccessfully = "Part(s) deleted sucessfully.";
        /// <summary>
        /// One of several "cannot be blank" texts for required fields; each names its own field, so
        /// callers pick the one matching the empty input instead of formatting a shared template.
        /// </summary>
        public const string ScheduleBasedOnBlankMessage = "Schedule based on cannot be blank.";
        /// <summary>
        /// {0} is the upper bound of the month range, while the lower bound 1 is fixed text. For
        /// example, string.Format(CalendarMonthsRangeMessage, 12) gives "Months should be between 1
        /// to 12.".
        /// </summary>
        public const string CalendarMonthsRangeMessage = "Months should be between 1 to {0}.";
        /// <summary>
        /// Unlike the month message, the week range 1 to 6 is literal with no placeholder, so a
        /// different week limit needs this text edited by hand.
        /// </summary>
        public const string CalendarWeeksRangeMessage = "Weeks should be between 1 to 6.";
        public const string InvalidFileMessage = "Invalid file selected";
        public const string SystemAreaJobUpdateMessage = "System area of the selected job updated successfully.";
        public const string DescriptionOfEventBlankMessage = "Description of event cannot be blank.";
        /// <summary>
        /// Raised while choosing components to map, whereas InvalidComponentMappedMessage covers
        /// components that are already mapped; both describe the same counter type mismatch from
        /// the two sides.
        /// </summary>
        public const string InvalidComponentSelectedMessage = "One or more component counter type does not match with job interval counter type. Select another component.";
        /// <summary>
        /// Paired with SelecteActiveComponentMessage: one explains why the chosen component was
        /// refused, the other tells the user what to pick instead.
        /// </summary>
        public const string InActiveComponentSelectedMessage = "Inactive component cannot be mapped.";
        public const string SelecteActiveComponentMessage = "Select an active component.";
        public const string InvalidComponentMappedMessage = "One or more mapped component counter type does not match with job interval counter type.";
        public const string DocumentSaveSuccess = "Document(s) saved successfully.";
        /// <summary>
        /// Mirrors ScheduleBasedOnDueDateInvalidMessage; the two differ only in the expected basis,
        /// completion date or due date.
        /// </summary>
        public const string ScheduleBasedOnCompletionDateInvalidMessage = "Schedule based on should be of type completion date.";
        public const string ScheduleBasedOnDueDateInvalidMessage = "Schedule based on should be of type due date.";
        public const string IntervalTypeCannotBeBlankMessage =  "Interval type cannot be blank.";
        public const string TypeCannotBeBlankMessage = "Type cannot be blank.";
        public const string SelectTypeMessage = "Select type.";
        public const string SelectCounterTypeMessage = "Select counter type.";
        public const string SelectCalendarTypeMessage = "Select calender type.";
        public const string JobRetrievedSuccessfullyMessage = "Job retrieved successfully.";
        public const string JobDeleteSuccessMessage = "Job deleted successfully.";
        /// <summary>
        /// States a minimum of two filled counter values, as opposed to
        /// AtleastOneCounterMandatoryMessage, which asks for only one.
        /// </summary>
        public const string AtleastTwoCounterRequiredMessage = "At least two counter values should be filled";
        public const string RunningHoursFromBlankMessage = "Running hours from cannot be blank.";
        public const string RunningHoursToBlankMessage = "Running hours to cannot be blank.";
        /// <summary>
        /// Rejects zero and negative starts; the range check with an upper bound uses
        /// RunningHoursFromRangeMessage instead.
        /// </summary>
        public const string RunningHoursFromInvalidMessage = "Running hours from should be greater than zero.";
        /// <summary>
        /// {0} is the upper bound of the "from" value; e.g. 99999 gives "Running hours from should
        /// be between 1 and 99,999." only if the caller formats the number with separators, since
        /// {0} adds none by itself.
        /// </summary>
        public const string RunningHoursFromRangeMessage = "Running hours from should be between 1 and {0}.";
        public const string RunningHoursToInvalidMessage = "Running hours to should be greater than zero.";
        /// <summary>
        /// Requires the "to" value to exceed 1, which matches the lower bound of 2 in
        /// RunningHoursToRangeMessage: a "to" of 1 fails, a "to" of 2 passes.
        /// </summary>
        public const string RunningHoursToGreaterThanOneMessage = "Running hours to should be greater than 1.";
        /// <summary>
        /// The range 2 to 99,999 is literal, while the "from" range takes its upper bound from a
        /// placeholder; the two ends are kept consistent only by editing both texts.
        /// </summary>
        public const string RunningHoursToRangeMessage = "Running hours to should be between 2 to 99,999";
        public const string CalendarValueBlankMessage = "Calendar value cannot be blank.";
        public const string HoursGreaterThanZeroMessage = "Hours should be greater than zero.";
        /// <summary>
        /// The bounds 1 and 99,999 are fixed text with an English thousands separator and do not
        /// change with the user's culture.
        /// </summary>
        public const string HoursRangeMessage = "Hours should be between 1 to 99,999.";
        public const string RevolutionGreaterThanZeroMessage = "Revolution should be greater than zero.";
        /// <summary>
        /// Literal bounds 1 to 999,999,999; the text enforces nothing, so the numeric check must be
        /// changed separately if this limit moves.
        /// </summary>
        public const string RevolutionRangeMessage = "Revolution should be between 1 to 999,999,999.";
        public const string EventsGreaterThanZeroMessage = "Event should be greater than zero.";
        /// <summary>
        /// Literal bounds 1 to 9,999 for events; the name uses "Events" while the zero check in
        /// EventsGreaterThanZeroMessage says "Event".
        /// </summary>
        public const string EventsRangeMessage = "Events should be between 1 to 9,999.";
        /// <summary>
        /// The "greater than zero" texts exclude zero as well as negatives, so a value of 0 is
        /// expected to produce this text rather than the blank message.
        /// </summary>
        public const string CalendarValueInvalidMessage = "Calendar value should be greater than zero.";
        public const string CalendarTypeBlankMessage = "Calendar type cannot be blank.";
        public const string CounterValueBlankMessage = "Counter value cannot be blank.";
        public const string CounterValueInvalidMessage = "Counter value should be greater than zero.";
        public const string CounterTypeBlankMessage = "Counter type cannot be blank.";
        /// <summary>
        /// Generic text for a form with several empty required fields, as opposed to the
        /// field-specific "cannot be blank" texts.
        /// </summary>
        public const string MandatoryDetailsMustBeFilledMessage = "Select/Enter all mandatory details.";
        public const string ApproverMandatoryMessage = "Approver details must be filled for the mapped component(s).";
        public const string GuideLinesOptionBlankMessage = "Guidelines option cannot be blank.";
        public const string ManHoursBlankMessage = "Man hours cannot be blank.";
        public const string ThirdPartyPositionBlankMessage = "Position cannot be blank.";
        public const string ManHoursInvalidMessage = "Man hours should be greater than zero.";
        public const string ThirdPartyManHoursInvalidMessage = "Third Party Man hours should be greater than zero.";
        public const string ResponsibleDepartmentMandatoryMessage = "Responsible department cannot be blank.";
        public const string CompletionDateMandatoryMessage = "Completion date cannot be blank.";
        public const string ResponsibilityMandatoryMessage = "Responsibility cannot be blank.";
        /// <summary>
        /// Plural-capable confirmation for parts, while ComponetDeleteConfirmation below addresses
        /// a single component.
        /// </summary>
        public const string SpareDeleteConfirmation = "Are you sure you want to delete the selected part(s)?";
        public const string ComponetDeleteConfirmation = "Are you sure you want to delete the component?";
        public const string RanksAlreadyMappedErrorMessage = "Selected Rank(s) are already added to the staff. ";
        public const string TitleCanNotBlank = "Title cannot be blank.";
        public const string ApproverCannotBeBlank = "Approver cannot be blank.";
        public const string RemoveComponentConfirmation = "Are you sure you want to unmap selected component?";
        /// <summary>
        /// Shares its text with HoursBlankMessage in the notes region; they are separate constants,
        /// so rewording one does not change the other.
        /// </summary>
        public const string RunningHoursValueMandatoryMessage = "Hours cannot be blank.";
        public const string RevolutionValueMandatoryMessage = "Revolutions cannot be blank.";
        public const string EventsValueMandatoryMessage = "Events cannot be blank.";
        public const string CalendarMandatoryMessage = "Calendar cannot be blank.";
        public const string CounterMandatoryMessage = "Counters cannot be blank.";
        /// <summary>
        /// Same wording as RunningHoursFromBlankMessage, and RunningHoursToValueMandatoryMessage
        /// likewise matches RunningHoursToBlankMessage; each pair stays in step only if both are
        /// edited.
        /// </summary>
        public const string RunningHoursFromValueMandatoryMessage = "Running hours from cannot be blank.";
        public const string RunningHoursToValueMandatoryMessage = "Running hours to cannot be blank.";
        /// <summary>
        /// Refers to schedule tasks in the plural, so it fits a bulk trigger where any selected
        /// task without a due date blocks the action.
        /// </summary>
        public const string TriggerDueDateBlankMessage = "Due date cannot be blank for selected schedule task(s).";
        /// <summary>
        /// Reports two outcomes in one sentence, triggering and work order creation, and has no
        /// final full stop.
        /// </summary>
        public const string ScheduleTasksCreatedSuccessfullyMessage = "Scheduled task(s) triggered. Work order(s) created successfully";
        public const string UnmapVesselConfirmationMessage = "Are you sure you want to unmap selected vessel(s)?";
        public const string CancelJobrequestConfirmationMessage = "Are you sure you want to cancel selected job request process?";
        /// <summary>
        /// Uses "\r\n" line breaks; the middle "\r\n \r\n" produces a line holding a single space,
        /// which reads as a blank line. The text names Yes and No, so it reads correctly only in a
        /// dialog that offers exactly those two answers.
        /// </summary>
        public const string CancelJobrequestMarkAsUpdateMessage = "It is recommended to update the job changes in the linked PMS Library job before marking the selected request as updated.\r\n \r\nClick Yes if the job has been updated in the library.\r\nClick No to close this view."; 
        public const string CompleteJobrequestConfirmationMessage = "Are you sure you want to complete selected job request process?";
        public const string FuelOilGradeCannotBeBlank = "Fuel oil grade cannot be blank.";
        /// <summary>
        /// {0} is the maximum count; e.g. 5 gives "Only max 5 will get added.".
        /// </summary>
        public const string MaxFilesAddedWarningMessageFormat = "Only max {0} will get added.";
        public const string ImageLargerSizeErrorMessage = "Image size is greater than 2 Mb.";
        public const string MeasurementPointInvalid = "Measurement points has some invalid values";

        //Condition Monitoring
        public const string ConditionalJobValidateMessage = "Condition or job cannot be blank.";
        /// <summary>
        /// Pairs with ConditionCannotBeBlank: each reports one missing half of a condition and job
        /// pair.
        /// </summary>
        public const string JobCannotBeBlank = "Job cannot be blank.";
        public const string ConditionCannotBeBlank = "Condition cannot be blank.";
        /// <summary>
        /// States a continuity rule over condition ranges, meaning each range is expected to start
        /// where the previous one ends; the check itself lives outside this class.
        /// </summary>
        public const string ConditionRangeMustBeContinous = "Condition ranges must be continuous.";
        public const string ConditionRangeCannotBeBlankMessage = "Condition ranges cannot be blank.";
        /// <summary>
        /// The text rejects a From value equal to the To value as well as a larger one: From 5 with
        /// To 5 is refused, From 4 with To 5 is accepted.
        /// </summary>
        public const string FromValueCannotBeGreaterThanToValue = "From value cannot be greater than or equal to To value.";
        public const string StandardCannotBeBlank = "Standard cannot be blank.";
        public const string AnyOneParamterShouldBeSelectedErrorMessage = "At least one measurement point should be selected.";
        /// <summary>
        /// Tightens AnyOneParamterShouldBeSelectedErrorMessage to a per-location rule, so every
        /// location needs its own selected point.
        /// </summary>
        public const string AnyOneParamterShouldBeSelectedForEachLocationErrorMessage = "At least one measurement point should be selected for each location.";
        /// <summary>
        /// Asks for at least one measurement point somewhere, which is weaker than the per-location
        /// rule above.
        /// </summary>
        public const string AtleastOneMeasurementPointShouldBePresent = "At least one measurement points should be added at some location.";
        public const string OilSourceBlankMessage = "Oil source cannot be blank.";
        public const string OilGradeBlankMessage = "Oil Grade cannot be blank.";
        public const string QuantityRequiredShouldBeGreaterThanZero = "Quantity required should be greater than zero.";
        public const string QuantityRequiredEmptyMessage = "Quantity required cannot be blank.";
        public const string AtleastOneToolTypeShouldBeMapped = "At least one Tool should be present.";
        public const string AtleastOneFuelOilParameterShouldBePresent = "At least one fuel oil parameter should be present.";
        public const string AtleastOneLubeOilParameterShouldBePresent = "At least one lube oil parameter should be present.";
        public const string FuelOilSourceCannotBeBlank = "Fuel oil source cannot be blank.";
        /// <summary>
        /// Has no final full stop, unlike most texts here.
        /// </summary>
        public const string ReachedThresholdValueMessage = "Reached the threshold limits";
        public const string AnalyseByCompanyCannotBeBlank = "Analyse by company cannot be blank.";
        public const string SuggestedJobDescriptionBlankMessage = "Suggested job description cannot be blank.";
        public const string AtleastOneImageShouldBePresent = "At least one image should be added.";
        public const string DescriptionCannotBeBlankMessage = "Description cannot be blank.";
        public const string LocationCannotBeBlankMessage = "Location cannot be blank.";
        /// <summary>
        /// Uniqueness is defined on the pair of location and description; either value may repeat
        /// on its own.
        /// </summary>
        public const string AlreadyExistSectionNameErrorMessage = "Combination of Location and Description already exist.";
        /// <summary>
        /// Same pair-based uniqueness, applied to condition and job.
        /// </summary>
        public const string AlreadyExistTriggerErrorMessage = "Combination of condition and job already exist.";
        public const string SelectCmtTypeMessage = "Select CMT task type.";
        public const string SelectIntervalTypeMessage = "Select interval type.";
        /// <summary>
        /// Uses the same "CMT" wording in its text as SelectCmtTypeMessage, so both read alike to
        /// the user.
        /// </summary>
        public const string CBMTestNotSelected = "CMT Task cannot be blank.";
        public const string ComponentImageSelectionMessage = "Select an image.";

        /// <summary>
        /// Lube oil counterpart of FuelOilSourceCannotBeBlank; the two sets are kept as separate
        /// constants per oil type.
        /// </summary>
        public const string LubeOilSourceCannotBeBlank = "Lube oil source cannot be blank.";
        public const string LubeOilGradeCannotBeBlank = "Lube oil grade cannot be blank.";
        public const string AtleastOneParameterShouldBePresent = "At least one parameter should be present.";
        public const string ParameterAnalysisTemplateBlankMessage = "Template cannot be blank.";

        #region Lube Oil Consumption
        /// <summary>
        /// The comma after "sure" is part of the text and is shown as written.
        /// </summary>
        public const string LubeOilConsumptionReopenConfirmationMessage = "Are you sure, you want to reopen the report?";
        #endregion

        // Work Order
        public const string WorkOrderIsAlreadyPlanned = "Selected work order is already planned.";
        /// <summary>
        /// Two placeholders are written next to each other with one space and followed by " days";
        /// e.g. arguments "within" and 7 give "Work orders with due date within 7 days from today
        /// cannot be postoned.".
        /// </summary>
        public const string PostPonedWorkOrder = "Work orders with due date {0} {1} days from today cannot be postoned.";
        public const string PlanForWOFailure = "Planned for is not applicable for selected work order.";
        /// <summary>
        /// A short phrase rather than a question; whatever shows it supplies its own confirm and
        /// cancel choices.
        /// </summary>
        public const string CompleteWorkBasketWorkOrderConfirmMessage = "Complete work order.";
        public const string CloseWorkBasketWorkOrderConfirmMessage = "Close work order.";
        public const string AddRelatedJobsConfirmation = "Are you sure want to complete related jobs?";
        public const string ReportWorkDoneSuccess = "Report work done successfully.";
        public const string CompleteWorkDoneSuccess = "Work order completed successfully.";
        public const string CloseWorkOrderSuccess = "Work order closed successfully.";
        public const string ReopenWorkOrderSuccess = "Work order re-opened successfully.";
        public const string RescheduleWorkOrderSuccess = "Work order re-scheduled successfully.";
        public const string RescheduleWorkOrderCancelSuccess = "Reschedule request cancelled successfully.";
        /// <summary>
        /// Pairs with RescheduleWorkOrderCancelSuccess so both outcomes of a cancellation have
        /// matching wording.
        /// </summary>
        public const string RescheduleWorkOrderCancelFailure = "Reschedule request cancellation failed.";
        public const string CompleteWorkDoneFailureMessage = "Work order completed failed.";
        public const string CloseWorkOrderConfirmMessage = "Do you want to Close Work Order?";
        public const string CompleteWorkOrderConfirmMessage = "Do you want to Complete Work Order?";
        public const string ReopenWorkOrderConfirmMessage = "Do you want to Reopen Work Order?";
        public const string CanRescheduleOnlyCalendarBasedWorkOrder = "Can reschedule only calendar based work orders.";
        /// <summary>
        /// The interval "1 month/4 Weeks" is fixed text; CannotRescheduleMessage below states "6
        /// month/4 weeks", so each is tied to its own check.
        /// </summary>
        public const string CannotRescheduleWOWithIntervalLessThan4Weeks = "Cannot reschedule work order whose interval is less than 1 month/4 Weeks.";
        public const string CannotRescheduleMessage = "Cannot reschedule work order whose interval is less than 6 month/4 weeks.";
        /// <summary>
        /// {0} is a day count; e.g. 30 gives "Cannot reschedule work order whose due date is after
        /// 30 days from today.".
        /// </summary>
        public const string CannotRescheduleWOWithDueDateAfterAllowedMaxDays = "Cannot reschedule work order whose due date is after {0} days from today.";

        /// <summary>
        /// Worded as a recommendation, not an error, so it suits a warning that lets the user carry
        /// on.
        /// </summary>
        public const string ShoreStaffReportRequired = "Adding Shore staff report is recommended.";

        //Report Form
        public const string ReportFormSaveSuccess = "Report forms saved successfully.";

        /// <summary>
        /// A header template, not a message; {0} is usually a count, e.g. 4 gives "Parameters (4)".
        /// </summary>
        public const string ReportFormHeader = "Parameters ({0})";

        /// <summary>
        /// Covers the whole form at once instead of naming the missing field.
        /// </summary>
        public const string ReportFormMandatory = "Form has incomplete data, please fill all the details.";

        /// <summary>
        /// The value is a single identifier with no spaces, not a sentence. Renaming the constant
        /// is harmless for compiled callers, but changing the text changes the name they receive.
        /// </summary>
        public const string GridCellReadOnlyStyle = "GridViewCellReadOnlyStyle";

        /// <summary>
        /// Another identifier-style value; like GridCellReadOnlyStyle, it must be edited in step
        /// with whatever name it is expected to match.
        /// </summary>
        public const string GridHeaderRequiredStyle = "GridViewRequiredHeaderCellStyle";

        public const string ResetReportWorkDoneSuccess = "Report work done reset successfully.";
        
        /// <summary>
        /// Pairs with ResetReportWorkDoneSuccess so both results of a reset have matching wording.
        /// </summary>
        public const string ResetReportWorkDoneFailure = "Failed to reset report work done.";

        /// <summary>
        /// A question without a question mark or final full stop; the output shows it exactly as
        /// written.
        /// </summary>
        public const string AcknowledgeRejectedRWDConfirmMessage = "Are you sure you want to acknowledge selected Report Work Order(s)";

        public const string AcknowledgeRejectReportWorkDoneSuccess = "Rejected report work done acknowledged successfully.";

        public const string AcknowledgeRejectReportWorkDoneFailure = "Failed to acknowledge rejected report work done.";

        /// <summary>
        /// Worded as a reminder rather than a question, so it fits an information message with no
        /// choice.
        /// </summary>
        public const string AcknowledgeRejectRWDWarningMessage = "Kindly Acknowledge Rejected Report Work Orders by Office.";

        public const string SafetyPrecautionIsMandatory = "Atleast one safety precaution should be selected.";

        /// <summary>
        /// Explains a blocked close in terms of certificates, as opposed to CertificateNotReceived,
        /// which is a short status text.
        /// </summary>
        public const string CertificatePendingCannotCloseMessage = "This order cannot be closed because all certificates have not been received.";

        /// <summary>
        /// Suggests a way out, cancel and copy the order, instead of only stating the problem.
        /// </summary>
        public const string CoyIdChangedMessage = "The coy id has been changed for this vessel. You can cancel this order and use Copy Order to create a new order";

        /// <summary>
        /// "\n" splits the text into two lines, the reason first and the advice after it; the copy
        /// and service variants below use the same layout.
        /// </summary>
        public const string OrderLinesNotExistMessageForEdit = "The selected order cannot be edited as it does not have any orderlines.\nPlease create a new order.";

        /// <summary>
        /// Differs from OrderLinesNotExistMessageForEdit only by "service"; choose by the kind of
        /// order lines being checked.
        /// </summary>
        public const string ServiceOrderLinesNotExistMessageForEdit = "The selected order cannot be edited as it does not have any service orderlines.\nPlease create a new order.";

        /// <summary>
        /// Copy counterpart of the edit message; only the verb changes.
        /// </summary>
        public const string OrderLinesNotExistMessageForCopy = "The selected order cannot be copied as it does not have any orderlines.\nPlease create a new order.";

        public const string ServiceOrderLinesNotExistMessageForCopy = "The selected order cannot be copied as it does not have any service orderlines.\nPlease create a new order.";

        /// <summary>
        /// Uses "\r\n" to put the rule, the consequence and the question on separate lines;
        /// agreeing means all order lines are removed.
        /// </summary>
        public const string FromInventorySelectionChangeMessage = "A requisition cannot be created using both Inventory and Catalogue selections.\r\nChanging the options will remove all the order lines.\r\nAre you sure you want to continue?";

        /// <summary>
        /// A yes/no question about unmapping everything linked; the text is a single run-on
        /// sentence and is shown as written.
        /// </summary>
        public const string IsLinkedUncheckConfirmationMessage = "You have additional details mapped do you want to unmap all?";

        public const string LinkedOrdersMappedSuccessfully = "Linked Orders mapped/unmapped successfully.";

        /// <summary>
        /// Names two valid sources for the delivery port, the position list or the default home
        /// port.
        /// </summary>
        public const string DestinationPortNotSelected = "Please, Select the expected delivery port from the Position list or Default home port.";

        public const string ValidateWithMarketPlaceAlert = "It is recommended to validate basket items with Marketplace to view offers in the next step.";

        /// <summary>
        /// States the rule in the positive, only non-critical work orders, whereas most reschedule
        /// texts describe what cannot be done.
        /// </summary>
        public const string RescheduleCriticalWorkOrder = "You can reschedule only non critical work order.";

        /// <summary>
        /// {0} is the month limit; e.g. 3 gives "Please note that you cannot reschedule a work
        /// order whose calendar interval is less than 3 months.".
        /// </summary>
        public const string InvalidCalendarIntervalReschedule = "Please note that you cannot reschedule a work order whose calendar interval is less than {0} months.";

        /// <summary>
        /// Three placeholders in order: counter name, limit and unit. For example, ("running
        /// hours", 500, "hours") gives "...whose running hours interval is less than 500 hours.".
        /// Fewer than three arguments makes formatting throw.
        /// </summary>
        public const string InvalidCounterIntervalReschedule = "Please note that you cannot reschedule a work order whose {0} interval is less than {1} {2}.";

        /// <summary>
        /// Generic fallback when no more specific reschedule text applies.
        /// </summary>
        public const string CannotRescheduleWO = "Cannot reschedule work order.";
        /// <summary>
        /// The range variants for calendar and running hours are separate texts, so each can be
        /// worded on its own.
        /// </summary>
        public const string RescheduleCalendarRangeWorkOrder = "Cannot reschedule Calendar Range work order.";
        public const string RescheduleRunningHoursRangeWorkOrder = "Cannot reschedule Running hours Range work order.";


        /// <summary>
        /// "\n\n" leaves a blank line between the notice and the request for confirmation.
        /// </summary>
        public const string ConfirmAddComponent = "PLEASE NOTE: Component cannot be utilized until this request is approved by the office.\n\nPlease confirm that you want to send this request for approval.";

        /// <summary>
        /// First of four texts covering mapping and unmapping, each with a success and a failure
        /// form.
        /// </summary>
        public const string JsaMappedToWorkOrderSuccessfully = "JSA mapped successfully to the work order.";
        public const string JsaUnmappedFromWorkOrderSuccessfully = "JSA unmapped from work order successfully.";
        public const string JsaUnmappedFromWorkOrderFailure = "Unmapping JSA from work order failed.";
        public const string JsaMappedToWorkOrderFailure= "JSA mapping to the work order failed.";
        #region vessel location

        /// <summary>
        /// The limit 999,999 is fixed text, as with the other numeric limits here.
        /// </summary>
        public const string VesselStockCannotBeGreaterMessage = "Vessel stock cannot be greater than 999,999.";
        public const string SparesMovedToNewLocationMessage = "Spares moved to new location successfully.";

        public const string GuidelineTemplateCannotBeBlankMessage = "Guideline template cannot be blank.";
        public const string JobDescriptionBlankMessage = "Job description cannot be blank.";

        #endregion

        #region manifest report
        public const string ConfirmDeleteComponentMessage = "Are you sure you want to delete component(s)?";
        /// <summary>
        /// Short text with no reference to any vessel or port name; nothing is formatted into it.
        /// </summary>
        public const string ManifestReportValidation = "Upcoming port not available.";
        #endregion

        #region NotesFunctionality
        /// <summary>
        /// Same text as RunningHoursValueMandatoryMessage, kept as a separate constant for the
        /// notes screens.
        /// </summary>
        public const string HoursBlankMessage = "Hours cannot be blank.";
        /// <summary>
        /// Has no final full stop, unlike the hours text just above it.
        /// </summary>
        public const string RemarkBlankMessage = "Remark cannot be blank";
        public const string NoNotesAvailable = "No notes available";
        #endregion

        #region Order
        /// <summary>
        /// A short question; the choices are left to whatever presents it.
        /// </summary>
        public const string IncludeOrderNotesConfirmation = "Include Order Notes?";
        public const string AddToOrderlinesSuccessMessage = "Spare parts are added or updated to order lines successfully.";
        #endregion

        #region Equipment Maintainer
        /// <summary>
        /// The 50 KB limit is literal; MaximumComponentImageSizeAlertMessage repeats the same
        /// figure and ComponentImageMaxSizeMessage takes the size from a placeholder, so changing
        /// the limit means updating all three consistently.
        /// </summary>
        public const string MaximumComponentImageSizeMessage = "Maximum logo size allowed is 50 KB";
        /// <summary>
        /// States 2048 KB, a different limit from the 50 KB text above, for the maintainer logo.
        /// </summary>
        public const string MaximumComponentMaintainerImageSizeMessage = "Maximum logo size allowed is 2048 KB";
        /// <summary>
        /// "greater than zero byte" excludes empty files; it complements the maximum-size texts.
        /// </summary>
        public const string ZeroComponentImageSizeMessage = "Logo file size has to be greater than zero byte";
        /// <summary>
        /// The 30-character limit includes the extension, so "abcdefghijklmnopqrstuvwxyz.png" (30
        /// characters) is at the limit.
        /// </summary>
        public const string MaximumComponentImageNameMessage = "Maximum logo file name length (with file extension) allowed is 30 characters.";
        public const string RequiredQuantityGreaterThanZero = "Required quantity should be greater than 0.";
        public const string FailedUploadingImageMessage = "Failed to upload image";
        /// <summary>
        /// Either of the two fields is enough, so the text is for the case where both are empty.
        /// </summary>
        public const string MissingFindParametersMessage = "Please enter either Part Name or Maker Reference Number.";
        public const string SameSystemAreaInvalidMessage = "Select different system area.";
        public const string VesselJobDescriptionSuccessMessage = "Vessel job description updated successfully.";
        /// <summary>
        /// Rule of at least one location per spare; AtleastOneLocationShouldBeMappedMessage in the
        /// vessel stock region says the same with different wording.
        /// </summary>
        public const string AtleastOneStockMandatoryMessage = "Spare should be mapped to at least one location.";
        public const string AtleastOneCounterMandatoryMessage = "Atleast one counter should be filled.";
        public const string ResetCounterDetailsConfirmMessage = "Do you want to reset counter readings?";
        public const string ComponentSaveSuccessMessage = "Component saved successfully.";
        /// <summary>
        /// Gives the reason, mapped to this component only, so the user knows why unmapping is
        /// refused.
        /// </summary>
        public const string SpareCannotBeRemovedMessage = "Selected spare cannot be unmapped as it mapped to this component only.";
        public const string ParametersResetMessage = "Paramters will get reset, Do you still want to continue?.";
        /// <summary>
        /// Raised on a repeated selection; picking the same spare part twice, for example, produces
        /// it.
        /// </summary>
        public const string SelectedSparePartInvalidMessage = "Same spare part(s) cannot be selected more than once.";
        /// <summary>
        /// The reverse of InvalidComponentSelectedMessage, checked from the component side against
        /// the job interval types.
        /// </summary>
        public const string InvalidJobMappedMessage = "One or more Interval type of Job doesn't match with the component counter type.";
        public const string InvalidJsaMesssage = "This JSA is not yet valid and it cannot be mapped.";
        public const string ComponentMakerMandatoryMessage = "Maker cannot be blank.";
        /// <summary>
        /// Paired with ComponentCanBeAddedToSystemAreaMessage: one refuses the top level, the other
        /// states where a component may go.
        /// </summary>
        public const string ComponentCannotBeAddedAtTopLevelMessage = "Component cannot be added to the top level.";
        public const string ComponentCanBeAddedToSystemAreaMessage = "Component can be added only to a sub level system area.";
        public const string JobCannotBeAddedToTopLevelMessage = "Job cannot be added to the top level.";
        public const string CostPerManHoursBlankMessage = "Cost per man hours cannot be blank.";
        /// <summary>
        /// Invalid-value counterpart of CostPerManHoursBlankMessage, for a value present but not
        /// above zero.
        /// </summary>
        public const string CostPerManHoursInvalidMessage = "Cost per man should be greater than zero.";
        #endregion

        #region component counter reading
        /// <summary>
        /// Phrased as an instruction, while NewCounterReadingDateBlankMessage states the same need
        /// as an error.
        /// </summary>
        public const string CounterReadingDateBlank = "Select counter reading date.";
        public const string NewCounterReadingDateBlankMessage = "New counter reading date cannot be blank.";
        public const string ComponentCounterReadingSaveSuccess = "Component counter reading saved successfully.";
        public const string ComponentCounterReadingUpdateSuccess = "Component counter reading updated successfully.";
        /// <summary>
        /// The "\n " break starts the second line with a space; the question only follows the
        /// warning that later readings may be reset.
        /// </summary>
        public const string RemoveReadingsConfirmation = "Some counter reading(s) will be reset based on the new reading date.\n Do you want to continue?";
        /// <summary>
        /// Needs at least one reading; any single entry satisfies it.
        /// </summary>
        public const string ComponentReadingsBlank = "At least one Component Reading should be entered.";
        #endregion

        #region
        public const string ComponentCategoryNotSelected = "Please select a category for component.";
        /// <summary>
        /// Warns before leaving a tab; answering yes means unsaved data is lost.
        /// </summary>
        public const string AddEditWarning = "Are you sure you want to navigate away from the tab? You will lose any unsaved data";
        public const string NoDetailsFound = "No details found.";
        public const string NoItemsFound = "No items found.";
        /// <summary>
        /// Informational, telling the user they may proceed without parts.
        /// </summary>
        public const string NoPartsAddedProceedMessage = "No Parts added to the requisition. Please click Next to proceed.";
        /// <summary>
        /// Either of the two values satisfies the rule; only both empty fails.
        /// </summary>
        public const string TechnicalOrOperationalMinimumRequired = "Technical minimum or operational minimum value is required.";
        /// <summary>
        /// Forbids unmapping every component while allowing the unmapping of all but one.
        /// </summary>
        public const string AtleastOneMappedComponent = "All components cannot be unmapped. At least one component should be mapped.";
        /// <summary>
        /// Uniqueness is on the pair of location and condition.
        /// </summary>
        public const string LocationWithSameConditionExists = "Location with same condition is already added.";
        #endregion

        #region spare copy
        /// <summary>
        /// Reading failure, as opposed to ImproperDataInExcel, which covers a readable file that
        /// does not follow the template.
        /// </summary>
        public const string ErrorInReadingExcelFile = "Error in reading excel file";
        public const string ImproperDataInExcel = "Data entered in the file is not as per the template.";
        /// <summary>
        /// Covers both an empty first line and a wholly empty file with one text.
        /// </summary>
        public const string ExcelBlankOrEmptyStart = "First line of the file is blank or complete file is blank.";
        #endregion

        #region add spares
        /// <summary>
        /// Duplicate check on maker reference plus drawing position;
        /// SameSpareWithSameMakerAndPartName applies the same idea with part name as the second
        /// key.
        /// </summary>
        public const string SameSpareWithSameMakerAndDrawingPos = "Spare with same maker ref no and same drawing position already entered.";
        /// <summary>
        /// Reports queuing, not completion, so the user is told the spares are waiting for
        /// processing.
        /// </summary>
        public const string SparesQueued = "Spares has been added in the queue for processing.";
        public const string SparesQueuedFailure = "Error occure while saving spares.";
        public const string SparesInvalidData = "Cannot save spares. Grid has some invalid data.";
        public const string AtleastOneLocation = "At least one location should be added.";
        /// <summary>
        /// Either number satisfies the rule; only both missing fails.
        /// </summary>
        public const string DrawingPosOrPlateSheetRequired = "Plate/Sheet number or Drawing position number is required.";
        #endregion

        #region Reports
        public const string ReportWorkDoneConfirmMessage = "Do you want to report work order?";
        /// <summary>
        /// Escaped quotes put "No" in double quotes. Yes means report and also create an event,
        /// while No means report only.
        /// </summary>
        public const string AddOdsRecommendation = "After reporting this Work Order do you want to create an ODS Maintenance event. Click \"No\" to only report this Work Order.";
        #endregion

        #region Purchase basket
        public const string PurchaseBasketSaveSuccess = "Parts marked for order added to Purchase Basket successfully.";
        #endregion

        #region Work Order Notes
        public const string DescriptionMissingMessage = "Description is missing.";
        #endregion
        #region Document Message
        /// <summary>
        /// Singular success text; DocumentSaveSuccess earlier uses "Document(s)" for several files.
        /// </summary>
        public const string DocumentSaveSuccessMessage = "Document saved successfully.";
        /// <summary>
        /// Same text as DocumentSaveFailure below; DocumentDeleteSuccessMessage,
        /// DocumentDeleteFailureMessage and DocumentDeleteConfirmationMessage likewise match
        /// DocumentDeleteSuccess, DocumentDeleteFailure and DocumentDeleteConfirmation. Each pair
        /// is separate, so a wording change must be made in both.
        /// </summary>
        public const string DocumentSaveFailureMessage = "Could not save document.";
        public const string DocumentDeleteConfirmationMessage = "Are you sure you want to delete this attachment?";
        public const string DocumentDeleteSuccessMessage = "Document deleted successfully.";
        public const string DocumentDeleteFailureMessage = "Could not delete document.";
        /// <summary>
        /// Matches FileIs0SizeMultiple, and the next two match FileIsLargeMultiple and
        /// FileNotCorrectMultiple; {0} is the file name in each.
        /// </summary>
        public const string FileIs0SizeMultipleMessage = "File {0} is a 0 byte file!";
        public const string FileIsLargeMultipleMessage = "File {0} is greater than 10 MB!";
        public const string FileNotCorrectMultipleMessage = "File {0} is not a acceptable type!";
        /// <summary>
        /// The limit of 10 files is literal, independent of the 10 MB size limit in the file size
        /// messages.
        /// </summary>
        public const string FilesUploadMoreThan10 = "Cannot upload more than 10 files!";
        public const string DocumentSaveFailure = "Could not save document.";
        public const string CannotAddDocumentFileDoesNotExist = "Cannot add document. File does not exist.";
        public const string DocumentDeleteSuccess = "Document deleted successfully.";
        public const string DocumentDeleteFailure = "Could not delete document.";
        public const string DocumentDeleteConfirmation = "Are you sure you want to delete this attachment?";
        public const string InvalidCounterReading = "Invalid counter reading.";
        /// <summary>
        /// A recommendation, not an error, like ShoreStaffReportRequired.
        /// </summary>
        public const string AttachmentRequiredMessage = "Adding attachments is recommended.";
        #endregion

        #region spare requisition

        /// <summary>
        /// Same text as AddPartConfirmationMessage in the spare order region; they are separate
        /// constants.
        /// </summary>
        public const string AddPartsToRequisitionConfirmMessage = "Do you want to add parts to this requisition?";
        /// <summary>
        /// Tells the user they may still continue, so it is informational rather than blocking.
        /// </summary>
        public const string PartsCannotBeAddedMessage = "As Components are not mappped you cannot add parts to the requisition, you can proceed with the next step";
        /// <summary>
        /// "\r\n\r\n" leaves a blank line between the Yes explanation and the No explanation. Yes
        /// saves as authorised and locks editing, No saves a draft.
        /// </summary>
        public const string CreateNewRequisitionConfirmationMessage = "Select Yes to save as Authorised Requisition. \r\nPlease note that Authorised requisition cannot be edited thereafter. \r\n\r\nSelect No to save requisition as draft mode to edit later.";
        /// <summary>
        /// Allows equality: allocating 5 of 5 received is accepted, 6 of 5 is refused.
        /// </summary>
        public const string ReceivedQuantityValidationMessage = "Allocated quantity should be less than or equal to received quantity.";
        public const string DocumentTitleBlankMessage = "Document title cannot be blank.";
        /// <summary>
        /// States that authorising cannot be undone before asking for confirmation.
        /// </summary>
        public const string AuthoriseRequisitionConfirmationMessage = "Please be aware that you can no longer edit Authorised requisition! Are you sure you want to Authorise requisition?";
        public const string CancelOrderConfirmationMessage = "Are you sure you want to cancel order?";
        public const string CancelRescheduleRequestMessage = "Are you sure you want to cancel the Reschedule Request?";
        public const string CancelReportPerformanceRequestMessage = "Are you sure you want to cancel the Report Performance Request?";
        public const string AuthoriseRequisitionSuccess = "Authorise requisition done successfully.";
        public const string OrderCancelledSuccessMessage = "Order cancelled successfully.";
        /// <summary>
        /// The "\r\n" break falls in the middle of a sentence, so the second line begins with "Or".
        /// Agreeing overwrites the existing order lines.
        /// </summary>
        public const string RecommendedOrderLineConfirmationMessage = "Do you want to add all spare parts whose ROB is below Tech Min\r\nOr Opr Min to the order line? This will overwrite the existing order line.";
        public const string AccountCodeRequiredMessage = "Account code cannot be blank.";
        /// <summary>
        /// Explains why third-party hours are needed before asking for them.
        /// </summary>
        public const string ThridPartyHoursRequired = "External contractor is required for job.Please, enter the estimated third-party work hours.";
        public const string AcknowledgeWarningMessage = "Kindly acknowledge the work order.";
        public const string AcknowledgeSuccessMessage = "Reschedule request acknowledged successfully.";
        public const string WorkOrdersAddedToWBSuccessfully = "Standing work orders added to work basket successfully.";
        public const string WorkOrdersAddedToWBFailed = "Adding standing work orders to work basket failed.";

        /// <summary>
        /// "\n\n" separates the mismatch statement from the continue question.
        /// </summary>
        public const string RecommendedPermitsDoesNotMatch = "The recommended permits and the permits added in JSA don't match.\n\nDo you want to continue?";
        /// <summary>
        /// Same layout as RecommendedPermitsDoesNotMatch: a statement, a blank line, then a
        /// question.
        /// </summary>
        public const string ImproperValidityDates = "Permits added in the mapped JSA don't have Validity From and Validity To Date and Time\n\nDo you want to continue?";

        /// <summary>
        /// Meant to be joined with EndWarningMessage around the missing item names; it ends with a
        /// space and the end part begins with one. For example, StartWarningMessage + "maker
        /// details" + EndWarningMessage gives "...It is highly recommended to update maker details
        /// before creating the requisition.".
        /// </summary>
        public const string StartWarningMessage = "Missing details can delay the order delivery process.\nIt is highly recommended to update ";
        /// <summary>
        /// Begins with a space so it joins directly after the inserted text; trimming it would run
        /// the words together.
        /// </summary>
        public const string EndWarningMessage = " before creating the requisition.";
        /// <summary>
        /// Zero is rejected as a total, so at least one man hour must be recorded.
        /// </summary>
        public const string TotalManHoursCannotBeZeroMessage = "Total man hours cannot be zero.";
        public const string SelectALocationMessage = "Select a location from the location hierarchy to move spares.";
        /// <summary>
        /// Same text as NoItemsFound in the unnamed region; they are separate constants.
        /// </summary>
        public const string NoItemsFoundMessage = "No items found.";
        #endregion
        #region inventory
        /// <summary>
        /// {0} is the minimum reorder level; e.g. 5 gives "Required quantity is less than minimum
        /// reorder level value 5.".
        /// </summary>
        public const string QTYRequiredGreaterThanMinReOrderLevelMessage = "Required quantity is less than minimum reorder level value {0}.";
        /// <summary>
        /// Two placeholders joined by " - "; e.g. ("REQ", 123) gives "...A new requisition REQ -
        /// 123 has been created.". CopyOrderSuccessMessage uses the same shape.
        /// </summary>
        public const string CreateRequisitionSuccessMessage = "Requisition created successfully. A new requisition {0} - {1} has been created.";
        public const string InventoryStockDetailsSaveSuccess = "Inventory stock details saved successfully.";
        /// <summary>
        /// Asks for both comments and a reason in one text, while ReasonRequired covers only the
        /// reason.
        /// </summary>
        public const string CommentsRequired = "Please enter comments and reason for adjustment.";
        public const string ReasonRequired = "Reason cannot be blank.";
        #endregion
        #region spare order
        public const string OrderLinesRemovedSuccess = "Order line(s) removed successfully.";
        public const string OrderLinesUpdatedSuccess = "Order line(s) updated successfully.";
        public const string AddPartConfirmationMessage = "Do you want to add parts to this requisition?";
        public const string NoteRequiredMessage = "Note cannot be blank.";
        public const string OrderEditedSuccessfully = "Order edited successfully.";
        public const string UnmappedSparesMessage = "Are you sure you want to unmap the spare?";
        /// <summary>
        /// Gives the reason for refusal: unmapping would leave the spare with no component.
        /// </summary>
        public const string CannotUnmapSelectedSpareMessage = "Selected Spare cannot be unmapped as it is mapped to only one component and will become a lone spare.";
        public const string ReportDetailsNotFound = "Report details not found.";
        /// <summary>
        /// Two bounds and two spaces before {1}; e.g. (100, 250) gives "Counter reading should be
        /// between 100 and  250.", and the output keeps the double space.
        /// </summary>
        public const string CounterReadingInBetween = "Counter reading should be between {0} and  {1}.";
        /// <summary>
        /// {0} is the lower bound and equality is allowed; with 100, a reading of 100 passes and 99
        /// fails.
        /// </summary>
        public const string CounterReadingLessThanPreviousReading = "Counter reading should be greater than or equal to {0}.";
        /// <summary>
        /// {0} is the upper bound and equality is allowed; with 250, a reading of 250 passes and
        /// 251 fails.
        /// </summary>
        public const string CounterReadingGreaterThanMostRecentReading = "Counter reading should be less than or equal to {0}.";
        public const string AddPartToOrderLineConfirmationMessage = "Do you want to add required quantity to Order Lines?";
        /// <summary>
        /// {0} is a count; e.g. 3 gives "3 Part(s) successfully added to the order lines.".
        /// </summary>
        public const string PartsAddedSuccessfully = "{0} Part(s) successfully added to the order lines.";
        /// <summary>
        /// Same count placeholder, but the parts go to the working list rather than straight to the
        /// order lines.
        /// </summary>
        public const string PartAddedToWorkingList = "{0} Part(s) added to the order lines working list.";
        #endregion
        #region Component Rotation
        /// <summary>
        /// Names the missing field and where to update it before rotation can proceed.
        /// </summary>
        public const string ModelBlankMessage = "Please update Model No. before rotating the component in equipment maintainter.";
        /// <summary>
        /// Rotation needs a running hours meter on the mounting component.
        /// </summary>
        public const string NoRunningHrsMessage = "Component rotation is not possible as selected mounting component does not have running hours meter.";
        public const string InvalidRotationDate = "Rotation prior to any Job Report Work Done is not Allowed.";
        /// <summary>
        /// "\n" separates the explanation of the job transfer from the question; continuing moves
        /// jobs from the dismounting component to the mounting one.
        /// </summary>
        public const string ComponentRotationConfirmation = "Jobs Mapped on Mounting and Dismounting Component are not same. Jobs from Dismounting Component will be mapped to Mounting Component.\nDo you want to continue Component Rotation?";
        /// <summary>
        /// Candidates must be inactive and of the same model; no component meeting both produces
        /// this text.
        /// </summary>
        public const string NoInactiveComponentsFound = "No inactive components of same model is available for component rotation.";
        public const string NoDismountingComponentsFound = "No dismounting component is available for selected rotating system area.";
        /// <summary>
        /// Capitalised "System Area", unlike SameSystemAreaSelected, which writes it in lower case.
        /// </summary>
        public const string SystemAreaBlankMessage = "System Area cannot be blank.";
        public const string ComponentPositionBlankMessage = "Mounting component position cannot be blank.";
        #endregion

        #region Locations
        public const string ParentSystemAreaBlankMessage = "Parent System Area cannot be blank.";
        /// <summary>
        /// Tells the user what to select instead of only refusing the top level.
        /// </summary>
        public const string LocationCannotMapToTopLevel = "Select a vessel location group to add a new location.";
        public const string MapLocationSuccess = "Location mapped successfully.";
        #endregion

        #region goods receipt
        /// <summary>
        /// "\n" breaks the notice from the instruction. YES keeps the order open for remaining
        /// parts, NO closes it; the two status codes appear exactly as written.
        /// </summary>
        public const string AddGoodsReceiptConfirmationMessage = "This order has only been partially received. \nIf you are waiting/require the remaining parts select YES to mark order as PD, otherwise select NO to close the order and set status to RV.";
        /// <summary>
        /// Compares the total of all allocations against the received quantity, not each allocation
        /// alone.
        /// </summary>
        public const string AllocatedQuantityGreaterThanMessage = "Total allocated quantity cannot be greater than received quantity.";
        public const string GoodsReceiptAddedSuccessMessage = "Goods Receipt added successfully.";
        public const string GoodsReceiptAddedFailMessage = "Goods Receipt add fail.";
        /// <summary>
        /// {0} is a count, as in PartsAddedSuccessfully; e.g. 2 gives "2 Consumable(s) successfully
        /// added to the order lines.".
        /// </summary>
        public const string ConsumableAddedSuccessfully = "{0} Consumable(s) successfully added to the order lines.";
        public const string RemoveOrderLineMessage = "Are you sure you want to remove order lines?";
        public const string OrderNotesSaveSuccess = "Order notes saved successfully.";
        public const string LocationIsAllReadyExist = "Location is already exists.";
        /// <summary>
        /// Short status texts: this one and the next two cover certificate missing, both missing,
        /// and quantity partial only.
        /// </summary>
        public const string CertificateNotReceived = "Certificate not received";
        public const string QuantityReceivedPartiallyCertificateNotReceived = "Quantity partially received and certificate not received";
        public const string QuantityPartiallyReceived = "Quantity partially received";
        #endregion

        #region Copy Order
        /// <summary>
        /// Same two-placeholder shape as CreateRequisitionSuccessMessage, with a different first
        /// sentence.
        /// </summary>
        public const string CopyOrderSuccessMessage = "Order copied successfully. A new requisition {0} - {1} has been created.";
        #endregion

        #region Certificates
        public const string CertificateUpdateSuccessMessage = "Certificate(s) updated successfully.";
        #endregion

        #region unmap jobs
        public const string UnmapJobConfirmationMessage = "Are you sure you want to unmap selected job?";
        /// <summary>
        /// A yes/no question offered as a follow-up step.
        /// </summary>
        public const string ViewRecommendedOrderLines = "Do you want to view the Recommended Order Lines?";
        #endregion

        #region Report form

        /// <summary>
        /// Report form counterpart of the component and job top-level texts.
        /// </summary>
        public const string ReportFormCannotBeAddedToTopLevelMessage = "Report form cannot be added to the top level.";
        /// <summary>
        /// Refuses a second mapping of the same report form to the same system area.
        /// </summary>
        public const string ReportFormAlreadyMappedToTheSelectedSystemAreaMessage = "Report form already mapped to the selected system area.";
        public const string ReportFormsMappedSuccessfully = "Report forms mapped successfully.";
        public const string ReportFormsDeleteSuccess = "Report form deleted successfully.";
        #endregion
        #region Order Close
        public const string OrderClosedSuccessfully = "Order closed successfully.";
        /// <summary>
        /// Failure counterpart of OrderClosedSuccessfully.
        /// </summary>
        public const string OrderClosedFailMessage = "Order closed fail.";
        #endregion

        #region Report Form Reassignment
        public const string ReportFormReassignSuccessfullyMessage = "Report form reassign successfully.";
        #endregion
        /// <summary>
        /// {0} is a field name and the text has no final full stop; e.g. "Rating" gives "Rating
        /// cannot be blank". ParameterCannotBeBlankMessage has the same shape with a full stop.
        /// </summary>
        public const string RatingBlankMessage = "{0} cannot be blank";
        public const string ComponentDeleteSuccess = "Component deleted successfully.";
        /// <summary>
        /// Requires the whole received quantity to be allocated, the counterpart of the "not
        /// greater than" rule.
        /// </summary>
        public const string AllReceivedQuantityAllocateMessage = "All received quantity should be allocated.";

        public const string AddComponentSuccessfullyMessage = "Component added successfully.";
        /// <summary>
        /// Informational: parts are not needed when the service has no mapped components.
        /// </summary>
        public const string ComponentsNotMappedMessage = "Parts don't need to be added as there are no mapped components to the service.";
        public const string SpareDeleteSuccess = "Spare deleted successfully.";
        public const string JobDeleteSuccess = "Job deleted successfully.";
        /// <summary>
        /// "\n" breaks the sentence inside "Do you want to\ncontinue", so the line break falls
        /// mid-question.
        /// </summary>
        public const string AttachmentRequiredGoodsReceiptMessage = "Adding delivery note is recommended.Do you want to\ncontinue without delivery note?";
        /// <summary>
        /// Warns that the change applies to future work orders too before asking to continue.
        /// </summary>
        public const string ChangeResponsibilityConfirmation = "These changes will be applied for this as well as future work orders.\nDo you wish to continue?";
        #region location

        public const string LocationAssignedSuccessfullyMessage = "Location assigned successfully.";
        public const string SelectLocationMessage = "Select a location from the tree.";
        /// <summary>
        /// Refuses mapping to a location the spare already has.
        /// </summary>
        public const string CannotBeMappedToSameLocation = "Spares is already mapped to this location.";
        #endregion

        #region report print
        public const string LocationLookupMessage = "Select location";
        public const string ReportFormatMessage = "Select report format";
        public const string FromDateMessage = "From date cannot be blank";
        public const string ToDateMessage = "To date cannot be blank";
        /// <summary>
        /// Allows equal dates; ToDateShouldBeGreaterThanToFromDate below requires the To date to be
        /// strictly later.
        /// </summary>
        public const string InvalidToDate = "To Date should be greater than or equal to From Date";
        public const string ToDateShouldBeGreaterThanToFromDate = "To Date should be greater than to From Date";
        /// <summary>
        /// The 31-day limit is literal; 1 to 31 January inclusive is 31 days.
        /// </summary>
        public const string Max31DaysSpareUsageReportCanBePrint = "Max 31 days spare usage report can be print";
        public const string SelectSystemAreaMessage = "Select system area";
        #endregion
        #region Goods Receipt
        /// <summary>
        /// Service counterpart of AttachmentRequiredGoodsReceiptMessage, with the break placed
        /// between the sentences.
        /// </summary>
        public const string AttachmentRequiredServiceGoodsReceiptMessage = "Adding service report is recommended.\nDo you want to continue without service report?";
        #endregion

        public const string ComponentsBlankMessage = "Component cannot be blank.";

        public const string PartIsNotApplicableForAllocation = "Parts not applicable for allocation";

        public const string ComponentNameLookupMessage = "Select component";
        #region Report Work Done
        /// <summary>
        /// Several paragraphs separated by "\n\n"; the first line is upper case as a heading. The
        /// 31-day period is fixed text.
        /// </summary>
        public const string SomeComponentCounterNotUpdated = "RUNNING HOURS/REVOLUTIONS/EVENTS NOT UPDATED IN THE LAST 31 DAYS\n\nRunning hours/Revolutions/Events are one of the most important elements in the PPM system.\n\nThe run time components are dependent on the running hours/revolutions/events as these are used by the PPM system for calculating and planning the maintenance work basket.\n\nPlease Update Running hours/Revolutions/Events prior to reporting counter based jobs";
        public const string ComponentCounterNotUpdated = "Component counter is not updated. Update the counters before doing report work done.";
        /// <summary>
        /// "\n\n" separates the requirement from the offer to map the JSA now, so a yes leads to
        /// mapping.
        /// </summary>
        public const string JsaShouldBeMappedBeforeReportWorkDone = "JSA needs to be mapped before Report Work Done.\n\nDo you want to map the JSA now?";
        /// <summary>
        /// Same layout as the JSA text, for a service requisition.
        /// </summary>
        public const string ServiceRequisitionShouldBeMappedBeforeReportWorkDone = "Service requisition needs to be mapped before Report Work Done.\n\nDo you want to map the service requisition now?";
        public const string InvalidNumberFittedMessage = "Invalid number fitted.";
        #endregion

        public const string SelectionChangedServiceMessage = "Selected services will get unselected. Do you still want to continue?";

        #region equipment break down
        public const string SelectionChangedSparesMessage = "Selected spares will get unselected. Do you still want to continue?";
        #endregion
        /// <summary>
        /// The single quotes around 0 are part of the text; it warns that unfilled counters count
        /// as zero.
        /// </summary>
        public const string UpdateReadingsMessage = "All Equipment counters should be updated, If not they will be considered as '0' for this period which will affect the overall counter average of the equipment";

        public const string SpareAlreadyMappedMessage = "Selected spare is already mapped.";

        public const string SparePartValidatedMessage = "Spare part validated successfully.";

        public const string SparesPartsValidatedMessage = "Spare part(s) validated successfully.";

        public const string SelectVessselMessage = "Please select a vessel.";
        /// <summary>
        /// A yes/no question before switching from view to edit.
        /// </summary>
        public const string ConfirmEditModeMessage = "Do you want to switch to edit mode?";

        #region Work Basket
        public const string DataExportedSuccessfullyMessage = "Data exported succesfully";
        /// <summary>
        /// Requires both remark and findings on at least one selected work order.
        /// </summary>
        public const string AtleastOneWorkOrderShouldBeSelected = "Atleast one work order should be selected with remark and findings.";
        public const string WorkOrderUpdatedSuccessfullyMessage = "Work order updated successfully.";
        public const string SparesAddedToPurchaseBasketMessage = "Spares added to Purchase Basket successfully.";
        #endregion

        #region Purchase Basket

        public const string OrderQuantityBlankMessage = "Order qty cannot be blank.";
        /// <summary>
        /// Zero is refused, so the smallest accepted order quantity is any value above 0.
        /// </summary>
        public const string OrderQuantityGreaterThanZeroMessage = "Order qty should be greater than zero.";
        public const string RemarksBlankMessage = "Remarks cannot be blank.";
        #endregion

        #region Equipment Spares
        public const string AtleastOneComponentShouldBeMappedMessage = "Atleast one component should be mapped to the spare.";
        public const string AtleastOneComponentShouldBeMappedToTheJob = "Atleast one component should be mapped to the job.";
        #endregion

        #region Vessel Stocks
        /// <summary>
        /// Deletion is allowed only for locations without spares; LocationDeletedSuccessMessage
        /// reports success for the whole selection.
        /// </summary>
        public const string LocationHasSparesMessage = "Only locations without spares can be deleted.";
        public const string LocationDeletedSuccessMessage = "All selected locations have been deleted.";
        public const string AtleastOneLocationShouldBeMappedMessage = "Atleast one Location should be mapped to the spare.";
        /// <summary>
        /// {0} is the name of what was closed; e.g. "Report" gives "Report closed successfully.".
        /// </summary>
        public const string ClosedSuccessfullyMessage = "{0} closed successfully.";
        /// <summary>
        /// {0} is a type name and {1} a component name in single quotes; e.g. ("Events", "Pump 1")
        /// gives "Events does not match with counter type of the component 'Pump 1'.".
        /// </summary>
        public const string DoesNotMatchWithEventType = "{0} does not match with counter type of the component '{1}'.";
        /// <summary>
        /// Four placeholders in order; e.g. ("Hours", "Pump 1", "revolutions", "events") gives
        /// "Hours must be filled as the component 'Pump 1' does not have revolutions and events.".
        /// Fewer than four arguments makes formatting throw.
        /// </summary>
        public const string MultipleCounterDoesNotMatch = "{0} must be filled as the component '{1}' does not have {2} and {3}.";
        /// <summary>
        /// {0} is a component name in quotes; e.g. "Pump 1" gives "'Pump 1' cannot be of running
        /// hours range as it does not have hours.".
        /// </summary>
        public const string ComponentIsNotHoursBasedMessage = "'{0}' cannot be of running hours range as it does not have hours.";
        /// <summary>
        /// Same single-quoted {0} as the previous text, for the counter-based case.
        /// </summary>
        public const string ComponentIsNotCounterBasedMessage = "'{0}' cannot be of counter type as it is not counter based.";
        /// <summary>
        /// Minimum length of 4 characters; "done" passes and "ok" fails.
        /// </summary>
        public const string RemarksAndFindingsBelowFourCharactersMessage = "Remarks and findings should be of atleast 4 characters.";
        /// <summary>
        /// Same 4-character minimum applied to timeline comments.
        /// </summary>
        public const string CommentsForChangeInTimelineBelowFourMessages = "Comments for change in timeline should be of atleast 4 characters.";


        #endregion

        #region Location deletion
        /// <summary>
        /// Mapped and unmapped deletions have separate confirmations so each can be worded for its
        /// case.
        /// </summary>
        public const string DeleteUnmappedLocationCoonfirmationMessage = "Do you want to delete unmapped location?";
        public const string DeleteMappedLocationCoonfirmationMessage = "Do you want to delete mapped location?";
        #endregion
        #region compare vessel spares with catalogue
        public const string SelectAllCatalogueItems = "Please map all the catalogue items.";
        public const string SelectAllInventoryItems = "Please map all the inventory items.";
        /// <summary>
        /// Has no final full stop, like CatalogueNotAvailableMessage.
        /// </summary>
        public const string NoPotentialMatchesFoundTovalidateMessage = "No potential matches found to validate";
        public const string CatalogueNotAvailableMessage = "Catalogue(s) not available to validate";
        /// <summary>
        /// Describes the feature rather than reporting a result, so it fits an information notice.
        /// </summary>
        public const string CopySparesImportantMessage = "This functionality is used to map group of spare parts from one component to another.";
        public const string SourceComponentNotSelectedMessage = "Select Source Component.";
        /// <summary>
        /// Refuses a copy whose source and destination are the same component.
        /// </summary>
        public const string SourceAndDestinationComponentSameMessage = "Source component is the same as Destination component.";
        public const string SparesMappedSuccessfullyMessage = "Spares mapped successfully.";
        #endregion
        #region barcode
        public const string QrCodeSaveSuccessfullMessage = "Barcode generated successfully.";
        /// <summary>
        /// Failure counterpart of QrCodeSaveSuccessfullMessage; both texts say "Barcode".
        /// </summary>
        public const string QrCodeSaveFailureMessage = "Barcode generation failed.";
        #endregion
        #region Reponsibility_Change
        public const string ResposibilityChangedSuccessMessage = "Responsibility changed successfully.";
        #endregion

        /// <summary>
        /// Suggests retrying later, so it suits a transient failure while generating a report.
        /// </summary>
        public const string ReportGenerationErrorMessage = "Error occurred while generating report, please try again later.";
        #region component approval
        public const string ComponentApprovedSuccess = "Component approved successfully.";
        public const string GenerateCodeSuccess = "Code for components with no value\u00A0generated successfully.";
        /// <summary>
        /// Reports a recount, separate from the two code generation texts around it.
        /// </summary>
        public const string RegenerateCountSuccess = "The component count for the Hierarchy Explorer regenerated successfully.";
        /// <summary>
        /// Covers all components, while GenerateCodeSuccess covers only those with no value.
        /// </summary>
        public const string RegenerateCodeSuccess = "Code for all components regenerated successfully.";

        #endregion

        #region job approval
        public const string JobApprovedSuccess = "Job approved successfully.";
        public const string JobUpdateMessage = "Job updated successfully.";

        #endregion

        #region component request
        public const string ComponentRequestSuccess = "New component request sent successfully.";
        public const string ComponentEditRequestSuccess = "Component edit request sent successfully.";
        /// <summary>
        /// Failure counterpart of ComponentEditRequestSuccess.
        /// </summary>
        public const string ComponentEditRequestFailed = "Component edit request failed.";
        #endregion

        #region job request
        public const string JobRequestSuccess = "New job request sent successfully.";
        #endregion

        #region work order request
        public const string WORequestSuccess = "Work order request sent successfully.";
        public const string WORequestFailure = "Work order request failed.";

        public const string WorkOrderProcessRequestSuccess = "Request processed successfully.";
        /// <summary>
        /// Failure counterpart of WorkOrderProcessRequestSuccess.
        /// </summary>
        public const string WorkOrderProcessRequestFailure = "Process requesting failed.";
        #endregion
        #region component rejection
        public const string ComponentRejectSuccess = "Component rejected successfully.";
        public const string ComponentRejectFailure = "Component rejection failed.";
        #endregion

        #region job rejection
        /// <summary>
        /// Failure text for a job request; JobRequestSuccess sits in a different region.
        /// </summary>
        public const string JobRequestFailure = "Job request failed.";
        public const string JobRejectSuccess = "Job rejected successfully.";
        public const string JobRejectFailure = "Job rejection failed.";
        #endregion

        /// <summary>
        /// "\r\n" puts the rule and the two choices on separate lines, and escaped quotes wrap Yes
        /// and No. Yes changes the catalogue and loses added quantity, No keeps the current one.
        /// </summary>
        public const string OrderlineFromCatalogueWarningMessage = "You can pick items from only one catalogue at a time in one requisition. All the quantity added will be lost if you change the catalogue selection.\r\nClick on \"Yes\" if you want to change the catalogue and add new items\r\nClick on \"No\" if you want to continue with same catalogue and item";

        #region Inventory
        public const string InventoryMappedSuccessfullyMessage = "Inventory Mapped Successfully.";
        public const string InventoryMappedFailureMessage = "Error occured while mapping inventory.";
        /// <summary>
        /// Yes maps the selected items to vessel inventory, No adds them as order lines.
        /// </summary>
        public const string AddFromCatalogueConfirmationMessage = "Click \"Yes\" if you want to map the selected items with vessel inventory\r\nClick \"No\" if you want to add selected items in orderline";
        /// <summary>
        /// Explains the Validate from Catalogue option, then asks on a new line whether to run it.
        /// </summary>
        public const string AddFromInventoryConfirmationMessage = "To validate the Inventory item with the catalogue you can select the Inventory item and click on Validate from Catalogue.\r\nDo you want to validate the selected order line from the catalogue?";
        #endregion 

        #region Hazard risk factor
        /// <summary>
        /// The threshold "above 3" is fixed text; "\n" separates the finding from the
        /// recommendation.
        /// </summary>
        public const string HazardRiskFactorConfirmation = "There are one or more hazards with risk factor above 3.\nReducing the risk factor is recommended.";
        #endregion 

        #region Uom Validations
        /// <summary>
        /// Refusal when the units of measure differ; the next two texts give the same rule for
        /// validating and for linking.
        /// </summary>
        public const string MapToInventoryUOMValidationMessages = "You cannot map this catalogue item to the selected inventory item because the unit of measures are different for both.";
        public const string ValidateFromCatalogueUOMValidationMessages = "You cannot validate this inventory item with the selected catalogue item because the unit of measures are different for both.";
        public const string MarketPlaceUOMDifferent = "Unit of Measurement should be same to link Market Place Catalogue item with selected Spare part.";
        #endregion

        #region Reopen Work Order

        /// <summary>
        /// Reason required for a reopen; ReasonRequired in the inventory region is the general
        /// form.
        /// </summary>
        public const string ReasonMandatory = "Reason for reopen cannot be blank.";

        /// <summary>
        /// Same text as ReopenWorkOrderSuccess; they are separate constants.
        /// </summary>
        public const string ReopenSuccess = "Work order re-opened successfully.";

        public const string ReopenFailure = "Work order could not be re-opened.";
        #endregion
        /// <summary>
        /// Two spaces before the "=" in the source have no effect on the value.
        /// </summary>
        public const string DeleteAlertMessage  = "Are you sure you want to delete selected item?";
        #region Delete request
        public const string DeleteRequestSuccessMessage = "Delete request sent successfully.";
        public const string DeleteRequestApproveMessage = "Delete request approved successfully.";
        /// <summary>
        /// Each of these three texts names one step of the delete request flow: sent, approved,
        /// rejected.
        /// </summary>
        public const string DeleteRequestRejectMessage = "Delete request rejected successfully.";
        #endregion
        #region parameter
        /// <summary>
        /// Uniqueness is on the pair of name and type.
        /// </summary>
        public const string ParameterWithSameNameAndTypeExists = "Parameter with same name and type is already added.";
        #endregion
        #region risk assessment
        /// <summary>
        /// A long note with a single line and no breaks; the risk figure 3 is fixed text.
        /// </summary>
        public const string RiskAssessmentImportantNote = "Provide evidence that a Risk Assessment had been carried and mitigating actions are in place. If there are hazards with risk factor 3 and above. Reducing the risk factor is recommended. you can add necessary further control measure to reduce risk factor";
        #endregion
        #region Reschedule Work order request
        /// <summary>
        /// "\n " starts the second line with a space; answering yes cancels the draft reschedule
        /// request.
        /// </summary>
        public const string WorkOrderRescheduleInDraftMode = "The selected work order has a Reschedule request in Draft mode.\n Do you want to cancel the reschedule request?";
       #endregion
        #region Job request
        /// <summary>
        /// "\n\n" separates the consequence from the question; the jobs stay unusable until
        /// approval.
        /// </summary>
        public const string SendJobRequestConfirmMessage = "Jobs requested for add cannot be utilized unless the pending request is approved.\n\nAre you sure you would like to send this request?";
        #endregion
        #region Job request
        public const string CalendarFromBlankMessage = "Calendar from cannot be blank.";
        public const string CalendarToBlankMessage = "Calendar to cannot be blank.";
        public const string CalendarFromGreaterThanZeroMessage = "Calendar from value should be greater than zero.";
        public const string CalendarToGreaterThanZeroMessage = "Calendar to value should be greater than zero.";
        /// <summary>
        /// States the rule from the "from" side; CalendarToLessThanCalendarFromMessage states it
        /// from the "to" side, and equal values break both.
        /// </summary>
        public const string CalendarFromGreaterThanCalendarToMessage = "Calendar from value should be less than Calendar to value.";
        public const string CalendarToLessThanCalendarFromMessage = "Calendar to value should be greater than Calendar from value.";
        /// <summary>
        /// {0} is the item name and {1} the counter kind; e.g. ("Main engine", "revolution") gives
        /// "Main engine does not have revolution counter.".
        /// </summary>
        public const string CounterDoesNotMatch = "{0} does not have {1} counter.";
        #endregion
        #region Location
        public const string DeleteNonZeroStockLocationAlertMessage = "Only zero stock locations can be deleted.";
        /// <summary>
        /// Confirmation for the case DeleteNonZeroStockLocationAlertMessage allows, a zero stock
        /// location.
        /// </summary>
        public const string DeleteZeroStockLocationConfirmMessage = "Do you want to delete this zero stock location record?";
        #endregion
        #region Report Work Done
        /// <summary>
        /// Points the user to the Parameters tab to fill every value.
        /// </summary>
        public const string AllParametersMustBeFilledMessage = "Enter values for all parameters in Parameters tab.";
        #endregion
        /// <summary>
        /// Three texts differ only in the action, reschedule, postpone or plan; each asks for
        /// confirmation.
        /// </summary>
        public const string TriggeredWorkOrderRescheduleConfirmMessage = "The selected Work Order has been triggered due to health of the equipment, do you still want to reschedule the same?";
        public const string TriggeredWorkOrderPostponeConfirmMessage = "The selected Work Order has been triggered due to health of the equipment, do you still want to postpone the same?";
        public const string TriggeredWorkOrderPlannedForConfirmMessage = "The selected Work Order has been triggered due to health of the equipment, do you still want to plan the same?";

        /// <summary>
        /// Tells the user to report work done before raising an edit request on such a work order.
        /// </summary>
        public const string EditWorkOrderRequestAlertMessage = "The selected Work Order has been triggered due to health of the equipment. Please do report work done before raising a edit work order request.";
        #region meters
        public const string ConsumptionRateCalculationSuccessMessage = "Consumption rate calculation completed.";
        #endregion
        #region counter-meter broken
        public const string CounterMeterBrokenSaveSuccessMessage = "Conunter meter broken data saved successfully.";
        /// <summary>
        /// Calibration counterpart of the broken-meter text above.
        /// </summary>
        public const string CounterMeterCalibrateSaveSuccessMessage = "Conunter meter calibration successful.";
        #endregion
        #region update historical counter reading
        public const string UpdateHistoricalCounterReadingConfirmMessage = "Do you want to update historical counter readings?";
        /// <summary>
        /// Reports queuing, not completion, like SparesQueued.
        /// </summary>
        public const string UpdateHistoricalCounterReadingQueued = "Update of historical counter readings has been added in the queue for processing.";
        public const string UpdateHistoricalCounterReadingQueuedFailure = "Error occured while Update of historical counter readings.";
        #endregion
        /// <summary>
        /// Needs at least one selected fuel type.
        /// </summary>
        public const string AtleastOneFuelTypeMandatoryMessage = "Atleast one fuel type should be selected.";
        #region
        /// <summary>
        /// {0} is the component and {1} the fuel; e.g. ("Pump A", "Fuel 1") gives "Pump A was
        /// running on Fuel 1 based on parent component fuel setup. ...", and the question follows
        /// on a new line after "\n".
        /// </summary>
        public const string DisconnectFromParentMeterFuelConfirmation = "{0} was running on {1} based on parent component fuel setup. On disconnect , component will run irrespective of fuel type.\nAre you sure you want to disconnect?";
        #endregion
        public const string DisconnectFromParentMeterConfirmation = "Are you sure you want to disconnect from parent meter?";
        /// <summary>
        /// {0} is the component for which fuel must be chosen in the general tab.
        /// </summary>
        public const string UpdateParentMeterGeneralTabAlert = "Selected parent counter has multiple fuel type setup. Kindly select required fuel for {0} in general tab.";
        /// <summary>
        /// A recommendation about the maintenance tab, not a blocking error.
        /// </summary>
        public const string UpdateParentMeterMaintenanceTabAlert = "It is recommended to update last running hours and date of the mapped jobs in the maintenance tab.";


        public const string CommentsMandatoryMessage = "Comments cannot be blank.";


        #region convey permit BRS113-BRS118
        /// <summary>
        /// Tells the user that spares marked for order move to the purchase basket.
        /// </summary>
        public const string AddToPurchaseBasketOrCloseMessage = "If any spares are marked for order it will go in purchase basket";
        #endregion

        #region convey permit BRS223-BRS228
        /// <summary>
        /// A mandatory attachment, unlike the texts that only recommend attachments.
        /// </summary>
        public const string AttachmentMandatoryMessage = "Equipment condition report is mandatory in Report Performance range work order process.";
        #endregion

        #region Purchase Basket
        public const string PurchaseBasketMergeSuccessMessage = "Purchase basket items merged successfully.";
        #endregion

        #region Convey Permit Job BRS-188
        /// <summary>
        /// Has no final full stop, as several texts in this region do.
        /// </summary>
        public const string CrewMandatoryMessage = "Crew cannot be blank";
        public const string StepDescriptionMandatoryMessage = "Step description can not be blank";
        public const string TaskDeletedMessage = "Task deleted successfully.";
        /// <summary>
        /// Requires at least one task per job; CannotRemoveCrewAlertMessage applies the same
        /// minimum to crew.
        /// </summary>
        public const string CannotRemoveTaskAlertMessage = "There should be at least one task for the job";
        public const string CompanyMandatory = "Company cannot be blank.";
        public const string NameBlankMessage = "Name cannot be blank.";
        public const string PositionBlankMessage = "Position cannot be blank.";
        public const string OtherMeetingAttendeeMessage = "Other meeting attendee deleted successfully.";
        public const string RemoveCrewMessage = "Are you sure to remove the selected crew ?";
        public const string CrewDeletedMessage = "Crew deleted successfully.";
        public const string CannotRemoveCrewAlertMessage = "There should be at least one crew assigned for the job";
        /// <summary>
        /// Short status labels with no punctuation, unlike the sentence texts around them.
        /// </summary>
        public const string ApprovedText = "Approved";
        public const string ApprovalPendingText = "Approval Pending";
        public const string WorkPlanningUpdatedSuccessfully = "Control of Work updated successfully.";
        public const string FailedToUpdateWorkPlanning = "Failed to update control of work.";
        public const string DetailsSavedSuccessfully = "Details saved successfully.";
        public const string FailedToSaveDetails = "Failed to save details.";
        public const string PinVerifiedSuccessfully = "PIN verified successfully.";
        public const string PasswordVerifiedSuccessfully = "Password verified successfully.";
        /// <summary>
        /// The text is "Invalid PIN."; the member name describes a failure to verify.
        /// </summary>
        public const string FailedToVerifyPin = "Invalid PIN.";
        public const string WorkInstructionUnderstoodMandatoryMessage = "Please select whether work instruction understood or not.";
        public const string MeetingAttendedMandatoryMessage = "Please select whether meeting attended or not.";
        public const string SatisfiedMandatoryMessage = "Please select whether satisfied with precautions or not.";
        /// <summary>
        /// Each of the four texts above names one mandatory answer in the acknowledgement form.
        /// </summary>
        public const string AcknowledgementDateMandatoryMessage = "Acknowledgement date is mandatory.";
        #endregion

      

        #region Supplier
        public const string DeleteSparesSupplierConfirmationMessage = "Are you sure you want to delete selected Supplier ?";
        /// <summary>
        /// The capital E in "Exists" is part of the text and is shown as written.
        /// </summary>
        public const string SupplierCompanyAlreadyExistsMessage = "This Supplier is already Exists";
        #endregion
        /// <summary>
        /// "\n" puts the instruction on its own line after the problem.
        /// </summary>
        public const string SelectedJobDoesNotHaveIntervals = "Selected job does not have interval values.\nPlease update job interval values.";
        public const string OilConditionBlankMessage = "Oil condition cannot be blank.";
        public const string SelectVesselAlert = "Select a vessel to continue";
        /// <summary>
        /// Begins with a space so it reads correctly after a prefix; e.g. "Start" + DateNotSelected
        /// gives "Start Date not selected.".
        /// </summary>
        public const string DateNotSelected = " Date not selected.";
        public const string RejectPermitMessage = "Are you sure you want to reject this permit?";

        /// <summary>
        /// "{0}ed" appends "ed" to the argument; e.g. "reject" gives "Permit is been rejected
        /// successfully.". An argument ending in "e", such as "close", gives "closeed".
        /// </summary>
        public const string PermitRejectedSuccessfullyMessage = "Permit is been {0}ed successfully.";
        /// <summary>
        /// {0} is the verb; e.g. "reject" gives "Failed to reject permit.".
        /// </summary>
        public const string FailedToRejectPermitMessage = "Failed to {0} permit.";
        public const string ReopenPermitMessage = "Are you sure you want to re-open this permit?";
        public const string DeleteEPermitMessage = "Are you sure you want to delete this permit?";
        public const string EPermitDeletedSuccessfully = "Permit deleted successfully.";
        public const string FailedToDeleteEPermit = "Failed to delete permit.";

        //Lube Oil KPI

        public const string LubeOilMapGradesSuccessful = "Grades mapped successfully.";
        /// <summary>
        /// Failure counterpart of LubeOilMapGradesSuccessful.
        /// </summary>
        public const string LubeOilMapGradesFailed = "Grade mapping failed.";
        public const string LubeOilRemoveComponentSuccessMessage = "Component removed successfully.";
        public const string LubeOilRemoveComponentFailureMessage = "Failed to remove component.";
        public const string UnmapConsumablesConfirm = "Are you sure you want to unmap the selected consumable?";
        public const string LubeOilUnmapConsumableSuccessful = "Consumable unmapped successfully.";
        public const string AtleastOneOrderLineRequiredMessage = "Select atleast one orderline to proceed.";
        public const string RemoveComponentConfirm = "Are you sure you want to remove the selected component?";
        /// <summary>
        /// {0} is the size in KB; e.g. 50 gives "Maximum image size allowed is 50 KB".
        /// MaximumComponentImageSizeAlertMessage fixes 50 KB in its text.
        /// </summary>
        public const string ComponentImageMaxSizeMessage = "Maximum image size allowed is {0} KB";
        public const string ComponentImageZeroSizeMessage = "Component image file size has to be greater than zero byte";
        /// <summary>
        /// The 30-character limit includes the extension, as in MaximumComponentImageNameMessage.
        /// </summary>
        public const string MaximumComponentImageNameAlertMessage = "Maximum component image file name length (with file extension) allowed is 30 characters.";
        public const string MaximumComponentImageSizeAlertMessage = "Maximum component image size allowed is 50 KB";

        /// <summary>
        /// "\r\n" puts the rule, the request for a comment and an example on separate lines.
        /// </summary>
        public const string NoCatalogOrderLineConfirmMsg = "A requisition cannot be created using both Inventory and Catalogue selections.\r\nPlease comment on why you cannot complete the requistion from the catalogue.\r\nE.g. Part or Catalogue not available.";
        /// <summary>
        /// Adds the order line removal warning to the previous text; choose it when items are
        /// already in the basket.
        /// </summary>
        public const string NoCatalogOrderLineWithItemsInBasketConfirmMsg = "A requisition cannot be created using both Inventory and Catalogue selections.\r\nChanging the options will remove all the order lines.\r\nPlease comment on why you cannot complete the requsition from the catalogue.\r\nE.g. Part or Catalogue not available.";

        public const string UnmapConmponentsConfirmationMessage = "Are you sure you want to unmap selected component(s)?";
        /// <summary>
        /// {0} is the linked item's name; the text asks for estimate dates aligned with the work
        /// done date.
        /// </summary>
        public const string EstimateStartAndEndDateNotAlignedToWO = "Estimate start date and end date of {0} linked to WO should be aligned with work done date.";
        public const string LinkedPermitDoesNotMatchRecommendedPermit = "Linked permit does not match job recommended permit types.";
        /// <summary>
        /// Begins with a space like DateNotSelected, so it reads after a prefix; e.g. "Cancel" +
        /// ReasonCanNotBeBlank gives "Cancel Reason cannot be blank.".
        /// </summary>
        public const string ReasonCanNotBeBlank  = " Reason cannot be blank.";
        public const string WorkStartedSuccessFully = "Work started successfully.";
        public const string FailedToStartWork = "Failed to start work.";
        public const string StartDateCannotBeBlank = "Start date cannot be blank.";
        /// <summary>
        /// The start date may equal the plan date; only an earlier date is refused.
        /// </summary>
        public const string StartDateCannotBeLessThanPlanDate = "Start date cannot be less than plan date";
        /// <summary>
        /// The start date may equal the estimated completion date; only a later date is refused.
        /// </summary>
        public const string StartDateCannotBeGreaterThanEstComplitionDate = "Start date cannot be greater than esimated completion date.";


        public const string WorkStoppedSuccessFully = "Work stopped successfully.";

        public const string WorkCancelledSuccessFully = "Work cancelled successfully.";

        public const string WorkCompletedSuccessFully = "Work completed successfully.";

        public const string FailedToCompleteWork = "Failed to complete work.";
        public const string FailedToStopWork = "Failed to stop work.";
        /// <summary>
        /// Each of these three texts names the action that failed: complete, stop or cancel.
        /// </summary>
        public const string FailedToCancelWork = "Failed to cancel work.";

        public const string LessonLearnedCanNotBeBlank = "Lesson learned cannot be blank.";


        public const string EndDateMessage = "End date cannot be blank";
        /// <summary>
        /// Requires a strictly later end date, unlike EstimateEndDateShoubleBeGreater, which
        /// accepts equal dates.
        /// </summary>
        public const string InvalidEndDate = "End Date should be greater than Start Date.";
        public const string PermitDateShouldMatchWithPlannedDate = "Permit start and end date should be as per the start date of job.";
        public const string JsaDateShouldMatchWithPlannedDate = "Jsa start and end date should be as per the start date of job.";
        /// <summary>
        /// Accepts equality: start and end on the same date pass.
        /// </summary>
        public const string EstimateEndDateShoubleBeGreater = "Estimate End Date should be greater than equal to Start Date.";

        public const string UnlinkConfirmationMessage = "Are you sure you want to unlink selected item?";
        /// <summary>
        /// A yes/no question; continuing lets the performer also approve.
        /// </summary>
        public const string PerformingAuthorityCannotApproveAlert = "Since you are going to perform this job, it is recommended to assign other senior rank for Approval. Do you want to continue approving Job?";
        public const string LubeOilMapComponentSuccessMessage = "Components mapped successfully.";
        public const string LubeOilMapComponentFailureMessage = "Component mapping failed.";

        public const string PerformingAuthorityChangedSuccessFully = "Performing Authority changed successfully.";
        public const string FailedToChangePerformingAuthority = "Failed to change performing authority.";
        /// <summary>
        /// Refuses a change to the same performing authority.
        /// </summary>
        public const string PerformingAuthorityCannotBeSameAsPrevious = "Performing Authority cannot be same as previous.";

        #region purchase basket
        /// <summary>
        /// Completion may equal the actual start date; only an earlier date is refused.
        /// </summary>
        public const string CompletionDateLessThanActualStartDateMessage = "Completion date cannot be less than actual start date.";
        #endregion
        public const string SameSpareWithSameMakerAndPartName = "Spare with same maker ref no and same part name already entered.";
        public const string ReviewWorkOrderSuccessMessage = "Work order details saved successfully.";
        /// <summary>
        /// {0} is a field name; e.g. "Quantity" gives "Quantity cannot be blank.".
        /// </summary>
        public const string ParameterCannotBeBlankMessage = "{0} cannot be blank.";

        /// <summary>
        /// The acknowledgement date may equal the plan date; only an earlier date is refused.
        /// </summary>
        public const string AcknowledgementDateLessThanPlannedDate = "Acknowledgement date cannot be less than plan date.";
        /// <summary>
        /// Equality with the estimated completion date is allowed; only a later date is refused.
        /// </summary>
        public const string AcknowledgementDateGreaterThanCompletionDate = "Acknowledgement date cannot be greater than estimated completion date.";

        #region Spare Barcode Report
        public const string SpareBarcodeReportGeneratedSuccessfullyMessage = "Spare Barcode Report generated successfully.";
        public const string SpareBarcodeReportGeneratedFailMessage = "Failed to generate Spare Barcode report.";
        #endregion

        /// <summary>
        /// Mapping is required before moving to the next step.
        /// </summary>
        public const string EFormIsMandatoryMessage = "Eform Mapping are mandatory before proceeding to the next step.";

        public const string RanksAndHoursSavedSuccessMessage = "Ranks & hours details saved successfully.";
        public const string RanksAndHoursSavedFailureMessage = "Failed to save ranks & hours details.";
        public const string ReasonForChangeBlankMessage = "Reason for change cannot be blank";
        public const string CloseMOCSuccessMessage = "Management of change closed successfully.";
        public const string CloseMOCFailureMessage = "Management of change closeure process failed.";
        /// <summary>
        /// Six texts each name one action refused while the work order is linked to the reschedule
        /// process; pick the one matching the action attempted.
        /// </summary>
        public const string CannotReportWODueToMocLinkAlertMessage = "Work order cannot be Reported as it is linked to MOC for Reschedule process.";
        public const string CannotPostponeWODueToMocLinkAlertMessage = "Work order cannot be Postpone further as it is linked to MOC for Reschedule process.";
        public const string CannotPlanForWODueToMocLinkAlertMessage = "Work order cannot be Planned for as it is linked to MOC for Reschedule process.";
        public const string CannotEditWODueToMocLinkAlertMessage = "Work order cannot be edited as it is linked to MOC for Reschedule process.";
        /// <summary>
        /// Tells the user where to approve instead, inside the linked change record.
        /// </summary>
        public const string CannotApproveRescheduleWODueToMocLinkAlertMessage = "Work order is linked to an MOC. Please navigate to the MOC to approve the reschedule.";
        public const string CannotRescheduleWODueToMocLinkAlertMessage = "Work order cannot be further rescheduled as it is linked to MOC.";
        public const string HseAssessmentRequiredMsg = "HSE Assessment Required for the Completed Jobs.";
        /// <summary>
        /// Combined text used when both items are missing; the next two cover each one alone.
        /// </summary>
        public const string RiskAssessmentSafetyPrecautionsRequiredMsg = "Risk Assessment and Safety Precautions required for the completed Jobs.";
        public const string RiskAssessmentRequiredMsg = "Risk Assessment required for the completed Jobs.";
        public const string SafetyPrecautionsRequiredMsg = "Safety Precautions required for the completed Jobs.";
        /// <summary>
        /// Tells the user the PDF is in the download folder.
        /// </summary>
        public const string PermitPrintSuccessfullMessage = "Permit downloaded successfully. Kindly check download folder for the PDF.";
        /// <summary>
        /// "\r\n" splits the notice into four lines. Proceeding cancels a pending request, and the
        /// last line asks for confirmation.
        /// </summary>
        public const string ReportRescheduleWorkOrderConfirmation = "Reschedule request has been submitted for selected work order.\r\nIf Office approval is still pending, the reschedule request will be cancelled.\r\nIf approval has already been processed, please wait until the approval details are updated in the system.\r\nAre you sure to proceed with Reporting work?";
        public const string RescheduleWorkOrderRequestCancelled = "Reschedule request has been cancelled successfully.";

        #region REPORT E-FORM AND E-FORM VALIDATION MAPPING
        /// <summary>
        /// The curly single quotes around the button names are part of the text. Proceed means
        /// update the form, Cancel returns to the view.
        /// </summary>
        public const string CompleteDraftReportEformWorkOrderConfirmation = "All required fields in the Report E-Form must be completed before submission.\r\nClick ‘Update Report E-Form’ to proceed or ‘Cancel’ to return to the view.";
        #endregion

        #region Vessel Lube Oil Limit KPI
        public const string MaxSumpOilCapacityMandatoryMessage = "Maximum Sump Oil Quantity is mandatory";
        public const string MinCLOFeedRateRangeMandatoryMessage = "Minimum Range is mandatory";
        public const string MaxCLOFeedRateRangeMandatoryMessage = "Maximum Range is mandatory";
        /// <summary>
        /// Allows equal bounds: minimum 2 with maximum 2 passes, maximum 1 with minimum 2 fails.
        /// </summary>
        public const string MaxCLOFeedRateMinRangeComparisonMessage = "Maximum Range should be greater than or equal to Minimum Range";
        public const string EquipmentUsesSystemOilMandatoryMessage = "Equipment uses system oil is mandatory";
        /// <summary>
        /// The trailing spaces after the semicolon in the source are not part of the value.
        /// </summary>
        public const string CLOFeedRateApplicableMandatoryMessage = "Cylinder oil feed rate applicable is mandatory";        
        #endregion

        #region Supply And Order Line Linking
        public const string OrderLinesLinkedSuccessMessage = "Order Line linked successfully";
        public const string OrderLinesLinkedFailureMessage = "Order Line linking failed";
        /// <summary>
        /// Linking is required once a supply quantity is entered;
        /// OrderLinesLinkingSupplyMandatoryMessage requires the reverse.
        /// </summary>
        public const string OrderLinesLinkingMandatoryMessage = "Order Line linking against grade is mandatory for entered supply quantity";
        public const string OrderLinesLinkingSupplyMandatoryMessage = "Supply is mandatory for linked order line";
        /// <summary>
        /// States the two-way rule: either link an order line or change the supply quantity.
        /// </summary>
        public const string OrderLinesSupplyMandatoryViceVersaMessage = "Order Line Linking is mandatory for Supply Quantity. Either Link order or update supply qty";
        public const string ActionNotSelected = "Please select a action for approved job details.";
        /// <summary>
        /// Has no final full stop; a save failure blocks the mapping that follows.
        /// </summary>
        public const string SupplySavefailureMessage = "Supply attribute is not saved, cannot map orderline";

     
        #endregion

        #region COMPONENT COUNTER READING
        /// <summary>
        /// The only member that is not const: a writable public static field read at runtime, so
        /// any code that assigns it changes the text for every later reader. Callers in other
        /// assemblies read the current value instead of an inlined copy. It cannot serve where a
        /// constant is required, such as a switch case label or an attribute argument.
        /// </summary>
        public static string NewReadingDateWarning = "Some of the meter reading(s) cannot be entered as there is more than a month's difference between the last and new reading date.";
        #endregion
    }
}
