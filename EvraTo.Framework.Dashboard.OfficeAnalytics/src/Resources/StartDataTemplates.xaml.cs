/*
 * Code-behind for a resource dictionary's templates: hyperlink navigation goes through a shared
 * helper, and Telerik animation is turned off on the control raising Loaded.
 */
using System.Windows.Navigation;
using Telerik.Windows.Controls.Animation;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.Resources
{
    public partial class StartDataTemplates
    {
        #region Event Handlers

        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Direct cast; a sender that is not a Hyperlink throws.
            HyperlinkHelper.ProcessHyperlink((System.Windows.Documents.Hyperlink)sender);
        }

        private void Control_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            AnimationManager.SetIsAnimationEnabled(sender as System.Windows.DependencyObject, false);
        }

        #endregion
    }
}
