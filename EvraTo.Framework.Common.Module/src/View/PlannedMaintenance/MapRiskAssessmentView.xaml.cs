/*
 * Code-behind that only builds this user control from its XAML markup, adding no logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.PlannedMaintenance
{
    public partial class MapRiskAssessmentView : UserControl
    {
        public MapRiskAssessmentView()
        {
            InitializeComponent();
        }
    }
}
