/*
 * WPF user control whose constructor only loads its XAML-defined layout; it holds no logic of its
 * own.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste.ORBPartBTemplates
{
    /// <summary>
    /// Interaction logic for AccidentallyOilDischargeView.xaml
    /// </summary>
    public partial class AccidentallyOilDischargeView : UserControl
    {
        public AccidentallyOilDischargeView()
        {
            // Loads the paired XAML markup; without this call the control renders empty.
            InitializeComponent();
        }
    }
}
