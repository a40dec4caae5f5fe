/*
 * WPF user control code-behind; constructing it only builds the visual tree declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.RescheduleAndApproveReschedule
{
    public partial class HotelDefectApproveRescheduleNavigationView : UserControl
    {
        public HotelDefectApproveRescheduleNavigationView()
        {
            InitializeComponent();
        }
    }
}
