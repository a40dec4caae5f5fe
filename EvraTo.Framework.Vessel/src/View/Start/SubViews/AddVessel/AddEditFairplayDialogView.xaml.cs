using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.AddVessel
{
    /// <summary>
    /// Interaction logic for AddEditFairplayDialogView.xaml
    /// </summary>
    public partial class AddEditFairplayDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditFairplayDialogView"/> class.
        /// </summary>
        public AddEditFairplayDialogView()
        {
            // Builds the controls declared in the matching XAML. Named fields such as
            // TextBoxVesselName stay null until this call has run.
            InitializeComponent();
        }
    }
}
