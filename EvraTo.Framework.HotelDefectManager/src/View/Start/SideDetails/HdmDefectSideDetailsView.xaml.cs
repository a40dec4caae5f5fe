/*
 * WPF user control whose appearance is defined wholly in its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.SideDetails
{
    /// <summary>
    /// Interaction logic for HdmDefectSideDetailsView.xaml
    /// </summary>
    public partial class HdmDefectSideDetailsView : UserControl
    {
        public HdmDefectSideDetailsView()
        {
            // Builds the control's element tree from that markup.
            InitializeComponent();
        }
    }
}
