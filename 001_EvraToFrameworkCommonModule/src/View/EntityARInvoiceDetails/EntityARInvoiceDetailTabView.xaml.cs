namespace EvraTo.Framework.Common.Module.View.EntityARInvoiceDetails
{
    using System.Windows.Controls;
    using System.Windows.Navigation;

    using Microsoft.Practices.Prism.Regions;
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
        /// Handles clicks on the customer e-mail hyperlink and opens the send-mail screen in a new
        /// window.
        /// </summary>
        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            NavigationParameters parameters = new NavigationParameters();
            // Drops the first seven characters of the URI, for example the "mailto:" scheme, so
            // only the address is kept. A URI shorter than seven characters throws.
            parameters.Add(ModuleParameter.DraftmarkHyperlinkText, e.Uri.AbsoluteUri.Substring(7));

            SendMailTo parameter = new SendMailTo();
            parameter.EMailType = EMailType.For_User;

            var param = EvraToTypeResolver.Resolve<IVNavigationService>();
            param.NavigateNewWindow(ModuleNames.SendMail, parameter);

            // Marking the event handled stops it from bubbling further, so no other navigation
            // runs for this click.
            e.Handled = true;
        }
    }
}
