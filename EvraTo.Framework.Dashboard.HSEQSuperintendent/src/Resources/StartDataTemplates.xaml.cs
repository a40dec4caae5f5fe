/*
 * Event handlers behind a resource dictionary of data templates. One passes a clicked hyperlink to
 * a shared helper. The other turns off Telerik animations on each control it is attached to once
 * that control loads.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using EvraTo.Framework.Resource.Helpers;

#pragma warning disable 1591
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Resources
{
    public partial class StartDataTemplates
    {
        #region Event Handlers
        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The sender is cast directly, so this handler must only be attached to Hyperlink
            // elements; any other sender throws InvalidCastException.
            HyperlinkHelper.ProcessHyperlink((Hyperlink)sender);
        }

        #region Disable Animations : Telerik Manager
        private void Control_Loaded(object sender, RoutedEventArgs e)
        {
            // This call should disable the animations for the current control used as sender.
            Telerik.Windows.Controls.Animation.AnimationManager.SetIsAnimationEnabled(sender as DependencyObject, false);
        }
        #endregion
        #endregion
    }
}
#pragma warning restore 1591
