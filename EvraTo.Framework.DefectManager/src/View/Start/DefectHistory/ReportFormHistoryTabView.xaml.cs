/*
 * A WPF user control with no code-behind logic beyond loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.DefectHistory
{
    /// <summary>
    /// Interaction logic for ReportFormHistoryTabView.xaml
    /// </summary>
    public partial class ReportFormHistoryTabView : UserControl
    {
        public ReportFormHistoryTabView()
        {
            // Loads the markup that defines this control; without it nothing would be displayed.
            InitializeComponent();
        }
    }
}
