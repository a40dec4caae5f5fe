/*
 * Holds GUID strings that identify role-right operations for HOB maintenance, group reports,
 * planning cell search restriction and removing a vessel from a report.
 */
namespace EvraTo.Framework.CrewHOB
{
    public class RoleRightsBasedAction
    {
        public const string HOBMaintainerOperation = "7398DB47-B124-4683-9000-5CFA4FFCA241";
        public const string HOBGroupReportOperation = "554EFDC8-682F-4960-A1C7-9B629D1E596C";
        public const string CrewSearchPlanningCellRestrict = "7D6D0978-4B34-4ACD-868D-C1E1FC38CC2A";
        public const string RemoveVesselFromHobReport = "E0ACCAFC-DC94-40A4-B01A-D6C42CE40A9D";
    }
}
