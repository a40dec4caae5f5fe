/*
 * Code-behind for a WPF user control; its constructor just loads the paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.EditReportWorkDone
{
    /// <summary>
    /// Interaction logic for EditReportWorkDoneLinksTabView.xaml
    /// </summary>
    public partial class EditReportWorkDoneLinksTabView : UserControl
    {
        public EditReportWorkDoneLinksTabView()
        {
            // Any later setup that touches named elements must come after this call.
            InitializeComponent();

        }
    }
}
