/*
 * Event handlers for the dashboard's data templates: hyperlink navigation requests are passed to a
 * shared helper, and each control that loads has its Telerik animations turned off.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Navigation;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Animation;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.TreeView;
using EvraTo.Framework.Common;
using EvraTo.Framework.Dashboard.HSEQManager.Model;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Dashboard.HSEQManager.Resources
{
    public partial class StartDataTemplates
    {
        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The cast assumes this handler is attached only to Hyperlink elements; any other
            // sender throws InvalidCastException.
            HyperlinkHelper.ProcessHyperlink((Hyperlink)sender);
        }
        private void Control_Loaded(object sender, RoutedEventArgs e)
        {
            // This runs on every Loaded event, including repeat loads.
            AnimationManager.SetIsAnimationEnabled(sender as DependencyObject, false);
        }
    }
}
