/*
 * WPF user control code-behind that only loads the visual tree described in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.AddEditComponent
{
    /// <summary>
    /// Interaction logic for AddEditComponentMaintenanceTabView.xaml
    /// </summary>
    public partial class AddEditComponentMaintenanceTabView : UserControl
    {
        public AddEditComponentMaintenanceTabView()
        {
            // Builds the element tree from the markup and assigns the named-element fields.
            InitializeComponent();
        }
    }
}
