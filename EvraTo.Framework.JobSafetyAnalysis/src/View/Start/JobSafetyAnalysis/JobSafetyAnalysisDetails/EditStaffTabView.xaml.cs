/*
 * Code-behind for a WPF user control that only constructs itself from its XAML. It defines no
 * state, events or handlers here.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    /// <summary>
    /// Interaction logic for EditStaffTabView.xaml
    /// </summary>
    public partial class EditStaffTabView : System.Windows.Controls.UserControl
    {
        public EditStaffTabView()
        {
            // Builds the elements from the XAML. Before this call the control has no content, and
            // its named fields are unset.
            InitializeComponent();
        }
    }
}
