/*
 * WPF user control code-behind whose layout is defined entirely in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.ViewWorkOrderDetails
{
    /// <summary>
    /// Interaction logic for ViewWODetailsSummaryTabView.xaml
    /// </summary>
    public partial class ViewWODetailsSummaryTabView : UserControl
    {
        public ViewWODetailsSummaryTabView()
        {
            // Builds the controls that the XAML declares.
            InitializeComponent();
        }
    }
}
