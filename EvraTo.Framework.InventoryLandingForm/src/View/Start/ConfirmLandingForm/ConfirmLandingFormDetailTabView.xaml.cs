namespace EvraTo.Framework.InventoryLandingForm.View.Start.ConfirmLandingForm
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ConfirmLandingFormDetailTabView.xaml
    /// </summary>
    public partial class ConfirmLandingFormDetailTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfirmLandingFormDetailTabView"/> class.
        /// </summary>
        public ConfirmLandingFormDetailTabView()
        {
            // Builds the controls declared in the XAML; any code added here that touches named
            // elements must come after this call, since they are null until it runs.
            this.InitializeComponent();
        }
    }
}
