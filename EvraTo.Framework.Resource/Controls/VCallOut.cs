/*
 * Declares a hover callout whose bubble shows BubbleContent, recomputed as the first non-null of
 * four content properties whenever one of them changes. IsOpen drives the bubble. When the mouse
 * enters, the bubble opens if there is content, and it closes on leave while CloseContentOnLeave
 * is true. With CloseContentOnLeave false, a left click toggles the bubble instead, and it stays
 * open after the mouse leaves. The remaining properties carry the bubble's look and placement for
 * the template keyed by this type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// A callout: shows OpenCompanent (or its content) in place and, while the mouse is over it, a bubble
    /// holding VCallOutContent, PopupContent, DropDownContent or Contents.
    /// </summary>
    public class VCallOut : ContentControl
    {
        static VCallOut()
        {
            // Makes WPF apply the style keyed by VCallOut instead of the ContentControl style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VCallOut), new FrameworkPropertyMetadata(typeof(VCallOut)));
        }

        /// <summary>
        /// Has no change callback and takes no part in computing BubbleContent.
        /// </summary>
        public static readonly DependencyProperty OpenCompanentProperty = DependencyProperty.Register(
            "OpenCompanent",
            typeof(object),
            typeof(VCallOut),
            new PropertyMetadata(default(object)));

        /// <summary>
        /// What is shown in place instead of the content.
        /// </summary>
        public object OpenCompanent
        {
            get { return GetValue(OpenCompanentProperty); }
            set { SetValue(OpenCompanentProperty, value); }
        }

        /// <summary>
        /// VCallOutContent, PopupContent, DropDownContent and Contents all share
        /// OnBubbleContentChanged, so setting any of them recomputes BubbleContent.
        /// </summary>
        public static readonly DependencyProperty VCallOutContentProperty = DependencyProperty.Register(
            "VCallOutContent",
            typeof(object),
            typeof(VCallOut),
            new PropertyMetadata(default(object), OnBubbleContentChanged));

        /// <summary>
        /// Content of the bubble.
        /// </summary>
        public object VCallOutContent
        {
            get { return GetValue(VCallOutContentProperty); }
            set { SetValue(VCallOutContentProperty, value); }
        }

        public static readonly DependencyProperty PopupContentProperty = DependencyProperty.Register(
            "PopupContent",
            typeof(object),
            typeof(VCallOut),
            new PropertyMetadata(default(object), OnBubbleContentChanged));

        /// <summary>
        /// Content of the bubble (alternative name).
        /// </summary>
        public object PopupContent
        {
            get { return GetValue(PopupContentProperty); }
            set { SetValue(PopupContentProperty, value); }
        }

        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register(
            "DropDownContent",
            typeof(object),
            typeof(VCallOut),
            new PropertyMetadata(default(object), OnBubbleContentChanged));

        /// <summary>
        /// Content of the bubble (alternative name).
        /// </summary>
        public object DropDownContent
        {
            get { return GetValue(DropDownContentProperty); }
            set { SetValue(DropDownContentProperty, value); }
        }

        public static readonly DependencyProperty ContentsProperty = DependencyProperty.Register(
            "Contents",
            typeof(object),
            typeof(VCallOut),
            new PropertyMetadata(default(object), OnBubbleContentChanged));

        /// <summary>
        /// Content of the bubble (alternative name).
        /// </summary>
        public object Contents
        {
            get { return GetValue(ContentsProperty); }
            set { SetValue(ContentsProperty, value); }
        }

        /// <summary>
        /// Has no change callback of its own. A value set here directly lasts only until one of the
        /// four content properties changes, when OnBubbleContentChanged overwrites it.
        /// </summary>
        public static readonly DependencyProperty BubbleContentProperty = DependencyProperty.Register(
            "BubbleContent",
            typeof(object),
            typeof(VCallOut),
            new PropertyMetadata(default(object)));

        /// <summary>
        /// The bubble content shown: the first of VCallOutContent, PopupContent, DropDownContent and Contents.
        /// </summary>
        public object BubbleContent
        {
            get { return GetValue(BubbleContentProperty); }
            set { SetValue(BubbleContentProperty, value); }
        }

        /// <summary>
        /// Takes a Brush, so a colour name in XAML becomes a solid brush through the brush type
        /// converter.
        /// </summary>
        public static readonly DependencyProperty BackgroundColorProperty = DependencyProperty.Register(
            "BackgroundColor",
            typeof(Brush),
            typeof(VCallOut),
            new PropertyMetadata(default(Brush)));

        /// <summary>
        /// Background of the bubble.
        /// </summary>
        public Brush BackgroundColor
        {
            get { return (Brush)GetValue(BackgroundColorProperty); }
            set { SetValue(BackgroundColorProperty, value); }
        }

        /// <summary>
        /// default(CornerRadius) is zero on all four corners, so corners stay square unless set.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
            "CornerRadius",
            typeof(CornerRadius),
            typeof(VCallOut),
            new PropertyMetadata(default(CornerRadius)));

        /// <summary>
        /// Corner radius of the bubble.
        /// </summary>
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public static readonly DependencyProperty ArrowPositionProperty = DependencyProperty.Register(
            "ArrowPosition",
            typeof(CallOutArrowPosition),
            typeof(VCallOut),
            new PropertyMetadata(CallOutArrowPosition.Top));

        /// <summary>
        /// Side of the bubble the arrow points from.
        /// </summary>
        public CallOutArrowPosition ArrowPosition
        {
            get { return (CallOutArrowPosition)GetValue(ArrowPositionProperty); }
            set { SetValue(ArrowPositionProperty, value); }
        }

        /// <summary>
        /// The arrow defaults to 12 units wide at its base and 8 tall, and the two are set
        /// independently.
        /// </summary>
        public static readonly DependencyProperty PathBaseWidthProperty = DependencyProperty.Register(
            "PathBaseWidth",
            typeof(double),
            typeof(VCallOut),
            new PropertyMetadata(12d));

        /// <summary>
        /// Width of the arrow base.
        /// </summary>
        public double PathBaseWidth
        {
            get { return (double)GetValue(PathBaseWidthProperty); }
            set { SetValue(PathBaseWidthProperty, value); }
        }

        public static readonly DependencyProperty PathHeightProperty = DependencyProperty.Register(
            "PathHeight",
            typeof(double),
            typeof(VCallOut),
            new PropertyMetadata(8d));

        /// <summary>
        /// Height of the arrow.
        /// </summary>
        public double PathHeight
        {
            get { return (double)GetValue(PathHeightProperty); }
            set { SetValue(PathHeightProperty, value); }
        }

        /// <summary>
        /// Defaults to Rect.Empty, which is the special empty value rather than a zero-sized rect
        /// at the origin. A Popup given Rect.Empty as its PlacementRectangle places itself against
        /// its target's bounds.
        /// </summary>
        public static readonly DependencyProperty PlacementRectProperty = DependencyProperty.Register(
            "PlacementRect",
            typeof(Rect),
            typeof(VCallOut),
            new PropertyMetadata(Rect.Empty));

        /// <summary>
        /// Area the bubble is placed against.
        /// </summary>
        public Rect PlacementRect
        {
            get { return (Rect)GetValue(PlacementRectProperty); }
            set { SetValue(PlacementRectProperty, value); }
        }

        /// <summary>
        /// Defaults to true, which makes the callout hover-only. False turns on the toggle in
        /// OnMouseLeftButtonUp and keeps the bubble open after the mouse leaves.
        /// </summary>
        public static readonly DependencyProperty CloseContentOnLeaveProperty = DependencyProperty.Register(
            "CloseContentOnLeave",
            typeof(bool),
            typeof(VCallOut),
            new PropertyMetadata(true));

        /// <summary>
        /// Closes the bubble when the mouse leaves.
        /// </summary>
        public bool CloseContentOnLeave
        {
            get { return (bool)GetValue(CloseContentOnLeaveProperty); }
            set { SetValue(CloseContentOnLeaveProperty, value); }
        }

        /// <summary>
        /// Binds two-way by default, so a view model bound without a Mode sees each open and close
        /// made by the mouse handlers.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            "IsOpen",
            typeof(bool),
            typeof(VCallOut),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Whether the bubble is open.
        /// </summary>
        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            // With all four content properties null, BubbleContent is null, so hovering leaves
            // IsOpen unchanged and no empty bubble opens.
            if (BubbleContent != null)
            {
                IsOpen = true;
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // Closes regardless of BubbleContent, so an IsOpen set to true by a binding is also
            // reset when the mouse leaves.
            if (CloseContentOnLeave)
            {
                IsOpen = false;
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            // Acts only when CloseContentOnLeave is false. Trace: the mouse enters and
            // OnMouseEnter sets IsOpen true, a click sets it false, and a second click sets it
            // true again. Leaving keeps whatever the last click set, and re-entering opens the
            // bubble again.
            if (!CloseContentOnLeave && BubbleContent != null)
            {
                IsOpen = !IsOpen;
            }
        }

        private static void OnBubbleContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The hard cast holds because this callback is registered only on VCallOut's own
            // properties.
            var callOut = (VCallOut)d;
            // Priority runs VCallOutContent, then PopupContent, DropDownContent and Contents.
            // Example: PopupContent A and Contents B give A, and setting VCallOutContent C gives
            // C. Clearing C gives A again, clearing A as well gives B, and clearing all four gives
            // null.
            callOut.BubbleContent = callOut.VCallOutContent ?? callOut.PopupContent ?? callOut.DropDownContent ?? callOut.Contents;
        }
    }
}
