/*
 * WPF user control with no code-behind logic of its own; all of its content comes from the paired
 * XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.MonthlyPerformance.SubTabs
{
    /// <summary>
    /// Interaction logic for MonthlyPerformanceCommentsAndAttachmentsSubTabView.xaml
    /// </summary>
    public partial class MonthlyPerformanceCommentsAndAttachmentsSubTabView : UserControl
    {
        public MonthlyPerformanceCommentsAndAttachmentsSubTabView()
        {
            // Without this call the control stays empty.
            InitializeComponent();
        }
    }
}
