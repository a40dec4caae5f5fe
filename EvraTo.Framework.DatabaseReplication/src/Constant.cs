/*
 * Gathers shared string values for the module: display labels, SQL keyword texts, resource key
 * names and file-name format patterns. The class has no methods, and its only state is these
 * static and const fields. Static fields are read at run time, while const values are copied into
 * callers when they compile.
 */
namespace EvraTo.Framework.DatabaseReplication
{
    public class Constant
    {
        /// <summary>
        /// TrueValue, FalseValue and NullValue give labels for a three-state flag; NullValue has
        /// the same text as All.
        /// </summary>
        public static string TrueValue = "Active";
        public static string FalseValue = "Inactive";
        public static string NullValue = "All";
        public static string Reviewed = "Reviewed";
        public static string NotReviewed = "Not Reviewed";
        public static string All = "All";
        public static string Status = "Status";
        public const string AddTables = "Add Tables";
        public const string EditTables = "Edit Tables";
        /// <summary>
        /// nameof yields the field's own identifier, so this value is exactly
        /// "VesselLeftManagementGeometry" and follows any rename of the field.
        /// </summary>
        public static string VesselLeftManagementGeometry = nameof(VesselLeftManagementGeometry);
        public static string CertificatesGeometry = nameof(CertificatesGeometry);
        // DML and DDL
        public const string Insert = "insert";
        public const string Update = "update";
        public const string Delete = "delete";
        public const string Create = "create";
        public const string Drop = "drop";
        public const string Alter = "alter";
        public const string truncate = "truncate";
        public const string Rename = "rename";
        public const string Merge = "merge";
        public const string Commit = "commit";
        public const string Rollback = "rollback";

        public const string Table = "table";
        public const string Column = "column";
        public const string Database = "database";
        public const string ApplicationTrackingGeometry = "ApplicationTrackingGeometry";
        public const string PackageTrackingGeometry = "PackageTrackingGeometry";
        public const string DataTrackingGeometry = "DataTrackingGeometry";
        /// <summary>
        /// Has four placeholders, so string.Format needs at least four arguments or it throws a
        /// FormatException; for example, "A", 1, 2, 3 give "EventLogs_A_1-2-3".
        /// </summary>
        public const string ExportToExcelFileName = "EventLogs_{0}_{1}-{2}-{3}";
        public const string FailedRecordListExportToExcelFileName = "FailedRecords_{0}_{1}-{2}-{3}";
        public const string Refresh = "Refresh";
        public const string RefreshGeometry = "RefreshGeometry";
    }
}
