/*
 * Code-behind for a WPF user control; its constructor only runs InitializeComponent to build the
 * XAML content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.RescheduleAndApproveReschedule
{
    public partial class HotelDefectRescheduleDetailsTabView : UserControl
    {
        public HotelDefectRescheduleDetailsTabView()
        {
            InitializeComponent();
        }
    }
}
