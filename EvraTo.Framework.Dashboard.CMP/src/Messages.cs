/*
 * Fixed user-facing strings for the dashboard: an office-selection prompt, a file-in-use notice
 * and an export confirmation.
 */
namespace EvraTo.Framework.Dashboard.CMP
{
  public static class Messages
  {
    public const string TechnicalOfficeNotSelectMessage = "Please select office.";

    public const string FileIsInProcessMessage = "The process cannot access the file because it is being used by another process.";

    public const string ExportSuccessMessage = "Data exported succesfully";
  }
}
