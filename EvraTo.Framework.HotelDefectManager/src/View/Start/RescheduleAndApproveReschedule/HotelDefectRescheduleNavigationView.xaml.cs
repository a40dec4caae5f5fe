/*
 * WPF user control code-behind; the constructor does nothing beyond loading the XAML-declared
 * layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.RescheduleAndApproveReschedule
{
    public partial class HotelDefectRescheduleNavigationView : UserControl
    {
        public HotelDefectRescheduleNavigationView()
        {
            InitializeComponent();
        }
    }
}
