using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.Animation;

namespace EvraTo.Framework.EnvironmentalManagement.View.Data
{
    public partial class DataTemplate
    {
        /// <summary>
        /// Handles the Loaded event of the Control control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void Control_Loaded(object sender, RoutedEventArgs e)
        {
            // Turns off Telerik animations for any control whose style is
            // AnimationDisabledControlStyle, because that style hooks this handler to Loaded. The
            // value is set once per load, so a control loaded again gets it set again.
            AnimationManager.SetIsAnimationEnabled(sender as DependencyObject, false);
        }
    }
}
