/*
 * Partial class that adds no logic of its own; its constructor only loads the paired XAML markup.
 */
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Ledger.View.Start.PrepaymentConsolidated
{
    public partial class GeneratedPrepaymentsConsolidatedTabView
    {        
        public GeneratedPrepaymentsConsolidatedTabView()
        {
            // Without this call the view would have no content.
            InitializeComponent();
        }              
    }
}
