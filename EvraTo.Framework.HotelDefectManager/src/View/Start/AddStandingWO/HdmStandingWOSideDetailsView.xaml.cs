/*
 * Code-behind for a WPF user control that only loads its XAML-defined layout at construction.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.AddStandingWO
{
    /// <summary>
    /// Interaction logic for HdmStandingWOSideDetailsView.xaml
    /// </summary>
    public partial class HdmStandingWOSideDetailsView : UserControl
    {
        public HdmStandingWOSideDetailsView()
        {
            // Builds the element tree from the XAML markup, so it must run before any named
            // element is used.
            this.InitializeComponent();
        }
    }
}
