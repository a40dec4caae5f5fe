/*
 * Code-behind for a user control that only loads its XAML-declared layout, with no added logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.PlannedMaintenance
{
    public partial class MapRiskAssessmentDetailView : UserControl
    {
        public MapRiskAssessmentDetailView()
        {
            InitializeComponent();
        }
    }
}
