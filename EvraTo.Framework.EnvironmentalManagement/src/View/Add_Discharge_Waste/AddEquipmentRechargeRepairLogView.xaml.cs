/*
 * WPF user control code-behind whose constructor only loads the control's XAML-defined layout.
 */
using CommonServiceLocator;
using Unity;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste
{
    /// <summary>
    /// Interaction logic for AddEquipmentRechargeRepairLogView.xaml
    /// </summary>
    public partial class AddEquipmentRechargeRepairLogView : UserControl
    {
        public AddEquipmentRechargeRepairLogView()
        {
            // Builds the elements declared in the XAML; named elements are null until this runs,
            // so any code using them must come after this call.
            InitializeComponent();
        }
    }
}
