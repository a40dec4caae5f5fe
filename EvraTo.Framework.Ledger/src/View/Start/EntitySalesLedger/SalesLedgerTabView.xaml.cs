/*
 * Code-behind for a sales ledger tab whose grid export handler turns cell values into plain text
 * and drops header, footer, group, checkbox-column and nested detail elements, so the export holds
 * data rows and their cells.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Ledger.View.Start.EntitySalesLedger
{
    /// <summary>
    /// Interaction logic for SalesLedgerTabView.xaml.
    /// </summary>
    public partial class SalesLedgerTabView : UserControl
    {
        #region Constructor

        public SalesLedgerTabView()
        {
            InitializeComponent();
        }
        #endregion

        #region Event
        private void GridViewSalesLedgerInvoiceList_ElementExporting(object sender, GridViewElementExportingEventArgs e)
        {
            if (e.Value != null && e.Value.GetType() == typeof(TextBlock))
            {
                // A TextBlock cell is replaced by its Text, so the export writes the visible text
                // rather than the control.
                e.Value = (e.Value as TextBlock).Text;
            }
            else if (e.Value != null && e.Value.GetType() == typeof(DateTime))
            {
                if ((e.Value as DateTime?).HasValue)
                {
                    // Dates use the application's shared date format instead of the grid's default
                    // formatting.
                    e.Value = (e.Value as DateTime?).Value.ToString(Constants.ApplicationDateFormat);
                }
            }

            // Row elements are never cancelled; only cells and group or header/footer elements are
            // filtered.
            if (e.Element != ExportElement.Row)
            {
                if (e.Element == ExportElement.GroupHeaderRow || e.Element == ExportElement.GroupFooterCell || e.Element == ExportElement.GroupHeaderCell ||
                  e.Element == ExportElement.FooterCell || e.Element == ExportElement.HeaderCell || e.Element == ExportElement.GroupFooterRow)
                {
                    e.Cancel = true;
                }
                if (e.Context != null && e.Context.GetType() == typeof(VGridViewCheckboxColumn))
                {
                    e.Cancel = true;
                }
                // This check runs after the conversions above, so it catches only detail view
                // model objects.
                if (e.Value != null && e.Value.GetType() == typeof(SalesLedgerDetailsViewModel))
                {
                    e.Cancel = true;
                }
            }
        }
        #endregion
    }
}
