/*
 * WPF code-behind for a user control that adds no logic of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Accident
{
    /// <summary>
    /// Interaction logic for ManagerCommentsCompleteReportView.xaml
    /// </summary>
    public partial class ManagerCommentsCompleteReportView : UserControl
    {
        public ManagerCommentsCompleteReportView()
        {
            // Builds the controls declared in the paired XAML; without this call the control shows
            // nothing.
            InitializeComponent();
        }
    }
}
