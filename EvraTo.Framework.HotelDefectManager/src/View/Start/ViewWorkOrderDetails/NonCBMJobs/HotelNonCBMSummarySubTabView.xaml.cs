/*
 * Code-behind for a WPF user control; all of its content and layout come from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.ViewWorkOrderDetails.NonCBMJobs
{
    /// <summary>
    /// Interaction logic for HotelNonCBMSummarySubTabView.xaml
    /// </summary>
    public partial class HotelNonCBMSummarySubTabView : UserControl
    {
        public HotelNonCBMSummarySubTabView()
        {
            // Without this call the control renders empty.
            InitializeComponent();
        }
    }
}
