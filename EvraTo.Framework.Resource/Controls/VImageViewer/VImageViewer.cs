/*
 * A templated control that holds an image and a caption as dependency properties for its style to
 * show; it has no logic of its own beyond pointing its default style key at its own type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EvraTo.Framework.Resource.Controls.VImageViewer
{
    /// <summary>
    /// Shows an image scaled to fit, with a caption.
    /// </summary>
    public class VImageViewer : Control
    {
        /// <summary>
        /// Null by default and registered with no change callback, so setting Source or Caption
        /// runs no code in this class.
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
            "Source",
            typeof(ImageSource),
            typeof(VImageViewer),
            new PropertyMetadata(null));

        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(
            "Caption",
            typeof(string),
            typeof(VImageViewer),
            new PropertyMetadata(null));

        static VImageViewer()
        {
            // Without this override the control would take the default style key of Control. With
            // it, WPF looks up the theme style keyed to VImageViewer instead.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VImageViewer), new FrameworkPropertyMetadata(typeof(VImageViewer)));
        }

        /// <summary>
        /// The image shown.
        /// </summary>
        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        /// <summary>
        /// Text shown under the image.
        /// </summary>
        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }
    }
}
