/*
 * Code-behind for a WPF user control. It adds no logic of its own and only builds the control from
 * its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    /// <summary>
    /// Interaction logic for EditJSAOfficeCommentsView.xaml
    /// </summary>
    public partial class EditJSAOfficeComments : System.Windows.Controls.UserControl
    {
        public EditJSAOfficeComments()
        {
            // Loads the XAML and assigns its named elements to fields, so any code that uses those
            // elements must come after this call.
            InitializeComponent();
        }
    }
}
