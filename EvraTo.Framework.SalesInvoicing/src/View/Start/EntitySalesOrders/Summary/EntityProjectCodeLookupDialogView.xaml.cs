/*
 * Code-behind for a WPF user control whose entire behavior comes from its XAML, loaded once when
 * the control is constructed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;

using EvraTo.Framework.Common;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.Summary
{
    /// <summary>
    /// Interaction logic for EntityProjectCodeLookupDialogView.xaml
    /// </summary>
    public partial class EntityProjectCodeLookupDialogView : UserControl
    {
        public EntityProjectCodeLookupDialogView()
        {
            // Loads and connects the markup for this instance; each new instance parses it again.
            InitializeComponent();
        }
    }
}
