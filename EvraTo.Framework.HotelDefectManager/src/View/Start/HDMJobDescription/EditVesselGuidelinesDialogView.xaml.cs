/*
 * Code-behind for a WPF user control with no behavior of its own beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.HDMJobDescription
{
    /// <summary>
    /// Interaction logic for EditVesselGuidelinesDialogView.xaml
    /// </summary>
    public partial class EditVesselGuidelinesDialogView : UserControl
    {
        public EditVesselGuidelinesDialogView()
        {
            InitializeComponent();
        }
    }
}
