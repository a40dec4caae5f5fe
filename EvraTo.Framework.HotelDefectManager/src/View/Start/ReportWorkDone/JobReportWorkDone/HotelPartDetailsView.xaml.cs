/*
 * Code-behind for a WPF user control, where construction only loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.ReportWorkDone.JobReportWorkDone
{
    /// <summary>
    /// Interaction logic for HotelPartDetailsView.xaml
    /// </summary>
    public partial class HotelPartDetailsView : UserControl
    {
        public HotelPartDetailsView()
        {
            // This must run before any code touches named elements from the markup.
            InitializeComponent();
        }
    }
}
