/*
 * Content control that only carries the IsInEditMode flag and an EditTemplate. Nothing in the
 * class reads them, so switching between the read-only content and the edit template is left to
 * the default style.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// Shows its content read-only or, while IsInEditMode, with the edit template.
    /// </summary>
    public class EditableContentControl : ContentControl
    {
        static EditableContentControl()
        {
            // Points the default style lookup at this type, so the themed style keyed by it
            // applies instead of ContentControl's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(EditableContentControl), new FrameworkPropertyMetadata(typeof(EditableContentControl)));
        }

        public static readonly DependencyProperty IsInEditModeProperty = DependencyProperty.Register(
            "IsInEditMode",
            typeof(bool),
            typeof(EditableContentControl),
            new PropertyMetadata(false));

        /// <summary>
        /// Whether the content is edited.
        /// </summary>
        public bool IsInEditMode
        {
            get { return (bool)GetValue(IsInEditModeProperty); }
            set { SetValue(IsInEditModeProperty, value); }
        }

        /// <summary>
        /// Holds only the template; when it is used depends on IsInEditMode in the style.
        /// </summary>
        public static readonly DependencyProperty EditTemplateProperty = DependencyProperty.Register(
            "EditTemplate",
            typeof(DataTemplate),
            typeof(EditableContentControl),
            new PropertyMetadata(default(DataTemplate)));

        /// <summary>
        /// Template used while editing.
        /// </summary>
        public DataTemplate EditTemplate
        {
            get { return (DataTemplate)GetValue(EditTemplateProperty); }
            set { SetValue(EditTemplateProperty, value); }
        }
    }
}
