/*
 * WPF user control with no logic of its own beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.SideDetails
{
    public partial class HdmReportedWOSideDetailsView : UserControl
    {
        public HdmReportedWOSideDetailsView()
        {
            // Builds the markup-defined element tree before the control is shown.
            InitializeComponent();
        }
    }
}
