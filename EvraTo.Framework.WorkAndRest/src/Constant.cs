/*
 * Groups the string constants the work and rest module shares: plain-English captions for
 * tooltips, reports, dialogs and actions, values that repeat their own identifier, and a few
 * format patterns. As const fields, their values are compiled into every referencing assembly, so
 * editing one takes effect there only after those assemblies are rebuilt.
 */
namespace EvraTo.Framework.WorkAndRest
{
    /// <summary>
    /// Constant
    /// </summary>
    public static class Constant
    {
        public const string ToolTipDay = "Day Problem";
        public const string CrewILOReportRest = "Crew ILO Rest Report";
        public const string CrewILOReportWork = "Crew ILO Work Report";
        public const string ToolTipWeek = "Week Problem";
        /// <summary>
        /// From here on, many values match their own constant name exactly rather than being
        /// readable text.
        /// </summary>
        public const string CrewErrorsCount = "CrewErrorsCount";
        public const string Comment = "Comment";
        public const string CommentAdded = "CommentAdded";
        public const string SeafarerName = "SeafarerName";
        public const string CommentsList = "CommentsList";
        public const string CrewAddEdit = "CrewAddEdit";
        public const string CrewCombineStatus = "CrewCombineStatus";
        public const string CrewCombineSuccessfully = "CrewCombineSuccessfully";
        public const string CommentDeleted = "CommentDeleted";
        public const string CommentCount = "CommentCount";
        /// <summary>
        /// Standard .NET custom date pattern: abbreviated month name, a space, then the four-digit
        /// year.
        /// </summary>
        public const string MonthYearDateFormat = "MMM yyyy";
        public const string All = "All";
        public const string CrewUpdated = "CrewUpdated";
        public const string ChangeRegimeSuccessfully = "ChangeRegimeSuccessfully";
        public const string ChangeRegime = "Change Regime";
        public const string ClearGrid = "Clear Grid";
        public const string DeleteComment = "Delete Comment";
        /// <summary>
        /// The cancel button text is No and the OK button text is Yes, which suits yes/no prompts
        /// rather than OK/Cancel ones.
        /// </summary>
        public const string CancelButtonContent = "No";
        public const string OkButtonContent = "Yes";
        public const string ApproveHours = "Approve Hours";
        public const string UnapproveHours = "Unapprove Hours";
        /// <summary>
        /// Composite format strings where {0} takes the day count, giving "1 Day to go" with
        /// DayToGo and "3 Days to go" with DaysToGo.
        /// </summary>
        public const string DayToGo = "{0} Day to go";
        public const string DaysToGo = "{0} Days to go";
        /// <summary>
        /// This is a string holding zero as text, not an integer.
        /// </summary>
        public const string ZeroIndex = "0";
        public const string Male = "Male";
        public const string Female = "Female";
        public const string Arrived = "Arrived";
        public const string ReplicateCrewHours = "Replicate Crew Hours";
        public const string Close = "Close";
        public const string CommitHours = "Commit Hours";
        public const string Confirm = "Confirm";
        public const string WatchHours = "Watch Hours";
        public const string SetDefaultHours = "Set Default Hours";
        public const string CommentAddedForBlankHours = "CommentAddedForBlankHours";
        public const string Unassigned = "Unassigned";
        public const string DrillsRemoved = "DrillsRemoved";
    }
}
