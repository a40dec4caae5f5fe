/*
 * Code-behind for a WPF user control whose content comes entirely from XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.SideDetails
{
    public partial class HdmSparesNavigationView : UserControl
    {
        public HdmSparesNavigationView()
        {
            // Without this call the control would render empty.
            InitializeComponent();
        }
    }
}
