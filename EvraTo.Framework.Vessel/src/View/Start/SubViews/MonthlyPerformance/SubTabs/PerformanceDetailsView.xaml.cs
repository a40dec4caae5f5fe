/*
 * Code-behind for a WPF user control that only loads its XAML layout and adds no logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.MonthlyPerformance.SubTabs
{
    /// <summary>
    /// Interaction logic for PerformanceDetailsView.xaml
    /// </summary>
    public partial class PerformanceDetailsView : UserControl
    {
        public PerformanceDetailsView()
        {
            // Elements named in the XAML stay null until this call loads the markup.
            InitializeComponent();
        }
    }
}
