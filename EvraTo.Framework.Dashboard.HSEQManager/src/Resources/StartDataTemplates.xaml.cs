/*
 * Code-behind handlers for the data templates resource dictionary: hyperlink navigation requests
 * go to the shared hyperlink helper, and controls raising Loaded get their Telerik animations
 * turned off.
 */
using System.Windows;
using System.Windows.Documents;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Dashboard.HSEQManager.Resources
{
	/// <summary>
	/// Interaction logic for StartDataTemplates.xaml
	/// </summary>
	public partial class StartDataTemplates : ResourceDictionary
	{
		private void Hyperlink_OnRequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
		{
			HyperlinkHelper.ProcessHyperlink((Hyperlink)sender);
		}

		private void Control_Loaded(object sender, RoutedEventArgs e)
		{
			Telerik.Windows.Controls.Animation.AnimationManager.SetIsAnimationEnabled(sender as DependencyObject, false);
		}
	}
}
