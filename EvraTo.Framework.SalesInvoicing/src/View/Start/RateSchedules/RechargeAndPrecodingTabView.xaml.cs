/*
 * Code-behind whose constructor only builds the view's XAML-defined content.
 */
namespace EvraTo.Framework.SalesInvoicing.View.Start.RateSchedules
{
    public partial class RechargeAndPrecodingTabView
    {
        public RechargeAndPrecodingTabView()
        {
            InitializeComponent();
        }
    }
}
