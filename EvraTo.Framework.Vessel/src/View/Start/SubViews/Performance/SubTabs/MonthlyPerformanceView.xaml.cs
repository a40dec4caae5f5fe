/*
 * WPF user control for the monthly performance sub-tab; its constructor only loads the
 * XAML-defined layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Performance.SubTabs
{
    /// <summary>
    /// Interaction logic for MonthlyPerformanceView.xaml
    /// </summary>
    public partial class MonthlyPerformanceView : UserControl
    {
        #region Constructors

        public MonthlyPerformanceView()
        {
            // Loads the paired XAML, so named child elements are only usable after this call
            // returns.
            InitializeComponent(); 
        }

        #endregion
    }
}
