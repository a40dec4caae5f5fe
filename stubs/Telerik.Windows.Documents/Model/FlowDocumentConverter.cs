// Stand-in for Telerik's flow-document library: converts the document model to and from a WPF FlowDocument for display and editing.
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using WpfParagraph = System.Windows.Documents.Paragraph;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The library's rich text box keeps a RadDocument as its live content, but in this stub the
    /// box holds a WPF FlowDocument and RadDocument exists only through these conversions, so each
    /// read of the box's Document returns a fresh copy whose changes reach the box only when it is
    /// assigned back.
    /// </summary>
    internal static class FlowDocumentConverter
    {
        public static FlowDocument ToFlowDocument(RadDocument document)
        {
            var flow = new FlowDocument();
            if (document == null)
            {
                return flow;
            }

            List currentList = null;
            foreach (var paragraph in document.Paragraphs)
            {
                var target = new WpfParagraph { TextAlignment = (TextAlignment)paragraph.Alignment, Margin = new Thickness(paragraph.LeftIndent, 0, 0, 0) };
                foreach (var run in paragraph.Runs)
                {
                    target.Inlines.Add(ToRun(run));
                }

                if (paragraph.ListType == DocumentListType.None)
                {
                    currentList = null;
                    flow.Blocks.Add(target);
                    continue;
                }

                var marker = paragraph.ListType == DocumentListType.Numbered ? TextMarkerStyle.Decimal : TextMarkerStyle.Disc;
                if (currentList == null || currentList.MarkerStyle != marker)
                {
                    currentList = new List { MarkerStyle = marker };
                    flow.Blocks.Add(currentList);
                }

                currentList.ListItems.Add(new ListItem(target));
            }

            return flow;
        }

        public static RadDocument FromFlowDocument(FlowDocument flow)
        {
            var document = new RadDocument();
            if (flow != null)
            {
                AddBlocks(document, flow.Blocks, DocumentListType.None);
            }

            return document;
        }

        private static void AddBlocks(RadDocument document, BlockCollection blocks, DocumentListType listType)
        {
            foreach (var block in blocks)
            {
                switch (block)
                {
                    case WpfParagraph paragraph:
                        document.Paragraphs.Add(FromParagraph(paragraph, listType));
                        break;
                    case List list:
                        var type = list.MarkerStyle == TextMarkerStyle.Decimal || list.MarkerStyle == TextMarkerStyle.LowerLatin
                            || list.MarkerStyle == TextMarkerStyle.UpperLatin || list.MarkerStyle == TextMarkerStyle.LowerRoman
                            || list.MarkerStyle == TextMarkerStyle.UpperRoman ? DocumentListType.Numbered : DocumentListType.Bulleted;
                        foreach (var item in list.ListItems)
                        {
                            // Nested lists flatten into paragraphs of the inner list's kind,
                            // because this model keeps no list level.
                            AddBlocks(document, item.Blocks, type);
                        }

                        break;
                    case Section section:
                        AddBlocks(document, section.Blocks, listType);
                        break;
                    // Tables and any other block kinds this model has no form for come back as one
                    // unformatted paragraph of their text, whereas the library's own model keeps
                    // tables as tables.
                    default:
                        var text = new TextRange(block.ContentStart, block.ContentEnd).Text;
                        document.Paragraphs.Add(new DocumentParagraph { Runs = { new DocumentRun { Text = text } }, ListType = listType });
                        break;
                }
            }
        }

        private static DocumentParagraph FromParagraph(WpfParagraph paragraph, DocumentListType listType)
        {
            var result = new DocumentParagraph
            {
                Alignment = (DocumentAlignment)paragraph.TextAlignment,
                LeftIndent = paragraph.Margin.Left > 0 && !double.IsNaN(paragraph.Margin.Left) ? paragraph.Margin.Left : 0,
                ListType = listType
            };
            AddInlines(result, paragraph.Inlines);
            return result;
        }

        private static void AddInlines(DocumentParagraph paragraph, InlineCollection inlines)
        {
            foreach (var inline in inlines)
            {
                switch (inline)
                {
                    case Run run:
                        paragraph.Runs.Add(FromRun(run));
                        break;
                    case LineBreak _:
                        paragraph.Runs.Add(new DocumentRun { Text = "\v" });
                        break;
                    case Span span:
                        AddInlines(paragraph, span.Inlines);
                        break;
                }
            }
        }

        private static Run ToRun(DocumentRun run)
        {
            var target = new Run(run.Text.Replace('\v', '\n'));
            if (run.IsBold)
            {
                target.FontWeight = FontWeights.Bold;
            }

            if (run.IsItalic)
            {
                target.FontStyle = FontStyles.Italic;
            }

            if (run.IsUnderlined)
            {
                target.TextDecorations = TextDecorations.Underline;
            }

            if (!string.IsNullOrEmpty(run.FontFamily))
            {
                target.FontFamily = new FontFamily(run.FontFamily);
            }

            if (run.FontSize != null && run.FontSize > 0)
            {
                target.FontSize = run.FontSize.Value;
            }

            if (run.ForeColor != null)
            {
                var argb = run.ForeColor.Value;
                target.Foreground = new SolidColorBrush(Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb));
            }

            return target;
        }

        private static DocumentRun FromRun(Run run)
        {
            var result = new DocumentRun
            {
                Text = run.Text,
                IsBold = run.FontWeight.ToOpenTypeWeight() >= FontWeights.Bold.ToOpenTypeWeight(),
                IsItalic = run.FontStyle == FontStyles.Italic || run.FontStyle == FontStyles.Oblique,
                IsUnderlined = (run.TextDecorations ?? new TextDecorationCollection()).Any(d => d.Location == TextDecorationLocation.Underline)
            };

            if (run.ReadLocalValue(TextElement.FontFamilyProperty) != DependencyProperty.UnsetValue)
            {
                result.FontFamily = run.FontFamily.Source;
            }

            if (run.ReadLocalValue(TextElement.FontSizeProperty) != DependencyProperty.UnsetValue)
            {
                result.FontSize = run.FontSize;
            }

            if (run.ReadLocalValue(TextElement.ForegroundProperty) != DependencyProperty.UnsetValue && run.Foreground is SolidColorBrush brush)
            {
                result.ForeColor = ((uint)brush.Color.A << 24) | ((uint)brush.Color.R << 16) | ((uint)brush.Color.G << 8) | brush.Color.B;
            }

            return result;
        }
    }
}
