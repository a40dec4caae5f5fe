/*
 * Code-behind for a WPF user control that holds no state and only loads the layout its XAML
 * declares.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.VesAccComConsolidatedList
{
    /// <summary>
    /// Interaction logic for VesAccComConsolidatedTreeStartItemsView.xaml
    /// </summary>
    public partial class VesAccComConsolidatedTreeStartItemsView : UserControl
    {
        public VesAccComConsolidatedTreeStartItemsView()
        {
            // Any code added later that touches named XAML elements must come after this call.
            this.InitializeComponent();
        }
    }
}
