/*
 * Code-behind for a WPF user control that adds no behaviour beyond its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.SideDetails
{
    /// <summary>
    /// Interaction logic for HdmFindSpareDetailsView.xaml
    /// </summary>
    public partial class HdmFindSpareDetailsView : UserControl
    {
        public HdmFindSpareDetailsView()
        {
            // Must run in the constructor so that the elements named in the XAML exist.
            InitializeComponent();
        }
    }
}
