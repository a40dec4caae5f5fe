/*
 * WPF user control for the performance trial sub-tab; the code-behind holds nothing beyond loading
 * its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Performance.SubTabs
{
    /// <summary>
    /// Interaction logic for PerformanceTrialView.xaml
    /// </summary>
    public partial class PerformanceTrialView : UserControl
    {
        #region Constructors

        public PerformanceTrialView()
        {
            // Builds the layout from markup; any later setup in this constructor must follow it.
            InitializeComponent(); 
        }

        #endregion
    }
}
