/*
 * Code-behind for a WPF user control whose constructor just loads the XAML. Any behavior lives in
 * the markup and its bindings.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    /// <summary>
    /// Interaction logic for EditStaffTaskDetailsTabView.xaml
    /// </summary>
    public partial class EditStaffTaskDetailsTabView : System.Windows.Controls.UserControl
    {
        public EditStaffTaskDetailsTabView()
        {
            // Any setup that touches elements declared in the XAML belongs after this line, once
            // those elements exist.
            InitializeComponent();
        }
    }
}
