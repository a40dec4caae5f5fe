/*
 * String constants for the general maintenance module. They cover the values of a three-way yes/no
 * filter, the titles, labels and confirmation prompts of the report maintainer, and a group of
 * geometry key names.
 */
namespace EvraTo.Framework.GeneralMaintenance
{
    public static class Constant
    {
        #region Bool Filter
        /// <summary>
        /// All, No and Yes are the three choices of a bool filter; this class holds only the
        /// strings and maps none of them to a bool value.
        /// </summary>
        public const string All = "All";

        public const string No = "No";

        public const string Yes = "Yes";
        #endregion

        // Report
        public const string ReportMaintainerTitle = "Report Maintainer";
        public const string VesselVersionMaintainerTitle = "Vessel Version Release Maintainer";
        public const string EditReport = "Edit Report";
        public const string MapParameters = "Map Parameters";
        /// <summary>
        /// Confirmation prompt texts, written as full questions, unlike the short button labels
        /// further down.
        /// </summary>
        public const string ConfirmActivateReport = "Do you want to activate report?";
        public const string ConfirmDeactivateReport = "Do you want to deactivate report?";

        public const string ReportList = "Report List";
        public const string AddEditReport = "AddEdiReport";
        public const string EditLabel = "Edit";
        public const string ViewLabel = "View";

        public const string ActivateLabel = "Activate";
        public const string DeactivateLabel = "Deactivate";
        public const string MapRole = "Map Role";
        public const string MapModule = "Map Module";

        // Variables for Geometry

        public const string EditGeometry = "EditGeometry";
        /// <summary>
        /// The geometry entries hold plain key strings with no spaces, not display text, so their
        /// values must match wherever the keys are looked up.
        /// </summary>
        public const string PlusGeometry = "PlusGeometry";
        public const string ViewGeometry = "ViewGeometry";
        public const string MapGeometry = "MapGeometry";
        public const string ActivateReportGeometry = "ActivateReportGeometry";
        public const string DeactivateReportGeometry = "DeactivateReportGeometry";
        public const string ExcelExportGeometry = "ExcelExportGeometry";
        public const string OfficeStakeholderGeometry = "WorkAndRestAdminGeometry";
        public const string OfficeStakeHolderFilterName = "Office Stakeholder Assignment";
    }
}
