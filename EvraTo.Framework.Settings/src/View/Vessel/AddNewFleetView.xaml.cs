using EvraTo.Framework.Settings.ViewModel.Vessel;

namespace EvraTo.Framework.Settings.View.Vessel
{
    /// <summary>
    /// Interaction logic for AddNewFleetView.xaml
    /// </summary>
    public partial class AddNewFleetView
    {
        /// <summary>
        /// Code-behind only loads the XAML; the dialog logic is in AddNewFleetDialogViewModel.
        /// </summary>
        public AddNewFleetView()
        {
            InitializeComponent();
        }
    }
}
