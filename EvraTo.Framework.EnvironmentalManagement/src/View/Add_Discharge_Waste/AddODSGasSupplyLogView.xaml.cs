/*
 * Code-behind for a WPF user control that adds no logic; its constructor only loads the XAML
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste
{
    /// <summary>
    /// Interaction logic for AddODSGasSupplyLogView.xaml
    /// </summary>
    public partial class AddODSGasSupplyLogView : UserControl
    {
        public AddODSGasSupplyLogView()
        {
            InitializeComponent();
        }
    }
}
