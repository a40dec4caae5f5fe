/*
 * Code-behind for a WPF user control that only loads the layout declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.EditReportWorkDone
{
    /// <summary>
    /// Interaction logic for EditReportWorkDoneAttachmentsTabView.xaml
    /// </summary>
    public partial class EditReportWorkDoneAttachmentsTabView : UserControl
    {
        public EditReportWorkDoneAttachmentsTabView()
        {
            // Builds the XAML elements; named elements stay null until this call has run.
            InitializeComponent();
        }
    }
}
