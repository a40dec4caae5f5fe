/*
 * Declares a toggle button that carries an icon geometry, a caption and the icon's size as
 * dependency properties, for the style keyed by this type to lay out. Checking and unchecking come
 * from ToggleButton unchanged.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// A toggle button showing an icon shape and a text.
    /// </summary>
    public class PathToggleButton : ToggleButton
    {
        static PathToggleButton()
        {
            // Makes WPF apply the style keyed by PathToggleButton, so that style, not
            // ToggleButton's, defines the look.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PathToggleButton), new FrameworkPropertyMetadata(typeof(PathToggleButton)));
        }

        /// <summary>
        /// Typed Geometry, so XAML path data is parsed by the geometry type converter, and an image
        /// returned by PathConverter cannot be held here.
        /// </summary>
        public static readonly DependencyProperty PathProperty = DependencyProperty.Register(
            "Path",
            typeof(Geometry),
            typeof(PathToggleButton),
            new PropertyMetadata(default(Geometry)));

        /// <summary>
        /// Icon shape.
        /// </summary>
        public Geometry Path
        {
            get { return (Geometry)GetValue(PathProperty); }
            set { SetValue(PathProperty, value); }
        }

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text",
            typeof(string),
            typeof(PathToggleButton),
            new PropertyMetadata(default(string)));

        /// <summary>
        /// Text shown beside the icon.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// The icon defaults to 16 by 16 units. PathWidth and PathHeight are independent, so
        /// setting only PathWidth to 24 gives 24 by 16.
        /// </summary>
        public static readonly DependencyProperty PathWidthProperty = DependencyProperty.Register(
            "PathWidth",
            typeof(double),
            typeof(PathToggleButton),
            new PropertyMetadata(16d));

        /// <summary>
        /// Icon width.
        /// </summary>
        public double PathWidth
        {
            get { return (double)GetValue(PathWidthProperty); }
            set { SetValue(PathWidthProperty, value); }
        }

        public static readonly DependencyProperty PathHeightProperty = DependencyProperty.Register(
            "PathHeight",
            typeof(double),
            typeof(PathToggleButton),
            new PropertyMetadata(16d));

        /// <summary>
        /// Icon height.
        /// </summary>
        public double PathHeight
        {
            get { return (double)GetValue(PathHeightProperty); }
            set { SetValue(PathHeightProperty, value); }
        }
    }
}
