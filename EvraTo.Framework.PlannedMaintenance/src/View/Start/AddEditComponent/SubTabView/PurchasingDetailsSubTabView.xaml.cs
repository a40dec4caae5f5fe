/*
 * Code-behind that builds its XAML and sends hyperlink navigation requests to a shared helper.
 */
using System.Windows;
using System.Windows.Navigation;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent.SubTabView
{
    /// <summary>
    /// Interaction logic for PurchasingDetailsSubTabView.xaml
    /// </summary>
    public partial class PurchasingDetailsSubTabView
    {
        public PurchasingDetailsSubTabView()
        {
            InitializeComponent();
        }

        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The cast assumes this handler is wired only to Hyperlink elements; any other sender
            // throws InvalidCastException.
            HyperlinkHelper.ProcessHyperlink((System.Windows.Documents.Hyperlink)sender);
        }
    }
}
