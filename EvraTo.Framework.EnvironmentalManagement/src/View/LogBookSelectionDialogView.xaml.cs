/*
 * WPF user control with no code-behind logic; everything it shows is defined in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View
{
    /// <summary>
    /// LogBookSelectionDialogView
    /// </summary>
    public partial class LogBookSelectionDialogView : UserControl
    {
        public LogBookSelectionDialogView()
        {
            // Builds the element tree from that markup.
            InitializeComponent();
        }
    }
}
