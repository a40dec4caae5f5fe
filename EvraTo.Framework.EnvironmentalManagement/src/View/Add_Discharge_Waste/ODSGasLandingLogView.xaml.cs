/*
 * Code-behind that only turns the paired XAML into a WPF user control, adding no behavior.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste
{
    /// <summary>
    /// Interaction logic for ODSGasLandingLogView.xaml
    /// </summary>
    public partial class ODSGasLandingLogView : UserControl
    {
        public ODSGasLandingLogView()
        {
            // Creates the elements declared in XAML and assigns any named fields to them.
            InitializeComponent();
        }
    }
}
