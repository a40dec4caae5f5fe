/*
 * Holds fixed GUID strings, one for each role-rights action of this dashboard. They are string
 * constants, not Guid values, so code that compares them works on text.
 */
namespace EvraTo.Framework.Dashboard.MobilisationOverview
{
    public class RoleRightsBasedAction
    {
        public const string MobilisationOverviewActions = "949DD0AF-D5F6-4DCC-B7B1-10FB98C9058D";
        public const string CrewAwaitingAcceptance = "EF59168C-32FD-4F84-9CED-F8F900CE3CEA";
        public const string ReleasedCrewAcknowledgement = "E4DE48E5-CB5A-44CE-AC18-269E10E20F61";
        public const string WorkingList = "EE4F0D6F-E706-4117-B819-0B27F5D98223";
        public const string MarkCrewStatusAsReadyControl = "8AE95E8F-5321-4500-A9E4-3B3FAB3EEAF5";
        public const string AddOrEditCentralisedRequest = "AD620738-4393-4B5D-AE11-8A160A1942B6";
        public const string EditDebriefing = "6534793C-0368-4293-BC6A-770CAB27BF7F";
    }
}
