/*
 * Code-behind for a WPF user control whose only logic is loading its XAML-defined layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.AddHotelDefect
{
    /// <summary>
    /// Interaction logic for AddEditHotelDefectDetailsTabView.xaml
    /// </summary>
    public partial class AddEditHotelDefectDetailsTabView : UserControl
    {
        public AddEditHotelDefectDetailsTabView()
        {
            // Loads the control's XAML markup and builds its element tree, so named elements stay
            // unset until this call.
            this.InitializeComponent();
        }
    }
}
