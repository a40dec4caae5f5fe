namespace EvraTo.Framework.InventoryLandingForm.View.Start.ConfirmLandingForm
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ConfirmLandingFormDialogView.xaml
    /// </summary>
    public partial class ConfirmLandingFormDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfirmLandingFormDialogView"/> class.
        /// </summary>
        public ConfirmLandingFormDialogView()
        {
            // Loads the markup for this view; named elements and bindings declared in XAML exist
            // only after this call returns.
            this.InitializeComponent();
        }
    }
}
