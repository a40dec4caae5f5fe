/*
 * Code-behind for a WPF user control that holds no logic beyond loading its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.AddEditComponent
{
    /// <summary>
    /// Interaction logic for AddEditComponentLogsTabView.xaml
    /// </summary>
    public partial class AddEditComponentLogsTabView : UserControl
    {
        public AddEditComponentLogsTabView()
        {
            // Generated from the XAML; without it the control would show nothing.
            InitializeComponent();
        }
    }
}
