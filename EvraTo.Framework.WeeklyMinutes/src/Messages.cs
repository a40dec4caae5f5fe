/*
 * Message strings for the weekly minutes screens: two save-result templates with a {0} placeholder
 * to format, then three fixed warning and alert texts.
 */
namespace EvraTo.Framework.WeeklyMinutes
{
    public class Messages
    {
        public static string WeeklyMinutesDetailsSavedMessage = "{0} details saved successfully.";

        public static string WeeklyMinutesDetailsFailedMessage = "{0} details save failed.";

        /// <summary>
        /// Unlike the two templates above, which are static fields, these three are compile-time
        /// constants.
        /// </summary>
        public const string SaveAndCancelWarningMessage = "Please save or cancel before performing any action.";
        public const string AllTheChangesWillBeLostDoYouWantToContinue = "All the changes will be lost. Do you want to continue?";
        public const string NoNotesPresentAlertMessage = "No Notes Present";
    }
}
