/*
 * WPF code-behind for a user control whose visuals and bindings live in its XAML; the class adds
 * no state or event handlers of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.Framework.Common.Module.View;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;


namespace EvraTo.Framework.Ledger.View.Start.SearchVoucherConsolidated
{
    /// <summary>
    /// Interaction logic for SearchVoucherConsolidatedStartItemView.xaml
    /// </summary>
    public partial class SearchVoucherConsolidatedStartItemView : UserControl
    {
        /// <summary>
        /// A public parameterless constructor lets XAML markup create this control directly.
        /// </summary>
        public SearchVoucherConsolidatedStartItemView()
        {
            // Loads the markup before anything else touches the control.
            InitializeComponent();
        }

    }
}
