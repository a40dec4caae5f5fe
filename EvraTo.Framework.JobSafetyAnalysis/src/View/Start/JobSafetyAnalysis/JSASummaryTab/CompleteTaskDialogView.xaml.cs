/*
 * WPF user control for a dialog; the code-behind holds no logic beyond loading markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JSASummaryTab
{
    /// <summary>
    /// Interaction logic for CompleteTaskDialogView.xaml
    /// </summary>
    public partial class CompleteTaskDialogView : UserControl
    {
        public CompleteTaskDialogView()
        {
            // Must run first in the constructor, because the XAML-defined elements exist only
            // after InitializeComponent returns.
            InitializeComponent();
        }
    }
}
