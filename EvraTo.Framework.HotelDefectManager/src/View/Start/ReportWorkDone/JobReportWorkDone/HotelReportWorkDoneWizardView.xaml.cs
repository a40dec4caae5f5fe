/*
 * Code-behind for a WPF user control whose visible content and bindings are all declared in its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.ReportWorkDone.JobReportWorkDone
{
    /// <summary>
    /// Interaction logic for HotelReportWorkDoneWizardView.xaml
    /// </summary>
    public partial class HotelReportWorkDoneWizardView : UserControl
    {
        public HotelReportWorkDoneWizardView()
        {
            // Loads that markup into this instance.
            InitializeComponent();
        }
    }
}
