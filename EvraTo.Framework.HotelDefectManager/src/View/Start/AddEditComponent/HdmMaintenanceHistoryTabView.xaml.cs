/*
 * Code-behind for a WPF user control that only instantiates the content declared in its XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.AddEditComponent
{
    /// <summary>
    /// Interaction logic for HdmMaintenanceHistoryTabView.xaml
    /// </summary>
    public partial class HdmMaintenanceHistoryTabView : UserControl
    {
        public HdmMaintenanceHistoryTabView()
        {
            // Generated method that loads the XAML and connects its named elements to fields.
            InitializeComponent();
        }
    }
}
