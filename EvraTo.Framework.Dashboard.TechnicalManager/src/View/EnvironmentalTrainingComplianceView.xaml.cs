/*
 * Code-behind for a WPF UserControl whose whole behaviour lives in its XAML; the constructor only
 * runs InitializeComponent to load it.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.TechnicalManager.View
{
    /// <summary>
    /// Interaction logic for EnvironmentalTrainingComplianceView.xaml
    /// </summary>
    public partial class EnvironmentalTrainingComplianceView : UserControl
    {
        public EnvironmentalTrainingComplianceView()
        {
            this.InitializeComponent();
        }
    }
}
