/*
 * Code-behind for a WPF user control with no code of its own; the paired XAML supplies its visuals
 * and bindings.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.Summary
{
    /// <summary>
    /// Interaction logic for EntityPreviewQuoteDocumentView.xaml
    /// </summary>
    public partial class EntityPreviewQuoteDocumentView : UserControl
    {
        public EntityPreviewQuoteDocumentView()
        {
            // InitializeComponent comes from the XAML half of this partial class.
            InitializeComponent();
        }
    }
}
