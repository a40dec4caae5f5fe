/*
 * Captioned field control whose shown Caption is derived from four interchangeable caption
 * properties. Label, Text, ContentText and DisplayName share one change callback, which recomputes
 * Caption from all four in a fixed order, so the result never depends on which of them was set
 * last. Scope, IsMandatory and TextWrapping have no callbacks and are plain values for the default
 * style to use.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// A captioned field: the caption (Label, Text, ContentText, DisplayName or Header) beside the content,
    /// with a star when the field is mandatory.
    /// </summary>
    public class LabelControl : HeaderedContentControl
    {
        static LabelControl()
        {
            // Uses the themed style keyed by this type instead of HeaderedContentControl's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LabelControl), new FrameworkPropertyMetadata(typeof(LabelControl)));
        }

        /// <summary>
        /// Each of the four caption sources registers OnCaptionChanged, so a change to any one of
        /// them recomputes Caption.
        /// </summary>
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(
            "Label",
            typeof(string),
            typeof(LabelControl),
            new PropertyMetadata(default(string), OnCaptionChanged));

        /// <summary>
        /// Caption text.
        /// </summary>
        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text",
            typeof(string),
            typeof(LabelControl),
            new PropertyMetadata(default(string), OnCaptionChanged));

        /// <summary>
        /// Caption text (alternative name).
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty ContentTextProperty = DependencyProperty.Register(
            "ContentText",
            typeof(string),
            typeof(LabelControl),
            new PropertyMetadata(default(string), OnCaptionChanged));

        /// <summary>
        /// Caption text (alternative name).
        /// </summary>
        public string ContentText
        {
            get { return (string)GetValue(ContentTextProperty); }
            set { SetValue(ContentTextProperty, value); }
        }

        public static readonly DependencyProperty DisplayNameProperty = DependencyProperty.Register(
            "DisplayName",
            typeof(string),
            typeof(LabelControl),
            new PropertyMetadata(default(string), OnCaptionChanged));

        /// <summary>
        /// Caption text set from code.
        /// </summary>
        public string DisplayName
        {
            get { return (string)GetValue(DisplayNameProperty); }
            set { SetValue(DisplayNameProperty, value); }
        }

        public static readonly DependencyProperty ScopeProperty = DependencyProperty.Register(
            "Scope",
            typeof(string),
            typeof(LabelControl),
            new PropertyMetadata(default(string)));

        /// <summary>
        /// Group the label belongs to, for shared sizing.
        /// </summary>
        public string Scope
        {
            get { return (string)GetValue(ScopeProperty); }
            set { SetValue(ScopeProperty, value); }
        }

        public static readonly DependencyProperty IsMandatoryProperty = DependencyProperty.Register(
            "IsMandatory",
            typeof(bool),
            typeof(LabelControl),
            new PropertyMetadata(false));

        /// <summary>
        /// Marks the field as mandatory.
        /// </summary>
        public bool IsMandatory
        {
            get { return (bool)GetValue(IsMandatoryProperty); }
            set { SetValue(IsMandatoryProperty, value); }
        }

        public static readonly DependencyProperty TextWrappingProperty = DependencyProperty.Register(
            "TextWrapping",
            typeof(TextWrapping),
            typeof(LabelControl),
            new PropertyMetadata(TextWrapping.NoWrap));

        /// <summary>
        /// Wrapping of the caption.
        /// </summary>
        public TextWrapping TextWrapping
        {
            get { return (TextWrapping)GetValue(TextWrappingProperty); }
            set { SetValue(TextWrappingProperty, value); }
        }

        /// <summary>
        /// Caption has no callback of its own and is overwritten whenever one of the four caption
        /// sources changes, so a value set on it directly lasts only until then.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(
            "Caption",
            typeof(string),
            typeof(LabelControl),
            new PropertyMetadata(default(string)));

        /// <summary>
        /// The caption shown: the first of DisplayName, Label, Text and ContentText that is set.
        /// </summary>
        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        private static void OnCaptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (LabelControl)d;
            // Priority is DisplayName, Label, Text, then ContentText: with Label "Name" and
            // DisplayName "Crew name" the caption is "Crew name", and setting DisplayName back to
            // empty gives "Name".
            control.Caption = FirstSet(control.DisplayName, control.Label, control.Text, control.ContentText);
        }

        private static string FirstSet(params string[] values)
        {
            foreach (string value in values)
            {
                // An empty string counts as unset but whitespace does not, so a DisplayName of a
                // single space hides the other three.
                if (!string.IsNullOrEmpty(value))
                {
                    return value;
                }
            }

            // When all four are null or empty, Caption becomes null.
            return null;
        }
    }
}
