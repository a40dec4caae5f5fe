/*
 * Holds public string constants shared across the dashboard: token and key names, grid style
 * names, and fixed identifier codes for fleets and incident categories. Each const value is
 * compiled into the code that reads it, so changing one here needs those callers rebuilt.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.Shared.Constants
{
    public static class Constant
    {
        public const string HSEQManagerLTIToken = "HSEQManagerLTIToken";
        public const string Context = "Context";
        public const string FindingsTabViewModel = "FindingsTabViewModel";
        /// <summary>
        /// The Moco and Moto fleet ids differ only in their last digit, so swapping the two
        /// constants would match the other fleet.
        /// </summary>
        public const string MocoFleetId = "RSAAAA003224";
        public const string MotoFleetId = "RSAAAA003223";
        public const string HSEQCrewVesselDetailTab = "HSEQCrewVesselDetailTab";
        public const string SetTabForCrewApproval = "SetTabForCrewApproval";
        public const string GridHeaderRowStyle = "GridHeaderRowStyle";
        public const string GridDataRowStyle = "GridDataRowStyle";
        
        //pending Approval
        public const string RefreshPendingApprovalCountToken = "RefreshPendingApprovalCountToken";


        ///STRING CONSTANTS
        ///Incident Categories
        public const string Commercial = "INCMAN000064";
        public const string Safety = "INCMAN000065";
        public const string Health = "INCMAN000066";
        public const string Enviromental = "INCMAN000067";
        public const string Security = "INCMAN000068";
        public const string Technical = "INCMAN000069";
        public const string CyvoFenFleetId = "RSAA00000007";
        public const string Incident = "INCMAN000028";
    }
}
