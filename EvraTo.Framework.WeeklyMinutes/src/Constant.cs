/*
 * Holds the string constants shared by the weekly minutes module: keys for the selected date and
 * the print geometry, display labels, and two report identifiers.
 */
namespace EvraTo.Framework.WeeklyMinutes
{
    public static class Constant
    {
        public const string SelectedWeeklyMinutesDate = "SelectedWeeklyMinutesDate";
        public const string WeeklyMinutesLabel = "Weekly Minutes or Handover Notes";
        public const string PrintGeometry = "PrintGeometry";
        public const string VesselMinutesSelectedPeriodLabel = "Vessel Minutes for Selected Period";
        public const string ManagersMonthlyOperationalLabel = "Managers Monthly Operational";
        public const string WeeklyMinutesReportId = "MRAA00000117";
        public const string WeeklyMinutesManagerOperationReportId = "MRAA00000118";
    }
}
