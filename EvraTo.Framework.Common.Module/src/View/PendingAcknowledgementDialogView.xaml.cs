/*
 * Markup-only user control.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for PendingAcknowledgementDialogView.xaml
    /// </summary>
    public partial class PendingAcknowledgementDialogView : UserControl
    {
        public PendingAcknowledgementDialogView()
        {
            // Builds the XAML tree; any constructor code using named elements belongs after this.
            InitializeComponent();
        }
    }
}
