/*
 * WPF user control with no logic of its own; its constructor only loads
 * AddEditTechnicalFleetView.xaml, which defines all of its content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.Fleet.TechnicalFleetAddEdit
{
    /// <summary>
    /// Interaction logic for AddEditTechnicalFleetView.xaml
    /// </summary>
    public partial class AddEditTechnicalFleetView : UserControl
    {
        public AddEditTechnicalFleetView()
        {
            InitializeComponent();
        }
    }
}
