/*
 * WPF user control; everything it shows is declared in its paired XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.SideDetails
{
    public partial class HdmSparesSideDetailsView : UserControl
    {
        public HdmSparesSideDetailsView()
        {
            // Named XAML elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
