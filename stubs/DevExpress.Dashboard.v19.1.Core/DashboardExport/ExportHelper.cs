// Stand-in for the DevExpress dashboard export's format helper.
using System;
using DevExpress.DashboardCommon;

namespace DevExpress.DashboardExport
{
    /// <summary>
    /// Maps the three dashboard export formats to their export counterparts; any other value
    /// throws.
    /// </summary>
    public static class ExportHelper
    {
        public static ExtendedExportFormat ConvertToExportFormat(DashboardExportFormat format)
        {
            switch (format)
            {
                case DashboardExportFormat.PDF:
                    return ExtendedExportFormat.Pdf;
                case DashboardExportFormat.Image:
                    return ExtendedExportFormat.Image;
                case DashboardExportFormat.Excel:
                    return ExtendedExportFormat.Excel;
                default:
                    throw new ArgumentOutOfRangeException(nameof(format));
            }
        }
    }
}
