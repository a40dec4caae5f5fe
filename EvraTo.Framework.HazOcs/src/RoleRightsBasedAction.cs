namespace EvraTo.Framework.HazOcs
{
    /// <summary>
    /// Permission keys checked against the user's role rights; each value must match the key stored
    /// for that right, so changing a value changes which users get the action.
    /// </summary>
    public class RoleRightsBasedAction
    {
        public const string AddRpt = "EB23E867-C205-49FC-A178-70F3497F51C7";
        public const string EditRpt = "B951F3F3-A013-412B-A685-9A44529C69A4";
        public const string CloseRpt = "69F22A50-4BA2-4321-AF00-BFCD18AF021E";
        public const string ReOpenRpt = "613B03C4-A2AB-4791-87E8-C0505AB2836D";
        public const string DeleteRpt = "A1C43B42-AB92-42B0-B708-9061733597AD";
        public const string ReReviewRpt = "D1BE0F36-5144-4E9F-B52C-020ABDDF38D0";
        public const string AnalysisRpt = "B6D3DA16-0E48-4AA3-8787-1E3A479A8893";
        public const string AssignCausationRpt = "261A58AE-E79D-4261-B3D5-0EC607755A6E";
        public const string ViewCausationRpt = "952841fa-f70b-4b57-b713-3b2f8841e984";
        public const string DoctorsRpt = "7CFDEA7C-E380-4DF6-9EFD-EE1884CEC18A";
        /// <summary>
        /// AnalRpt holds the same key as AddRpt, so any check on either one grants or denies both
        /// together.
        /// </summary>
        public const string AnalRpt = "EB23E867-C205-49FC-A178-70F3497F51C7";
        public const string SummaryReport = "66A2F677-818B-405E-B8E3-00A65931919D";
        public const string HazOccAnalytics = "D99F1551-0F42-4B2B-8742-29ADF329C442";
        public const string ViewRelatedEvents = "98F9CDF1-E658-4809-A27A-76BC529EB6A6";
        public const string CopyToChild = "F6B44567-A133-418D-AD95-C0FC2FE105D2";
        // For Doctor's Report Tab
        public const string ShowDoctorsReportTab = "576919BC-40CD-4AB2-B0CD-302892D83741";
        // For Show Treatment Tab
        public const string ShowTreatmentTab = "86E71137-A0CC-47E2-8EF6-4AF823A38B75";
        // For Hide Personal Details Sub Tab - For Show the Data
        public const string ShowPersonalDetailsSubTab = "80497341-0396-4AB4-AC53-339CDB6F01E8";

        // For View Event Details Overview Tab
        public const string ViewEventDetailsOverviewTab = "9C2FBF3E-82A1-4752-8598-977B44A52845";
        // For View Event Details Statements Tab
        public const string ViewEventDetailsInjuredPartyStatementsTab = "DADB6826-C70A-4203-B5DC-0B7A0545EBC9";
        /// <summary>
        /// Witness statements have a tab key separate from the injured party statements tab, so
        /// each tab can be granted on its own.
        /// </summary>
        public const string ViewEventDetailsWitnessStatementsTab = "71CDA82E-6255-45E6-8133-ED8C2425F1FC";
        // For View Event Details Environment Tab
        public const string ViewEventDetailsEnvironmentTab = "299F2B76-6C85-4BE9-9B24-EA4A7E533442";

        // For View Actions Tab
        public const string ShowActionsTab = "2D49C37A-7204-4D88-B735-04B0C2F12276";

        // For View Pending Actions Button - Only For Manager 
        public const string ViewPendingActions = "F61ED64F-6662-4A39-9A4B-212067100516";

        // For View HazOcc Links Tab
        public const string ShowHazoccLinksTab = "A9656744-5DE1-4AEF-A4A2-6E11F4AEF978";

        //HazOcc Vchat
        public const string HazoccVChat = "EBE8E7C2-7E57-4677-B55D-7EDB82809747";
    }
}
