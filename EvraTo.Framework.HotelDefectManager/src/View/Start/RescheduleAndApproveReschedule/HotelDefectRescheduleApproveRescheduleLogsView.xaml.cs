/*
 * WPF user control code-behind with no logic of its own; construction just loads the control's
 * XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.RescheduleAndApproveReschedule
{
    public partial class HotelDefectRescheduleApproveRescheduleLogsView : UserControl
    {
        public HotelDefectRescheduleApproveRescheduleLogsView()
        {
            InitializeComponent();
        }
    }
}
