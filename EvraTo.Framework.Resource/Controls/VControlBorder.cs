using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// A border around a view part; ShowBorder hides or shows the frame.
    /// </summary>
    public class VControlBorder : ContentControl
    {
        static VControlBorder()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VControlBorder), new FrameworkPropertyMetadata(typeof(VControlBorder)));
        }

        public static readonly DependencyProperty ShowBorderProperty = DependencyProperty.Register(
            "ShowBorder",
            typeof(bool),
            typeof(VControlBorder),
            new PropertyMetadata(true));

        /// <summary>
        /// Whether the frame is drawn.
        /// </summary>
        public bool ShowBorder
        {
            get { return (bool)GetValue(ShowBorderProperty); }
            set { SetValue(ShowBorderProperty, value); }
        }
    }
}
