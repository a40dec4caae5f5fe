/*
 * Code-behind for a WPF user control whose constructor only loads the markup via
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.RescheduleAndApproveReschedule
{
    public partial class HotelDefectRescheduleRequestTabView : UserControl
    {
        public HotelDefectRescheduleRequestTabView()
        {
            InitializeComponent();
        }
    }
}
