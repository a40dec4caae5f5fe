// Stand-in for Telerik's flow-document library: the rich text box, a WPF RichTextBox that shows and edits the flow-document model.
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Proofing;
using Telerik.Windows.Documents.UI.Layers;

namespace Telerik.Windows.Controls
{
    public class RadRichTextBox : RichTextBox
    {
        public static readonly DependencyProperty IsSpellCheckingEnabledProperty =
            DependencyProperty.Register(nameof(IsSpellCheckingEnabled), typeof(bool), typeof(RadRichTextBox),
                new PropertyMetadata(false, (d, e) => SpellCheck.SetIsEnabled((RadRichTextBox)d, (bool)e.NewValue)));

        public static readonly DependencyProperty LayoutModeProperty =
            DependencyProperty.Register(nameof(LayoutMode), typeof(DocumentLayoutMode), typeof(RadRichTextBox), new PropertyMetadata(DocumentLayoutMode.Paged));

        public RadRichTextBox()
        {
            Commands = new RichTextBoxCommands(this);
        }

        public bool IsSpellCheckingEnabled
        {
            get => (bool)GetValue(IsSpellCheckingEnabledProperty);
            set => SetValue(IsSpellCheckingEnabledProperty, value);
        }

        public DocumentLayoutMode LayoutMode
        {
            get => (DocumentLayoutMode)GetValue(LayoutModeProperty);
            set => SetValue(LayoutModeProperty, value);
        }

        /// <summary>The content as the document model; setting it replaces what the box shows.</summary>
        public new RadDocument Document
        {
            get => FlowDocumentConverter.FromFlowDocument(base.Document);
            set => base.Document = FlowDocumentConverter.ToFlowDocument(value ?? new RadDocument());
        }

        /// <summary>The formatting commands that toolbars bind to (through the Commands path).</summary>
        public RichTextBoxCommands Commands { get; }

        public ISpellChecker SpellChecker { get; set; } = new DocumentSpellChecker();

        public IUILayersBuilder UILayersBuilder { get; set; } = new UILayersBuilder();
    }
}
