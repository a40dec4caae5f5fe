/*
 * Event handlers for the start data templates. Hyperlink navigation requests go to a shared
 * helper, and each control that loads has Telerik animation switched off.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Dashboard.TechnicalManager.Resources
{
    public partial class StartDataTemplates : ResourceDictionary
    {
        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The cast throws if the event comes from anything other than a Hyperlink.
            HyperlinkHelper.ProcessHyperlink((Hyperlink)sender);
        }

        void Control_Loaded(object sender, RoutedEventArgs e)
        {
            Telerik.Windows.Controls.Animation.AnimationManager.SetIsAnimationEnabled(sender as DependencyObject, false);
        }
    }
}
