/*
 * Formats spreadsheet columns and handles the non-PO invoice import command for the detail view
 * model. Column font sizes and widths are given in points and converted to pixels before they are
 * applied.
 */
using System.Threading.Tasks;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement
{
    public partial class EntityInvoiceManagementDetailViewModel : DetailViewModel
    {
        #region Private methods
        /// <summary>
        /// Applies the same font, wrapping, size, lock and width to columns 0 through columnCount -
        /// 1. A columnCount of zero or less leaves the worksheet unchanged.
        /// </summary>
        private void SetFormatForColumn(Worksheet worksheet, int columnCount)
        {
            ThemableFontFamily themableFontFamily = new ThemableFontFamily(new System.Windows.Media.FontFamily("Arial"));

            var c = 0;
            while (c < columnCount)
            {
                worksheet.Columns[c].SetFontFamily(themableFontFamily);
                worksheet.Columns[c].SetIsWrapped(true);
                worksheet.Columns[c].SetFontSize(PointToPixelConverter(8));
                worksheet.Columns[c].SetIsLocked(true);
                worksheet.Columns[c].SetWidth(new ColumnWidth(PointToPixelConverter(60), false));
                c++;
            }
        }


        private static double PointToPixelConverter(double point)
        {
            // One point is 0.75 pixels, so 8 pt becomes about 10.67 px and 60 pt becomes 80 px.
            return point / 0.75;
        }
        private bool CanNonPoInvoiceImport()
        {
            // The import is allowed only once a navigation context is set.
            return NavigationContext != null;

        }

        private void NonPoInvoiceImport()
        {
            Task saving = SaveNonPoInvoiceImport();

        }
        #endregion
    }

}
