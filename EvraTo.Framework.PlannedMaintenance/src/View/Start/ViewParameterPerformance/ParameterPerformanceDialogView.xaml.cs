/*
 * User control declared wholly in XAML; the constructor only loads that markup and adds no
 * behaviour.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ViewParameterPerformance
{
    /// <summary>
    /// Interaction logic for ParameterPerformanceDialogView.xaml
    /// </summary>
    public partial class ParameterPerformanceDialogView : UserControl
    {

        public ParameterPerformanceDialogView()
        {
            // Builds the element tree from the XAML markup.
            InitializeComponent();
        }
    }
}
