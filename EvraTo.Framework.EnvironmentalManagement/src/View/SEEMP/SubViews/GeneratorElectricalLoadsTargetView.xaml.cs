/*
 * WPF user control whose code-behind does nothing beyond building the element tree described by
 * its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP.SubViews
{
    /// <summary>
    /// GeneratorElectricalLoadsTargetView.xaml
    /// </summary>
    public partial class GeneratorElectricalLoadsTargetView : UserControl
    {
        public GeneratorElectricalLoadsTargetView()
        {
            InitializeComponent();
        }
    }
}
