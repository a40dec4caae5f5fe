/*
 * WPF user control code-behind; all of its visual content comes from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.ViewWorkOrderDetails
{
    /// <summary>
    /// Interaction logic for HotelWorkOrderHistoryTabView.xaml
    /// </summary>
    public partial class HotelWorkOrderHistoryTabView : UserControl
    {
        public HotelWorkOrderHistoryTabView()
        {
            // Builds the element tree that the XAML declares.
            InitializeComponent();
        }
    }
}
