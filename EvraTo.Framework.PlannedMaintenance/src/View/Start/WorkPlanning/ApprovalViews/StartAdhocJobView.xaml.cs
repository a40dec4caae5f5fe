/*
 * Code-behind for a WPF user control whose only work is loading its XAML-defined content when
 * constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.ApprovalViews
{
    /// <summary>
    /// Interaction logic for StartAdhocJobView.xaml
    /// </summary>
    public partial class StartAdhocJobView : UserControl
    {
        public StartAdhocJobView()
        {
            // Builds the element tree from the markup; fields for named elements are unset before
            // this.
            InitializeComponent();
        }
    }
}
