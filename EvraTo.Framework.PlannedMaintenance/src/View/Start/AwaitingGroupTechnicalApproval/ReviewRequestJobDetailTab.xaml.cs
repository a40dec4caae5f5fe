/*
 * WPF code-behind for a user control whose only work is loading its XAML-defined layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AwaitingGroupTechnicalApproval
{
    /// <summary>
    /// Interaction logic for ReviewRequestJobDetailTab.xaml
    /// </summary>
    public partial class ReviewRequestJobDetailTab : UserControl
    {
        public ReviewRequestJobDetailTab()
        {
            // Builds the child controls and bindings declared in the XAML; without it the control
            // stays empty.
            this.InitializeComponent();
        }
    }
}
