/*
 * Code-behind for a tab holding two Telerik grids, whose export handlers reshape what each grid
 * exports. Each handler first turns a TextBlock value into its text and a DateTime value into a
 * string in the application date format. Then, for any element other than a row, it cancels group
 * headers and footers, grid footers, cells of the checkbox column and cells whose value is the
 * grid's row view model. The two handlers differ only in which view model type they drop.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Ledger.View.Start.PurchaseLedger
{
    /// <summary>
    /// Interaction logic for PurchaseLedgerTabView.xaml
    /// </summary>
    public partial class PurchaseLedgerTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseLedgerTabView" /> class.
        /// </summary>
        public PurchaseLedgerTabView()
        {
            InitializeComponent();
        }

        #region Grid Exporting Options
        private void GridViewPurchaseLedgerInvoiceList_ElementExporting(object sender, GridViewElementExportingEventArgs e)
        {
            // Type checks compare GetType exactly, so subclasses of TextBlock or
            // VGridViewCheckboxColumn are not matched and pass through unchanged.
            if (e.Value != null && e.Value.GetType() == typeof(TextBlock))
            {
                e.Value = ((TextBlock)e.Value).Text;
            }
            else if (e.Value != null && e.Value.GetType() == typeof(DateTime))
            {
                DateTime? date = (DateTime?)e.Value;
                if (date.HasValue)
                {
                    e.Value = date.Value.ToString(Constants.ApplicationDateFormat);
                }
            }

            // Row elements skip every cancel check below, so data rows are still exported.
            if (e.Element != ExportElement.Row)
            {
                // Footer rows and cells are not ExportElement.Row, so they also reach this check
                // and are cancelled.
                if (e.Element == ExportElement.GroupHeaderRow || e.Element == ExportElement.GroupHeaderCell || e.Element == ExportElement.GroupFooterRow || e.Element == ExportElement.GroupFooterCell || e.Element == ExportElement.FooterRow || e.Element == ExportElement.FooterCell)
                {
                    e.Cancel = true;
                }

                // Cells whose context is the checkbox column are cancelled, which leaves the
                // selection column out of the export.
                if (e.Context != null && e.Context.GetType() == typeof(VGridViewCheckboxColumn))
                {
                    e.Cancel = true;
                }

                // Cells whose value is the whole purchase ledger details item are cancelled.
                if (e.Value != null && e.Value.GetType() == typeof(PurchaseLedgerDetailsViewModel))
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Runs the same steps as the purchase ledger handler, but drops
        /// InvoiceComparatorListViewModel values instead.
        /// </summary>
        private void GridViewInvoiceComparatorList_ElementExporting(object sender, GridViewElementExportingEventArgs e)
        {
            if (e.Value != null && e.Value.GetType() == typeof(TextBlock))
            {
                e.Value = ((TextBlock)e.Value).Text;
            }
            else if (e.Value != null && e.Value.GetType() == typeof(DateTime))
            {
                DateTime? date = (DateTime?)e.Value;
                if (date.HasValue)
                {
                    e.Value = date.Value.ToString(Constants.ApplicationDateFormat);
                }
            }       

            if (e.Element != ExportElement.Row)
            {
                if (e.Element == ExportElement.GroupHeaderRow || e.Element == ExportElement.GroupHeaderCell || e.Element == ExportElement.GroupFooterRow || e.Element == ExportElement.GroupFooterCell || e.Element == ExportElement.FooterRow || e.Element == ExportElement.FooterCell)
                {
                    e.Cancel = true;
                }

                if (e.Context != null && e.Context.GetType() == typeof(VGridViewCheckboxColumn))
                {
                    e.Cancel = true;
                }

                if (e.Value != null && e.Value.GetType() == typeof(InvoiceComparatorListViewModel))
                {
                    e.Cancel = true;
                }
            }
        }
        #endregion
    }
}
