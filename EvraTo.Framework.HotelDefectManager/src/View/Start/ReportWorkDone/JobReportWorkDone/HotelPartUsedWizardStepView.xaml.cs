/*
 * WPF user control code-behind that only loads its XAML markup when constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.ReportWorkDone.JobReportWorkDone
{
    /// <summary>
    /// Interaction logic for HotelPartUsedWizardStepView.xaml
    /// </summary>
    public partial class HotelPartUsedWizardStepView : UserControl
    {
        public HotelPartUsedWizardStepView()
        {
            // Layout and any bindings come entirely from the markup loaded here.
            InitializeComponent();
        }
    }
}
