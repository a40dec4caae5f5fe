using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// A panel that slides in from the side while IsActive; ComponentDetailsContent is shown below the content.
    /// </summary>
    public class SlidePanel : ContentControl
    {
        static SlidePanel()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SlidePanel), new FrameworkPropertyMetadata(typeof(SlidePanel)));
        }

        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            "IsActive",
            typeof(bool),
            typeof(SlidePanel),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Whether the panel is shown.
        /// </summary>
        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        public static readonly DependencyProperty ComponentDetailsContentProperty = DependencyProperty.Register(
            "ComponentDetailsContent",
            typeof(object),
            typeof(SlidePanel),
            new PropertyMetadata(default(object)));

        /// <summary>
        /// Details shown below the content.
        /// </summary>
        public object ComponentDetailsContent
        {
            get { return GetValue(ComponentDetailsContentProperty); }
            set { SetValue(ComponentDetailsContentProperty, value); }
        }
    }
}
