// Stand-in for Telerik UI for WPF's AnimationManager: the animation settings of a control (animations are not played by the stand-in).
using System.Windows;

namespace Telerik.Windows.Controls.Animation
{
    /// <summary>
    /// Telerik's AnimationManager also has Play and Stop methods and the global switch
    /// IsGlobalAnimationEnabled, while this stub offers only these two attached properties.
    /// </summary>
    public static class AnimationManager
    {
        public static readonly DependencyProperty AnimationSelectorProperty =
            DependencyProperty.RegisterAttached("AnimationSelector", typeof(AnimationSelector), typeof(AnimationManager), new PropertyMetadata(null));

        public static AnimationSelector GetAnimationSelector(DependencyObject element)
        {
            return (AnimationSelector)element.GetValue(AnimationSelectorProperty);
        }

        public static void SetAnimationSelector(DependencyObject element, AnimationSelector value)
        {
            element.SetValue(AnimationSelectorProperty, value);
        }

        public static readonly DependencyProperty IsAnimationEnabledProperty =
            DependencyProperty.RegisterAttached("IsAnimationEnabled", typeof(bool), typeof(AnimationManager), new PropertyMetadata(true));

        public static bool GetIsAnimationEnabled(DependencyObject element)
        {
            return (bool)element.GetValue(IsAnimationEnabledProperty);
        }

        public static void SetIsAnimationEnabled(DependencyObject element, bool value)
        {
            element.SetValue(IsAnimationEnabledProperty, value);
        }
    }
}
