/*
 * Partial class whose constructor only loads the paired XAML markup, with no further setup.
 */
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Ledger.View.Start.PrepaymentConsolidated
{
    public partial class PrepaymentsConsolidatedDialogView
    {
        public PrepaymentsConsolidatedDialogView()
        {
            InitializeComponent();
        }
    }
}
