/*
 * Code-behind whose only job is to build the view from its XAML markup through
 * InitializeComponent.
 */
namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.Comparator
{
    /// <summary>
    /// Interaction logic for TreeDetailComparatorView.xaml
    /// </summary>
    public partial class TreeDetailComparatorView
    {
        public TreeDetailComparatorView()
        {
            InitializeComponent();
        }
    }
}
