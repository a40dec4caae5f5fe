/*
 * Code-behind for a WPF user control; all construction does is call InitializeComponent, which
 * loads the XAML defining its content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.PlannedMaintenance.MapRA
{
    /// <summary>
    /// Interaction logic for MappedRiskAssessmentView.xaml
    /// </summary>
    public partial class MappedRiskAssessmentView : UserControl
    {
        public MappedRiskAssessmentView()
        {
            InitializeComponent();
        }
    }
}
