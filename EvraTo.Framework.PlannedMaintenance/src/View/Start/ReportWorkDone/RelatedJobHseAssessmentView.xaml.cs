/*
 * Code-behind for a WPF user control with no logic of its own beyond a constructor that loads the
 * paired markup through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for RelatedJobHseAssessmentView.xaml
    /// </summary>
    public partial class RelatedJobHseAssessmentView : UserControl
    {
        public RelatedJobHseAssessmentView()
        {
            InitializeComponent();
        }
    }
}
