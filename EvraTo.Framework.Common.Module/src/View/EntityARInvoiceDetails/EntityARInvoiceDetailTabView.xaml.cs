namespace EvraTo.Framework.Common.Module.View.EntityARInvoiceDetails
{
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Navigation;

    using EvraTo.Framework.Resource.Helpers;
    /// <summary>
    /// Interaction logic for EntityARInvoiceDetailTabView.xaml
    /// </summary>
    public partial class EntityARInvoiceDetailTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EntityARInvoiceDetailTabView"/> class.
        /// </summary>
        public EntityARInvoiceDetailTabView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles clicks on the customer e-mail hyperlink and opens the address in the mail
        /// program.
        /// </summary>
        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The customer address goes to the mail program through the hyperlink helper, which
            // opens a mailto: address with the program the system has for it.
            HyperlinkHelper.ProcessHyperlink(sender as Hyperlink);

            // Marking the event handled stops it from bubbling further, so no other navigation
            // runs for this click.
            e.Handled = true;
        }
    }
}
