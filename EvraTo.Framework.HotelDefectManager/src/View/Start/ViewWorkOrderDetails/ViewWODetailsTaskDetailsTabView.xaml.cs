/*
 * Code-behind for a WPF user control that only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.ViewWorkOrderDetails
{
    /// <summary>
    /// Interaction logic for ViewWODetailsTaskDetailsTabView.xaml
    /// </summary>
    public partial class ViewWODetailsTaskDetailsTabView : UserControl
    {
        public ViewWODetailsTaskDetailsTabView()
        {
            // Creates the element tree from that markup.
            InitializeComponent();
        }
    }
}
