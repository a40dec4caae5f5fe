/*
 * Code-behind whose constructor just loads this view's XAML markup.
 */
namespace EvraTo.Framework.SalesInvoicing.View.Start.RateSchedules
{
    public partial class RateScheduleStartView
    {
        public RateScheduleStartView()
        {
            InitializeComponent();
        }
    }
}
