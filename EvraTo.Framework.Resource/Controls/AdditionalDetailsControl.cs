/*
 * A content control with its own default style that carries a view model to show and an open or
 * closed state for the panel. Both values are dependency properties, so they can be bound from the
 * template and from the view.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// A side panel of additional details that opens and closes with IsOpen.
    /// </summary>
    public class AdditionalDetailsControl : ContentControl
    {
        static AdditionalDetailsControl()
        {
            // Makes the control look up the style keyed by its own type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AdditionalDetailsControl), new FrameworkPropertyMetadata(typeof(AdditionalDetailsControl)));
        }

        /// <summary>
        /// Defaults to null and has no change callback; the template decides how it is shown.
        /// </summary>
        public static readonly DependencyProperty AdditionalViewModelProperty = DependencyProperty.Register(
            "AdditionalViewModel",
            typeof(object),
            typeof(AdditionalDetailsControl),
            new PropertyMetadata(default(object)));

        /// <summary>
        /// View model the panel shows.
        /// </summary>
        public object AdditionalViewModel
        {
            get { return GetValue(AdditionalViewModelProperty); }
            set { SetValue(AdditionalViewModelProperty, value); }
        }

        /// <summary>
        /// Starts open. Two-way binding by default lets a toggle in the template write the state
        /// back to the bound source.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            "IsOpen",
            typeof(bool),
            typeof(AdditionalDetailsControl),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Whether the panel is open.
        /// </summary>
        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }
    }
}
