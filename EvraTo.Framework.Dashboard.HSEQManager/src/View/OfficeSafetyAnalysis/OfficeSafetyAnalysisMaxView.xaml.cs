/*
 * Code-behind for a user control that only loads its XAML markup through InitializeComponent and
 * has no logic of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQManager.View.OfficeSafetyAnalysis
{
    /// <summary>
    /// Interaction logic for OfficeSafetyAnalysisMaxView.xaml
    /// </summary>
    public partial class OfficeSafetyAnalysisMaxView : UserControl
    {
        public OfficeSafetyAnalysisMaxView()
        {
            InitializeComponent();
        }
    }
}
