/*
 * WPF user control code-behind with no logic beyond loading its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.ReportWorkDone.JobReportWorkDone
{
    /// <summary>
    /// Interaction logic for HotelReviewWizardStepView.xaml
    /// </summary>
    public partial class HotelReviewWizardStepView : UserControl
    {
        public HotelReviewWizardStepView()
        {
            // Named elements from the markup can be used only after this call.
            InitializeComponent();
        }
    }
}
