/*
 * Code-behind for a user control whose line-details grid can be told by callers to begin inserting
 * a new row; the XAML layout is loaded at construction.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.EntityInvoice
{
    /// <summary>
    /// Interaction logic for EntityInvoiceDetailsControl.xaml
    /// </summary>
    public partial class EntityInvoiceDetailsControl : UserControl
    {
        public EntityInvoiceDetailsControl()
        {
            InitializeComponent();
        }

        public void AddNewRow()
        {
            // Starts an insert only when the grid exists, allows a new-row position, and has no
            // row already in edit mode.
            if (this.GridViewLineDetails != null && this.GridViewLineDetails.NewRowPosition != GridViewNewRowPosition.None && this.GridViewLineDetails.RowInEditMode == null)
            {
                this.GridViewLineDetails.BeginInsert();
            }
        }
    }
}
