/*
 * Code-behind for a WPF user control whose content, bindings and named elements are defined only
 * in the matching XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AwaitingGroupTechnicalApproval
{
    /// <summary>
    /// Interaction logic for AwaitingApprovalReviewCommentDialogView.xaml
    /// </summary>
    public partial class AwaitingApprovalReviewCommentDialogView : UserControl
    {
        public AwaitingApprovalReviewCommentDialogView()
        {
            InitializeComponent();
        }
    }
}
