/*
 * WPF user control with no logic here; the constructor only creates the elements declared in its
 * XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP.SubViews
{
    /// <summary>
    /// FuelConsumptionTargetView.xaml
    /// </summary>
    public partial class FuelConsumptionTargetView : UserControl
    {
        public FuelConsumptionTargetView()
        {
            InitializeComponent();
        }
    }
}
