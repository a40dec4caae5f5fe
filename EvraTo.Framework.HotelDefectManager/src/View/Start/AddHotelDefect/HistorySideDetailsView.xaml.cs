/*
 * Code-behind for a WPF user control that holds no state or handlers and only loads its XAML on
 * construction.
 */
using Telerik.Windows.Controls;

using System.Windows.Controls;

using EvraTo.Framework.Resource.Controls;
namespace EvraTo.Framework.HotelDefectManager.View.Start.AddHotelDefect
{
    /// <summary>
    /// Interaction logic for HistorySideDetailsView.xaml
    /// </summary>
    public partial class HistorySideDetailsView : UserControl
    {
        public HistorySideDetailsView()
        {
            InitializeComponent();
        }
    }
}
