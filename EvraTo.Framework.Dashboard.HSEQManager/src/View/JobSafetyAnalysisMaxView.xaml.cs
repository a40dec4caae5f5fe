/*
 * Code-behind for a user control that only loads the content defined in its XAML and has no logic
 * of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQManager.View
{
    /// <summary>
    /// Interaction logic for JobSafetyAnalysisMaxView.xaml
    /// </summary>
    public partial class JobSafetyAnalysisMaxView : UserControl
    {
        public JobSafetyAnalysisMaxView()
        {
            this.InitializeComponent();
        }
    }
}
