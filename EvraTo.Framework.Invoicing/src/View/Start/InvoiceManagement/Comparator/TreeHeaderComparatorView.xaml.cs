/*
 * Code-behind that only loads this view's layout from its XAML through InitializeComponent, with
 * no further logic.
 */
namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.Comparator
{
    /// <summary>
    /// Interaction logic for TreeHeaderComparatorView.xaml
    /// </summary>
    public partial class TreeHeaderComparatorView
    {
        public TreeHeaderComparatorView()
        {
            InitializeComponent();
        }
    }
}
