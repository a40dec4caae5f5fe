/*
 * WPF user control code-behind that only loads its layout from the matching XAML.
 */
namespace EvraTo.Framework.HotelDefectManager.View.Start.ReportForm
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for HotelViewReportFormTabView.xaml
    /// </summary>
    public partial class HotelViewReportFormTabView : UserControl
    {
        public HotelViewReportFormTabView()
        {
            // Must run first in the constructor, since elements named in the XAML stay null until
            // it does.
            InitializeComponent();
        }
    }
}
