/*
 * A WPF user control built entirely from its XAML, with no code-side logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder
{
    /// <summary>
    /// Interaction logic for LastReportWorkDoneDetailSubTabView.xaml
    /// </summary>
    public partial class LastReportWorkDoneDetailSubTabView : UserControl
    {
        public LastReportWorkDoneDetailSubTabView()
        {
            // Builds the element tree from the markup, so named elements exist after construction.
            InitializeComponent();
        }
    }
}
