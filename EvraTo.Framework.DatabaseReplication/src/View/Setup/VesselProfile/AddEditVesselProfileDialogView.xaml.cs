/*
 * Code-behind for a WPF UserControl; the constructor only loads the compiled XAML through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Setup.VesselProfile
{
    public partial class AddEditVesselProfileDialogView : UserControl
    {
        public AddEditVesselProfileDialogView()
        {
            InitializeComponent();
        }
    }
}
