/*
 * Code-behind for the environmental training compliance control; its constructor only loads the
 * layout declared in the matching XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.View
{
    /// <summary>
    /// Interaction logic for EnvironmentalTrainingComplianceView.xaml
    /// </summary>
    public partial class EnvironmentalTrainingComplianceView : UserControl
    {
        public EnvironmentalTrainingComplianceView()
        {
            InitializeComponent();
        }
    }
}
