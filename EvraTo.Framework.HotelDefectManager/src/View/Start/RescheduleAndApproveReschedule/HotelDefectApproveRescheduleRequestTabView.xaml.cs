/*
 * Code-behind for a WPF user control; the constructor only calls InitializeComponent to load the
 * paired XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.RescheduleAndApproveReschedule
{
    public partial class HotelDefectApproveRescheduleRequestTabView : UserControl
    {
        public HotelDefectApproveRescheduleRequestTabView()
        {
            InitializeComponent();
        }
    }
}
