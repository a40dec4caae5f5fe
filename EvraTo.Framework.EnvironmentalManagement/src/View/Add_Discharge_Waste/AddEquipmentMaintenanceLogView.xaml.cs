/*
 * Code-behind for a WPF user control; constructing it loads the layout declared in its XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;


namespace EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste
{
    /// <summary>
    /// Interaction logic for AddEquipmentMaintenanceLogView.xaml
    /// </summary>
    public partial class AddEquipmentMaintenanceLogView : UserControl
    {
        public AddEquipmentMaintenanceLogView()
        {
            // Elements declared in the XAML are created by this call, so they cannot be used
            // before it runs.
            InitializeComponent();
        }
    }
}
