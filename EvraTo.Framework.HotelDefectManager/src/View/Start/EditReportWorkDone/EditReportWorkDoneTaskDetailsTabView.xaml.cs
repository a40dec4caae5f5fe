/*
 * Code-behind for a WPF user control whose constructor only loads its paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.HotelDefectManager.View.Start.EditReportWorkDone
{
    /// <summary>
    /// Interaction logic for EditReportWorkDoneTaskDetailsTabView.xaml
    /// </summary>
    public partial class EditReportWorkDoneTaskDetailsTabView : UserControl
    {
        public EditReportWorkDoneTaskDetailsTabView()
        {
            // Without this call the control would show none of the markup's content.
            InitializeComponent();
        }
    }
}
