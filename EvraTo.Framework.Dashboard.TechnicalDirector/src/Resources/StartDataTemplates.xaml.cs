/*
 * Code-behind for a template dictionary that hands hyperlink navigation to HyperlinkHelper and
 * turns off Telerik animation on each control wired to Control_Loaded.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Navigation;
using Telerik.Windows.Controls.Animation;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Dashboard.TechnicalDirector.Resources
{
    public partial class StartDataTemplates : ResourceDictionary
    {
        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Attach this handler only to Hyperlink elements, because any other sender makes the
            // cast throw.
            HyperlinkHelper.ProcessHyperlink((Hyperlink)sender);
        }

        private void Control_Loaded(object sender, RoutedEventArgs e)
        {
            AnimationManager.SetIsAnimationEnabled(sender as DependencyObject, false);
        }
    }
}
