/*
 * Adds a drop-down to the icon button. The drop-down's content, template, size and open state are
 * dependency properties that the control's template binds to. A click toggles IsOpen only when
 * there is content to show. IsOpen binds two-way by default, so a view model bound to it follows
 * every toggle and can also open or close the drop-down itself.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// An icon button that opens a drop-down holding DropDownContent when clicked.
    /// </summary>
    public class PathDropDownButton : PathButton
    {
        static PathDropDownButton()
        {
            // Points the default style key at this type, so the control takes the style keyed by
            // PathDropDownButton rather than its base class's style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PathDropDownButton), new FrameworkPropertyMetadata(typeof(PathDropDownButton)));
        }

        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register(
            "DropDownContent",
            typeof(object),
            typeof(PathDropDownButton),
            new PropertyMetadata(default(object)));

        /// <summary>
        /// Content of the drop-down.
        /// </summary>
        public object DropDownContent
        {
            get { return GetValue(DropDownContentProperty); }
            set { SetValue(DropDownContentProperty, value); }
        }

        public static readonly DependencyProperty DropDownContentTemplateProperty = DependencyProperty.Register(
            "DropDownContentTemplate",
            typeof(DataTemplate),
            typeof(PathDropDownButton),
            new PropertyMetadata(default(DataTemplate)));

        /// <summary>
        /// Template of the drop-down content.
        /// </summary>
        public DataTemplate DropDownContentTemplate
        {
            get { return (DataTemplate)GetValue(DropDownContentTemplateProperty); }
            set { SetValue(DropDownContentTemplateProperty, value); }
        }

        /// <summary>
        /// NaN, not zero, is the default here and for DropDownWidth, so a template that binds them
        /// to Height or Width leaves the drop-down sized to its content until a value is set.
        /// </summary>
        public static readonly DependencyProperty DropDownHeightProperty = DependencyProperty.Register(
            "DropDownHeight",
            typeof(double),
            typeof(PathDropDownButton),
            new PropertyMetadata(double.NaN));

        /// <summary>
        /// Height of the drop-down.
        /// </summary>
        public double DropDownHeight
        {
            get { return (double)GetValue(DropDownHeightProperty); }
            set { SetValue(DropDownHeightProperty, value); }
        }

        public static readonly DependencyProperty DropDownWidthProperty = DependencyProperty.Register(
            "DropDownWidth",
            typeof(double),
            typeof(PathDropDownButton),
            new PropertyMetadata(double.NaN));

        /// <summary>
        /// Width of the drop-down.
        /// </summary>
        public double DropDownWidth
        {
            get { return (double)GetValue(DropDownWidthProperty); }
            set { SetValue(DropDownWidthProperty, value); }
        }

        /// <summary>
        /// Registered to bind two-way by default, so a binding written without a Mode passes each
        /// toggle made in OnClick back to its source.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            "IsOpen",
            typeof(bool),
            typeof(PathDropDownButton),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Whether the drop-down is open.
        /// </summary>
        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        protected override void OnClick()
        {
            base.OnClick();
            // Without content, a click runs only the base behaviour and leaves IsOpen as it is.
            // With content, a closed drop-down opens on the first click and closes on the second.
            if (DropDownContent != null)
            {
                IsOpen = !IsOpen;
            }
        }
    }
}
