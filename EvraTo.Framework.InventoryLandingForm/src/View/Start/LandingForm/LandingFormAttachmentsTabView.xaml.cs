using System.Windows.Controls;

namespace EvraTo.Framework.InventoryLandingForm.View.Start.LandingForm
{
    /// <summary>
    /// Interaction logic for LandingFormAttachmentsTabView.xaml
    /// </summary>
    public partial class LandingFormAttachmentsTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LandingFormAttachmentsTabView"/> class.
        /// </summary>
        public LandingFormAttachmentsTabView()
        {
            // Loads the attachments tab layout from XAML. Any later setup in this constructor that
            // uses named controls depends on this call having run first, otherwise those fields
            // stay null.
            InitializeComponent();
        }
    }
}
