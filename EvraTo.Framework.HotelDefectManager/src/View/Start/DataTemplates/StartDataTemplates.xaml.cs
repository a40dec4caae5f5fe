/*
 * Event handlers referenced by the start screen's data templates: one hands a clicked hyperlink to
 * a shared helper, the other selects a tree item when it requests its children.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource.Helpers;
using System.Windows.Documents;
using System.Windows.Navigation;
using Telerik.Windows;

namespace EvraTo.Framework.HotelDefectManager.View.Start.DataTemplates
{
    public partial class StartDataTemplates
    {
        void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs eventArgs)
        {
            // The cast assumes the handler is attached only to Hyperlink elements.
            HyperlinkHelper.ProcessHyperlink((Hyperlink)sender);
        }
        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // OriginalSource is the tree item whose children are being loaded on demand.
            Telerik.Windows.Controls.RadTreeViewItem item = eventArgs.OriginalSource as Telerik.Windows.Controls.RadTreeViewItem;
            item.IsSelected = true;
        }
    }
}
