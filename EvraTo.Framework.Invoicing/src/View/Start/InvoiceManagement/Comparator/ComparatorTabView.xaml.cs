namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.Comparator
{
    /// <summary>
    /// Interaction logic for ComparatorTabView.xaml
    /// </summary>
    public partial class ComparatorTabView
    {
        public ComparatorTabView()
        {
            // Builds the XAML-defined tree before any bindings apply.
            InitializeComponent();
        }
    }
}
