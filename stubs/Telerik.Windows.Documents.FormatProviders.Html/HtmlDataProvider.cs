// Stand-in for Telerik's HTML format provider: the HTML data provider, which keeps an HTML string and a rich text box's content in step.
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    /// <summary>
    /// An invisible element: setting Html loads it into the rich text box, and edits in the box write the
    /// box's content back to Html as HTML (a TwoWay binding carries it on to the source). Attaching a box
    /// while Html is unset leaves the box's content as it is.
    /// </summary>
    public class HtmlDataProvider : FrameworkElement
    {
        public static readonly DependencyProperty HtmlProperty =
            DependencyProperty.Register(nameof(Html), typeof(string), typeof(HtmlDataProvider),
                new FrameworkPropertyMetadata(null, (d, e) => ((HtmlDataProvider)d).OnHtmlChanged()));

        public static readonly DependencyProperty RichTextBoxProperty =
            DependencyProperty.Register(nameof(RichTextBox), typeof(RadRichTextBox), typeof(HtmlDataProvider),
                new PropertyMetadata(null, (d, e) => ((HtmlDataProvider)d).OnRichTextBoxChanged((RadRichTextBox)e.OldValue, (RadRichTextBox)e.NewValue)));

        private readonly HtmlFormatProvider _provider = new HtmlFormatProvider();
        private bool _isSynchronizing;

        public HtmlDataProvider()
        {
            Visibility = Visibility.Collapsed;
        }

        public string Html
        {
            get => (string)GetValue(HtmlProperty);
            set => SetValue(HtmlProperty, value);
        }

        public RadRichTextBox RichTextBox
        {
            get => (RadRichTextBox)GetValue(RichTextBoxProperty);
            set => SetValue(RichTextBoxProperty, value);
        }

        private void OnRichTextBoxChanged(RadRichTextBox oldBox, RadRichTextBox newBox)
        {
            if (oldBox != null)
            {
                oldBox.TextChanged -= OnRichTextBoxTextChanged;
            }

            if (newBox != null)
            {
                newBox.TextChanged += OnRichTextBoxTextChanged;
                if (Html != null)
                {
                    OnHtmlChanged();
                }
            }
        }

        private void OnHtmlChanged()
        {
            var box = RichTextBox;
            if (_isSynchronizing || box == null)
            {
                return;
            }

            _isSynchronizing = true;
            try
            {
                box.Document = _provider.Import(Html ?? string.Empty);
            }
            finally
            {
                _isSynchronizing = false;
            }
        }

        private void OnRichTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            if (_isSynchronizing)
            {
                return;
            }

            _isSynchronizing = true;
            try
            {
                SetCurrentValue(HtmlProperty, _provider.Export(RichTextBox.Document));
            }
            finally
            {
                _isSynchronizing = false;
            }
        }
    }
}
