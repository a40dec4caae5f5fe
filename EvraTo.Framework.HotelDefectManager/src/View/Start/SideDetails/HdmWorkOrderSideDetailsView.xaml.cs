/*
 * WPF user control; this code only constructs it and loads the XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.SideDetails
{
    public partial class HdmWorkOrderSideDetailsView : UserControl
    {
        public HdmWorkOrderSideDetailsView()
        {
            // Creates the child elements declared in the paired markup.
            InitializeComponent();
        }
    }
}
