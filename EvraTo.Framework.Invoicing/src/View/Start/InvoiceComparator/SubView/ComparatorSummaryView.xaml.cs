/*
 * Code-behind of a WPF user control; its only work is loading its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceComparator.SubView
{
    public partial class ComparatorSummaryView : UserControl
    {
        public ComparatorSummaryView()
        {
            InitializeComponent();
        }
    }
}
