// Stand-in for the DevExpress MVVM library's Interaction: the behaviors attached to an element.
using System;
using System.Windows;

namespace DevExpress.Mvvm.UI.Interactivity
{
    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("BehaviorsInternal", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        /// <summary>
        /// The element's behavior list, made on first use.
        /// </summary>
        public static BehaviorCollection GetBehaviors(DependencyObject element)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));
            BehaviorCollection behaviors = (BehaviorCollection)element.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection(element);
                element.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }
    }
}
