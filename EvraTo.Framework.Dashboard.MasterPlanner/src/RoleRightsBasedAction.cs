/*
 * Holds GUID-formatted string identifiers for two role-based actions in this dashboard.
 */
namespace EvraTo.Framework.Dashboard.MasterPlanner
{
    public class RoleRightsBasedAction
    {
        public const string OptimiserDownloadRequestJSON = "B4FDE953-6280-4C16-B82B-6EE1D0CAD481";

        public const string ReloadConfiguration = "3C3F8470-61AB-48B4-A304-CEC8E0D50C64";
    }
}
