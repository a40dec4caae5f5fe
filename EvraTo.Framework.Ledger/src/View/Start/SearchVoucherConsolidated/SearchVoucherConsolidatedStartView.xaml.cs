/*
 * WPF code-behind for a user control that does nothing in code beyond loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.Module.View.VesAccComConsolidatedList;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Ledger.View.Start.SearchVoucherConsolidated
{
    /// <summary>
    /// Interaction logic for SearchVoucherConsolidatedStartView.xaml
    /// </summary>
    public partial class SearchVoucherConsolidatedStartView : UserControl
    {
        public SearchVoucherConsolidatedStartView()
        {
            // Must run first in the constructor, because it connects named XAML elements to their
            // generated fields.
            InitializeComponent();
        }
    }
}
