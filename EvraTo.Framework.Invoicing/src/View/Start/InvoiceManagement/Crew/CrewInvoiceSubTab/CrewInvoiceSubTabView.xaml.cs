/*
 * Code-behind whose constructor loads the sub-tab's layout from its XAML, adding no behaviour of
 * its own.
 */
namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.Crew.CrewInvoiceSubTab
{
    /// <summary>
    /// Interaction logic for CrewInvoiceSubTabView.xaml
    /// </summary>
    public partial class CrewInvoiceSubTabView
    {
        public CrewInvoiceSubTabView()
        {
            InitializeComponent();
        }
    }
}
