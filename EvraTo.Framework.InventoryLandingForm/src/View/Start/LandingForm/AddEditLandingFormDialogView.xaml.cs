using System.Windows.Controls;

namespace EvraTo.Framework.InventoryLandingForm.View.Start.LandingForm
{
    /// <summary>
    /// Interaction logic for AddEditLandingFormDialogView.xaml
    /// </summary>
    public partial class AddEditLandingFormDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditLandingFormDialogView"/> class.
        /// </summary>
        public AddEditLandingFormDialogView()
        {
            // Builds the dialog's visual tree from XAML. Code added to this constructor that reads
            // named controls or bindings has to come after this call, or those fields are still
            // null.
            InitializeComponent();
        }
    }
}
