/*
 * Partial class whose only behaviour is loading its paired XAML markup when the view is
 * constructed.
 */
using Telerik.Windows.Data;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Ledger.View.Start.PrepaymentConsolidated
{
    public partial class GenerateConsolidatedPrepaymentVoucherDailogView
    {
        public GenerateConsolidatedPrepaymentVoucherDailogView()
        {
            // Builds the element tree described in the XAML half of this partial class.
            InitializeComponent();
        }
    }
}
