/*
 * A WPF user control whose content comes entirely from its paired XAML markup.
 */
namespace EvraTo.Framework.HotelDefectManager.View.Start.ReportWorkDone
{
    public partial class ReportWorkDoneLinksTabView:System.Windows.Controls.UserControl
    {
        public ReportWorkDoneLinksTabView()
        {
            InitializeComponent();
        }
    }
}
