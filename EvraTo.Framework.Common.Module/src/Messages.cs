/*
 * Holds the user-facing message text for the module in one static class. Three methods build
 * day-count sentences and choose singular or plural wording from the count. The remaining members
 * are fixed strings, and some contain a {0} placeholder that callers fill through string
 * formatting. Because the fields are static and not readonly, any code can reassign one, and every
 * later reader then gets the new text.
 */
using System.Windows;

namespace EvraTo.Framework.Common.Module
{
    public static partial class Messages
    {
        /// <summary>
        /// Singular wording is used only when count is exactly 1, and any other value, including 0
        /// or a negative number, is printed as given with "days"; for example, 5 gives "Overdue by
        /// 5 days".
        /// </summary>
        public static string AlreadyOverDueMessage(int count)
        {
            if (count == 1)
            {
                return "Overdue by " + count + " day";
            }
            else
            {
                return "Overdue by " + count + " days";
            }
        }


        /// <summary>
        /// The count is negated before it is printed, so a count of -3 gives "Due in 3 days". The
        /// singular branch is taken when count is 0 or 1, and every other value takes the plural
        /// branch.
        /// </summary>
        public static string InOverDueRangeMessage(int count)
        {
            if (count == 1 || count == 0)
            {
                return "Due in " + -count + " day";
            }
            else
            {
                return "Due in " + -count + " days";
            }
        }
        /// <summary>
        /// A count of 0 returns a fixed sentence with no number in it. A count of 1 uses the
        /// singular form, and any other value, for example 3, gives "Management ended before 3
        /// days."
        /// </summary>
        public static string ManagementEndDateOverMessage(int count)
        {
            if (count == 0)
            {
                return "Management will end today.";
            }
            else if (count == 1)
            {
                return "Management ended before " + count + " day.";
            }
            else
            {
                return "Management ended before " + count + " days.";
            }
        }

        /// <summary>
        /// The {0} placeholder takes the number of days defined in the global parameter, so the
        /// text must be formatted before it is shown.
        /// </summary>
        public static string TBAOverlapWarningMessage = "The overlap period entered is exceeding the global parameter. The value defined in global parameters is {0} days.";

        public static string OutOfOverDueRangeMessage = "Not yet in overdue range";

        /// <summary>
        /// The {0} placeholder takes the chart name, which appears inside single quotes.
        /// </summary>
        public static string AccountNotYetAddedInChart = "Account not yet added in chart '{0}'.";
        /// <summary>
        /// The {0} placeholder takes the chart name, as in the message above.
        /// </summary>
        public static string InactiveAccountInChart = "Inactive account for chart '{0}'.";
        public static string RecruitmentRequestNotCancelledMessage = "Recruitment request for selected berth is not cancelled since crew is in planned state.";
        public static string NegativeSettledAmountMessage = "Settled amount should be greater than 0.";
        public static string SettledAmountShouldBeCreditMessage = "The settled amount should normally be credit where payment is credit.";
        public static string SettlementDateIsMissingMessage = "Settlement date is missing.";
        public static string NegativeBankChargesMessage = "Please enter positive value in bank charges.";

        public static string TextIsMandatoryMessage = "Text is mandatory.";
        public static string TaskNameMandatoryMessage = "Task name cannot be blank.";
        public static string TaskNameSaveSuccessMessage = "Task details saved successfully.";
        public static string TaskNameUpdateSuccessMessage = "Task details updated successfully";
        public static string DateBlankMessage = "Date cannot be blank.";
        public static string DateOutofrangeMessage = "Date is out of range";
        public static string CommentBlankMessage = "Comments cannot be blank.";
        public static string HmmCommentBlankMessage = "Comment cannot be blank.";
        public static string ReviewDateBlankMessage = "Review date cannot be blank.";
        public static string ReviewDateCannotLessMessage = "Review date cannot be less by start date.";
        public static string ReviewDateCannotLessByTodayMessage = "Review date cannot be less than today's date.";
        public static string RaisedOnBlankMessage = "Raised On date cannot be blank.";
        public static string RaisedByBlankMessage = "Raised By date cannot be blank.";
        public static string ReviewByBlankMessage = "Review by cannot be blank.";
        public static string ObjectiveStatusBlankMessage = "Objective status cannot be blank.";
        public static string ImplementationSaveSuccessMessage = "Implementation details added successfully";
        /// <summary>
        /// The {0} placeholder goes at the start of the sentence, so the formatted value names what
        /// was saved.
        /// </summary>
        public static string WeeklyMinutesDetailsSavedMessage = "{0} details saved successfully.";
        public static string DeleteHazoccConfirmation = "Do you want to unlink this report?";
        public static string NonTradingPeriodSaveMessage = "Non Trading period added successfully.";
        public static string NonTradingPeriodUpdateMessage = "Non Trading period updated successfully.";
        public static string PostponeStartDateBlankMessage = "Postpone Start Date cannot be blank.";
        public static string MaxPostponeDaysBlankMessage = "Mas Postponement Days cannot be blank.";
        public static string PostponementRemarksBlankMessage = "Remarks cannot be blank.";
        public static string PostponeEndDateBlankMessage = "Postpone End Date cannot be blank.";
        public static string PostponeEndDateBeforeStartDateMessage = "Postpone End Date should be greater than or equal to Postpone start date.";
        public static string MedicalClaimBlankMessage = "Medical Claim Made cannot be blank.";
        public static string MedicalClaimStatusBlankMessage = "Medical Claim Status cannot be blank.";
        public static string CDPAssessmentBlankMessage = "Medical Assessment cannot be blank.";
        public static string CompanyAlredyMap= "Yard details are already available for selected company.";
        /// <summary>
        /// The two literals are joined with a newline, so the message appears as two lines: the
        /// rule first, then the action to take.
        /// </summary>
        public static string CannotPlanRelieverNotRequiredErrorMessage = "A crew cannot be planned for a berth when the berth is set as 'Reliever is Not Required'." +
            "\nPlease update the Budgeted Crew List to resolve.";
        public static string PlanRelieverCannotProceedAsBerthDeletedMessage = "A reliever cannot be planned as the berth has been deleted.";
    }
}
