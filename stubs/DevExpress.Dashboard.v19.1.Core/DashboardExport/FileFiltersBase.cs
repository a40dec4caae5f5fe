// Stand-in for the DevExpress dashboard export's save dialog filters.
using System;
using DevExpress.DashboardCommon;

namespace DevExpress.DashboardExport
{
    public static class FileFiltersBase
    {
        /// <summary>
        /// The save dialog filter of the format, e.g. "PDF Files (*.pdf)|*.pdf".
        /// </summary>
        public static string GetFileFilters(DashboardExportFormat format, DashboardImageExportOptions imageOptions, DashboardPdfExportOptions pdfOptions, DashboardExcelExportOptions excelOptions)
        {
            switch (format)
            {
                case DashboardExportFormat.PDF:
                    return "PDF Files (*.pdf)|*.pdf";
                case DashboardExportFormat.Image:
                    return "PNG Files (*.png)|*.png";
                case DashboardExportFormat.Excel:
                    return "Excel Files (*.xlsx)|*.xlsx";
                default:
                    throw new ArgumentOutOfRangeException(nameof(format));
            }
        }
    }
}
