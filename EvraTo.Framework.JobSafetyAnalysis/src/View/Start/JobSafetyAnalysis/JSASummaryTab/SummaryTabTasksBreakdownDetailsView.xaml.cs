/*
 * A WPF user control whose code-behind only loads its XAML, so everything it displays is defined
 * in that markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JSASummaryTab
{
    /// <summary>
    /// Interaction logic for SummaryTabTasksBreakdownDetailsView.xaml
    /// </summary>
    public partial class SummaryTabTasksBreakdownDetailsView : UserControl
    {
        public SummaryTabTasksBreakdownDetailsView()
        {
            // This builds the control from its markup, so any setup added to this constructor that
            // uses named elements must follow it.
            InitializeComponent();
        }
    }
}
