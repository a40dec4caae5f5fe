/*
 * WPF user control code-behind with no behaviour of its own beyond loading its XAML-declared
 * layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.AddEditComponent
{
    /// <summary>
    /// Interaction logic for AddEditHotelDefectComponentNavigationView.xaml
    /// </summary>
    public partial class AddEditHotelDefectComponentNavigationView : UserControl
    {
        public AddEditHotelDefectComponentNavigationView()
        {
            // Parses the markup into the control's visual tree and must precede any use of named
            // elements.
            InitializeComponent();
        }
    }
}
