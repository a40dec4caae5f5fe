/*
 * WPF code-behind for a user control that adds no logic of its own beyond loading its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.MainGenerator.MonthlyPerformance
{
    /// <summary>
    /// Interaction logic for MainGeneratorMonthlyPerformanceDetailsTabView.xaml
    /// </summary>
    public partial class MainGeneratorMonthlyPerformanceDetailsTabView : System.Windows.Controls.UserControl
    {
        public MainGeneratorMonthlyPerformanceDetailsTabView()
        {
            // Builds the elements declared in the XAML, so it must run before any code that uses
            // them.
            InitializeComponent();
        }
    }
}
