/*
 * Wraps the line-details Telerik grid so callers can request a new row without touching the grid.
 */
using Telerik.Windows.Controls.GridView;
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.NonPO.EditInvoice
{
    public partial class InvoiceDetailsControl : UserControl
    {
        public InvoiceDetailsControl()
        {
            InitializeComponent();
        }

        public void AddNewRow()
        {
            // An insert starts only if the grid exists, its new-row position isn't Bottom and no
            // row is being edited, so clicks during an edit do nothing.
            if (GridViewLineDetails != null && GridViewLineDetails.NewRowPosition != Telerik.Windows.Controls.GridView.GridViewNewRowPosition.Bottom && GridViewLineDetails.RowInEditMode == null)
            {
                GridViewLineDetails.BeginInsert();
            }
        }
    }
}
