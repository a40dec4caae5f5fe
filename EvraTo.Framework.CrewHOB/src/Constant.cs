/*
 * Holds string constants shared by the HOB group, rules and report screens: dialog titles, two
 * save tokens, a default status key, and labels for the refresh button and the all-items filter
 * choices.
 */
using System.Collections.Generic;

namespace EvraTo.Framework.CrewHOB
{
    public class Constant
    {
        public const string AddHOBGroup = "Add HOB Group";
        public const string EditHOBGroup = "Edit HOB Group";
        public const string HOBGroupSaveDetailsToken = "HOBGroupSaveDetailsToken";
        public const string HOBRulesSaveDetailsToken = "HOBRulesSaveDetailsToken";

        //Report Manager
        public const string AddHOBReport = "Add HOB Report";
        public const string EditHOBReport = "Edit HOB Report";
        /// <summary>
        /// Status key selected by default. As a const, its value is compiled into every assembly
        /// that uses it, so changing it needs those assemblies rebuilt.
        /// </summary>
        public const string DefaultSelectedHOBStatus = "GLAS00000002";
        public const string RefreshLabel = "Refresh";
        public const string RefreshHOBReportListToolTip = "Refresh The HOB Report Details List";
        public const string AllStatus = "All Status";
        public const string AllReport = "All Report";
        public const string AllHobGroup = "All HOB Group";
    }
}
