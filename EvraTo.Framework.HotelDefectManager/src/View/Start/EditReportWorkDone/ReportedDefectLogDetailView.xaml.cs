/*
 * Code-behind for a WPF user control; constructing it just loads the paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.EditReportWorkDone
{
    /// <summary>
    /// Interaction logic for ReportedDefectLogDetailView.xaml
    /// </summary>
    public partial class ReportedDefectLogDetailView : UserControl
    {
        public ReportedDefectLogDetailView()
        {
            // Named elements from the markup exist only after this returns.
            InitializeComponent();
        }

    }
}
