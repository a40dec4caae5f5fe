/*
 * Code-behind for a WPF user control whose constructor just loads the matching XAML markup.
 */
namespace EvraTo.Framework.SalesInvoicing.View.Start.RateSchedules
{
    using System.Windows.Controls;

    public partial class RateScheduleStartItemsView : UserControl
    {
        public RateScheduleStartItemsView()
        {
            InitializeComponent();
        }
    }
}
