/*
 * WPF user control whose constructor only loads its XAML markup, leaving all behaviour to the
 * markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RescheduleWorkOrder
{
    /// <summary>
    /// Interaction logic for RiskAssessmentTabView.xaml
    /// </summary>
    public partial class RiskAssessmentTabView : UserControl
    {
        public RiskAssessmentTabView()
        {
            InitializeComponent();
        }
    }
}
