/*
 * WPF user control holding no behaviour in code; its XAML defines the content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.SideDetails
{
    public partial class HdmViewReportFormNavigationView : UserControl
    {
        public HdmViewReportFormNavigationView()
        {
            // Loads and connects the XAML markup for this instance.
            InitializeComponent();
        }
    }
}
