/*
 * Markup-only user control with no code logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for ApprovalAuthorityDialogView.xaml
    /// </summary>
    public partial class ApprovalAuthorityDialogView : UserControl
    {
        public ApprovalAuthorityDialogView()
        {
            // Loads the XAML tree; before this, every named element field is null.
            InitializeComponent();
        }
    }
}
