using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.InventoryLandingForm.View.Start.LandingFormDetails
{
    /// <summary>
    /// Interaction logic for LandingFormTabContentView.xaml
    /// </summary>
    public partial class LandingFormTabContentView 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LandingFormTabContentView"/> class.
        /// </summary>
        public LandingFormTabContentView()
        {
            // Builds the named elements declared in the XAML.
            InitializeComponent();
        }

        /// <summary>
        /// Handles the OnRequestNavigate event of the Hyperlink control
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">>The <see cref="RequestNavigateEventArgs"/> instance containing the event data</param>
        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // One handler serves all six email and web links; the cast assumes it is only attached
            // to Hyperlink elements, and e.Uri is not read, so the helper works from the link
            // itself.
            HyperlinkHelper.ProcessHyperlink((Hyperlink)sender);
        }
    }
}
