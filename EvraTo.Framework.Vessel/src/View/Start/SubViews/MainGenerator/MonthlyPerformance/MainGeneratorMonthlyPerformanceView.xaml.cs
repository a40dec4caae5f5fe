/*
 * WPF user control code-behind; the constructor only loads the markup, so any behaviour lives
 * outside this class.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.MainGenerator.MonthlyPerformance
{
    public partial class MainGeneratorMonthlyPerformanceView : UserControl
    {
        public MainGeneratorMonthlyPerformanceView()
        {
            InitializeComponent();
        }
    }
}
