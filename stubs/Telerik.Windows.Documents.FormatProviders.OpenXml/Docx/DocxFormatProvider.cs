// Stand-in for Telerik's .docx format provider: reads and writes .docx paragraphs and character formats with DocumentFormat.OpenXml.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders.OpenXml.Docx
{
    public class DocxFormatProvider : IDocumentFormatProvider
    {
        /// <summary>Device-independent pixels per half-point (w:sz is in half-points).</summary>
        private const double PixelsPerHalfPoint = 96.0 / 72.0 / 2.0;

        public string Name => "Docx";

        public IEnumerable<string> SupportedExtensions => new[] { ".docx" };

        public bool CanImport => true;

        public bool CanExport => true;

        /// <summary>Reads the body's paragraphs in order (table cells included) with their runs' formats.</summary>
        public RadDocument Import(Stream input)
        {
            if (input == null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            var document = new RadDocument();
            using (var word = WordprocessingDocument.Open(input, false))
            {
                var body = word.MainDocumentPart?.Document?.Body;
                if (body == null)
                {
                    return document;
                }

                // Each paragraph, including one inside a table cell, becomes a top-level
                // paragraph, so tables are flattened, while Telerik's DocxFormatProvider keeps
                // tables as tables.
                foreach (var paragraph in body.Descendants<Paragraph>())
                {
                    document.Paragraphs.Add(ReadParagraph(paragraph, word.MainDocumentPart));
                }
            }

            return document;
        }

        public void Export(RadDocument document, Stream output)
        {
            if (output == null)
            {
                throw new ArgumentNullException(nameof(output));
            }

            // Only paragraphs with their alignment, left indent and direct run formats are
            // written, with no numbering or styles, so list paragraphs lose their list, while
            // Telerik's export keeps lists.
            using (var word = WordprocessingDocument.Create(output, WordprocessingDocumentType.Document))
            {
                var main = word.AddMainDocumentPart();
                var body = new Body();
                foreach (var paragraph in document?.Paragraphs ?? new List<DocumentParagraph>())
                {
                    body.Append(WriteParagraph(paragraph));
                }

                main.Document = new Document(body);
                main.Document.Save();
            }
        }

        private static DocumentParagraph ReadParagraph(Paragraph paragraph, MainDocumentPart part)
        {
            var result = new DocumentParagraph();
            var properties = paragraph.ParagraphProperties;
            var justification = properties?.Justification?.Val;
            if (justification != null && justification.HasValue)
            {
                var value = justification.Value;
                result.Alignment = value == JustificationValues.Center ? DocumentAlignment.Center
                    : value == JustificationValues.Right || value == JustificationValues.End ? DocumentAlignment.Right
                    : value == JustificationValues.Both ? DocumentAlignment.Justify : DocumentAlignment.Left;
            }

            var indent = properties?.Indentation?.Left?.Value ?? properties?.Indentation?.Start?.Value;
            if (indent != null && double.TryParse(indent, NumberStyles.Any, CultureInfo.InvariantCulture, out var twips))
            {
                result.LeftIndent = twips / 15.0;
            }

            if (properties?.NumberingProperties != null)
            {
                result.ListType = IsNumbered(properties.NumberingProperties, part) ? DocumentListType.Numbered : DocumentListType.Bulleted;
            }

            foreach (var run in paragraph.Descendants<Run>())
            {
                var format = ReadFormat(run.RunProperties);
                foreach (var child in run.ChildElements)
                {
                    switch (child)
                    {
                        case Text text:
                            result.Runs.Add(format.CloneFormat(text.Text));
                            break;
                        case TabChar _:
                            result.Runs.Add(format.CloneFormat("\t"));
                            break;
                        case Break _:
                        case CarriageReturn _:
                            result.Runs.Add(format.CloneFormat("\v"));
                            break;
                    }
                }
            }

            return result;
        }

        private static bool IsNumbered(NumberingProperties numbering, MainDocumentPart part)
        {
            var numberId = numbering.NumberingId?.Val?.Value;
            var level = numbering.NumberingLevelReference?.Val?.Value ?? 0;
            var definitions = part.NumberingDefinitionsPart?.Numbering;
            if (numberId == null || definitions == null)
            {
                return false;
            }

            var instance = definitions.Elements<NumberingInstance>().FirstOrDefault(n => n.NumberID?.Value == numberId);
            var abstractId = instance?.AbstractNumId?.Val?.Value;
            var abstractNumbering = definitions.Elements<AbstractNum>().FirstOrDefault(a => a.AbstractNumberId?.Value == abstractId);
            var format = abstractNumbering?.Elements<Level>().FirstOrDefault(l => l.LevelIndex?.Value == level)?.NumberingFormat?.Val;
            return format != null && format.HasValue && format.Value != NumberFormatValues.Bullet;
        }

        /// <summary>
        /// Only direct run properties are read and paragraph or character styles are not resolved,
        /// so a bold that comes from a style reads as not bold here, while Telerik's import keeps
        /// style formatting.
        /// </summary>
        private static DocumentRun ReadFormat(RunProperties properties)
        {
            var run = new DocumentRun();
            if (properties == null)
            {
                return run;
            }

            run.IsBold = IsOn(properties.Bold);
            run.IsItalic = IsOn(properties.Italic);
            var underline = properties.Underline?.Val;
            run.IsUnderlined = properties.Underline != null && (underline == null || !underline.HasValue || underline.Value != UnderlineValues.None);
            run.FontFamily = properties.RunFonts?.Ascii?.Value;
            if (double.TryParse(properties.FontSize?.Val?.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out var halfPoints))
            {
                run.FontSize = halfPoints * PixelsPerHalfPoint;
            }

            var color = properties.Color?.Val?.Value;
            if (color != null && color.Length == 6 && uint.TryParse(color, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var rgb))
            {
                run.ForeColor = 0xFF000000u | rgb;
            }

            return run;
        }

        private static bool IsOn(OnOffType value)
        {
            return value != null && (value.Val == null || !value.Val.HasValue || value.Val.Value);
        }

        private static Paragraph WriteParagraph(DocumentParagraph paragraph)
        {
            var result = new Paragraph();
            var properties = new ParagraphProperties();
            if (paragraph.Alignment != DocumentAlignment.Left)
            {
                properties.Justification = new Justification
                {
                    Val = paragraph.Alignment == DocumentAlignment.Center ? JustificationValues.Center
                        : paragraph.Alignment == DocumentAlignment.Right ? JustificationValues.Right : JustificationValues.Both
                };
            }

            if (paragraph.LeftIndent > 0)
            {
                properties.Indentation = new Indentation { Left = ((int)(paragraph.LeftIndent * 15)).ToString(CultureInfo.InvariantCulture) };
            }

            if (properties.HasChildren)
            {
                result.Append(properties);
            }

            foreach (var run in paragraph.Runs)
            {
                var target = new Run();
                var format = new RunProperties();
                if (!string.IsNullOrEmpty(run.FontFamily))
                {
                    format.Append(new RunFonts { Ascii = run.FontFamily, HighAnsi = run.FontFamily });
                }

                if (run.IsBold)
                {
                    format.Append(new Bold());
                }

                if (run.IsItalic)
                {
                    format.Append(new Italic());
                }

                if (run.ForeColor != null)
                {
                    format.Append(new Color { Val = (run.ForeColor.Value & 0xFFFFFF).ToString("X6", CultureInfo.InvariantCulture) });
                }

                if (run.FontSize != null)
                {
                    format.Append(new FontSize { Val = Math.Round(run.FontSize.Value / PixelsPerHalfPoint).ToString(CultureInfo.InvariantCulture) });
                }

                if (run.IsUnderlined)
                {
                    format.Append(new Underline { Val = UnderlineValues.Single });
                }

                if (format.HasChildren)
                {
                    target.Append(format);
                }

                var parts = run.Text.Split('\v');
                for (var i = 0; i < parts.Length; i++)
                {
                    if (i > 0)
                    {
                        target.Append(new Break());
                    }

                    target.Append(new Text(parts[i]) { Space = SpaceProcessingModeValues.Preserve });
                }

                result.Append(target);
            }

            return result;
        }
    }
}
