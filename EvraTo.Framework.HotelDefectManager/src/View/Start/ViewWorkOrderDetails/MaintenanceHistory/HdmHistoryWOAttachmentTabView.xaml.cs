/*
 * Code-behind for a WPF user control; its constructor only loads the associated XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.ViewWorkOrderDetails.MaintenanceHistory
{
    /// <summary>
    /// Interaction logic for HdmHistoryWOAttachmentTabView.xaml
    /// </summary>
    public partial class HdmHistoryWOAttachmentTabView : UserControl
    {
        public HdmHistoryWOAttachmentTabView()
        {
            // Creates the controls declared in that markup.
            InitializeComponent();
        }
    }
}
