// Stand-in for Telerik's HTML format provider: reads HTML into the document model: block tags make paragraphs, inline tags and styles make run formats.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    internal static class HtmlReader
    {
        private static readonly Regex _tokens = new Regex(@"<!--.*?-->|<!\[CDATA\[.*?\]\]>|<![^>]*>|<\?[^>]*>|<(/?)([a-zA-Z][a-zA-Z0-9:]*)((?:[^>""']|""[^""]*""|'[^']*')*)>|([^<]+|<)", RegexOptions.Singleline | RegexOptions.Compiled);
        private static readonly Regex _styleAttribute = new Regex(@"\bstyle\s*=\s*(?:""([^""]*)""|'([^']*)')", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex _alignAttribute = new Regex(@"\balign\s*=\s*[""']?([a-zA-Z]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex _colorAttribute = new Regex(@"\bcolor\s*=\s*[""']?([#a-zA-Z0-9]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex _faceAttribute = new Regex(@"\bface\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly HashSet<string> _blockTags = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "p", "div", "h1", "h2", "h3", "h4", "h5", "h6", "li", "tr", "blockquote", "pre", "table", "ul", "ol", "body", "section", "article", "header", "footer"
        };

        private static readonly Dictionary<string, string> _namedColors = new Dictionary<string, string>
        {
            ["black"] = "#000000", ["white"] = "#ffffff", ["red"] = "#ff0000", ["lime"] = "#00ff00", ["green"] = "#008000",
            ["blue"] = "#0000ff", ["yellow"] = "#ffff00", ["aqua"] = "#00ffff", ["fuchsia"] = "#ff00ff", ["silver"] = "#c0c0c0",
            ["gray"] = "#808080", ["grey"] = "#808080", ["maroon"] = "#800000", ["olive"] = "#808000", ["purple"] = "#800080",
            ["teal"] = "#008080", ["navy"] = "#000080", ["orange"] = "#ffa500"
        };

        private static readonly HashSet<string> _skippedTags = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "script", "style", "head", "title" };

        public static RadDocument Read(string html)
        {
            var document = new RadDocument();
            var state = new ReaderState(document);
            if (string.IsNullOrEmpty(html))
            {
                return document;
            }

            var formats = new Stack<Frame>();
            formats.Push(new Frame("#root", new DocumentRun()));
            var lists = new Stack<DocumentListType>();
            string skipping = null;

            foreach (Match token in _tokens.Matches(html))
            {
                var tagName = token.Groups[2].Value;
                if (skipping != null)
                {
                    if (token.Groups[1].Value == "/" && string.Equals(tagName, skipping, StringComparison.OrdinalIgnoreCase))
                    {
                        skipping = null;
                    }

                    continue;
                }

                if (token.Groups[4].Success)
                {
                    state.AddText(WebUtility.HtmlDecode(token.Groups[4].Value), formats.Peek().Run);
                    continue;
                }

                if (tagName.Length == 0)
                {
                    continue;
                }

                var attributes = token.Groups[3].Value;
                var closing = token.Groups[1].Value == "/";
                var selfClosing = attributes.TrimEnd().EndsWith("/", StringComparison.Ordinal);
                var name = tagName.ToLowerInvariant();

                if (!closing && _skippedTags.Contains(name))
                {
                    if (!selfClosing)
                    {
                        skipping = name;
                    }

                    continue;
                }

                if (name == "br")
                {
                    state.AddLineBreak(formats.Peek().Run);
                    continue;
                }

                if (closing)
                {
                    if (name == "ul" || name == "ol")
                    {
                        if (lists.Count > 0)
                        {
                            lists.Pop();
                        }
                    }

                    if (_blockTags.Contains(name))
                    {
                        state.EndParagraph();
                    }

                    if (FindFrame(formats, name))
                    {
                        while (formats.Count > 1)
                        {
                            var frame = formats.Pop();
                            if (frame.Tag == name)
                            {
                                break;
                            }
                        }
                    }

                    continue;
                }

                if (name == "ul" || name == "ol")
                {
                    lists.Push(name == "ol" ? DocumentListType.Numbered : DocumentListType.Bulleted);
                }

                // Table cells add no structure in this stub, and their text joins the current
                // paragraph, while Telerik's HTML import builds a table from them.
                if (_blockTags.Contains(name) || name == "td" || name == "th")
                {
                    if (name != "td" && name != "th")
                    {
                        state.EndParagraph();
                    }

                    if (name == "li" || (name == "p" || name == "div" || name.StartsWith("h", StringComparison.Ordinal)))
                    {
                        state.StartParagraph(name == "li" && lists.Count > 0 ? lists.Peek() : DocumentListType.None);
                    }

                    ApplyParagraphStyle(state, attributes);
                }

                // An img tag adds nothing to the document here, while Telerik's HTML import turns
                // it into an inline image.
                if (selfClosing || name == "img" || name == "hr" || name == "input" || name == "meta" || name == "link")
                {
                    continue;
                }

                var run = formats.Peek().Run.CloneFormat(string.Empty);
                ApplyInlineFormat(name, attributes, run);
                formats.Push(new Frame(name, run));
            }

            state.EndParagraph();
            TrimEmptyEdges(document);
            return document;
        }

        private static bool FindFrame(Stack<Frame> frames, string tag)
        {
            foreach (var frame in frames)
            {
                if (frame.Tag == tag)
                {
                    return true;
                }
            }

            return false;
        }

        private static void TrimEmptyEdges(RadDocument document)
        {
            while (document.Paragraphs.Count > 0 && document.Paragraphs[document.Paragraphs.Count - 1].Runs.Count == 0 && document.Paragraphs.Count > 1)
            {
                document.Paragraphs.RemoveAt(document.Paragraphs.Count - 1);
            }
        }

        private static void ApplyInlineFormat(string name, string attributes, DocumentRun run)
        {
            switch (name)
            {
                case "b":
                case "strong":
                case "h1":
                case "h2":
                case "h3":
                case "h4":
                case "h5":
                case "h6":
                case "th":
                    run.IsBold = true;
                    break;
                case "i":
                case "em":
                    run.IsItalic = true;
                    break;
                case "u":
                case "ins":
                    run.IsUnderlined = true;
                    break;
                case "font":
                    var color = _colorAttribute.Match(attributes);
                    if (color.Success)
                    {
                        run.ForeColor = ParseColor(color.Groups[1].Value) ?? run.ForeColor;
                    }

                    var face = _faceAttribute.Match(attributes);
                    if (face.Success)
                    {
                        run.FontFamily = FirstFamily(face.Groups[1].Value + face.Groups[2].Value + face.Groups[3].Value);
                    }

                    break;
            }

            foreach (var declaration in StyleDeclarations(attributes))
            {
                var value = declaration.Value;
                switch (declaration.Key)
                {
                    case "font-weight":
                        run.IsBold = value == "bold" || value == "bolder" || (int.TryParse(value, out var weight) && weight >= 600);
                        break;
                    case "font-style":
                        run.IsItalic = value == "italic" || value == "oblique";
                        break;
                    case "text-decoration":
                    case "text-decoration-line":
                        run.IsUnderlined = value.Contains("underline");
                        break;
                    case "color":
                        run.ForeColor = ParseColor(value) ?? run.ForeColor;
                        break;
                    case "font-family":
                        run.FontFamily = FirstFamily(value);
                        break;
                    case "font-size":
                        run.FontSize = ParseLength(value) ?? run.FontSize;
                        break;
                }
            }
        }

        private static void ApplyParagraphStyle(ReaderState state, string attributes)
        {
            var paragraph = state.Current;
            if (paragraph == null)
            {
                return;
            }

            var align = _alignAttribute.Match(attributes);
            if (align.Success)
            {
                paragraph.Alignment = ParseAlignment(align.Groups[1].Value) ?? paragraph.Alignment;
            }

            foreach (var declaration in StyleDeclarations(attributes))
            {
                if (declaration.Key == "text-align")
                {
                    paragraph.Alignment = ParseAlignment(declaration.Value) ?? paragraph.Alignment;
                }
                else if (declaration.Key == "margin-left" || declaration.Key == "padding-left")
                {
                    paragraph.LeftIndent = ParseLength(declaration.Value) ?? paragraph.LeftIndent;
                }
            }
        }

        private static IEnumerable<KeyValuePair<string, string>> StyleDeclarations(string attributes)
        {
            var match = _styleAttribute.Match(attributes);
            if (!match.Success)
            {
                yield break;
            }

            var style = WebUtility.HtmlDecode(match.Groups[1].Value + match.Groups[2].Value);
            foreach (var part in style.Split(';'))
            {
                var colon = part.IndexOf(':');
                if (colon > 0)
                {
                    yield return new KeyValuePair<string, string>(part.Substring(0, colon).Trim().ToLowerInvariant(), part.Substring(colon + 1).Trim().ToLowerInvariant());
                }
            }
        }

        private static DocumentAlignment? ParseAlignment(string value)
        {
            switch (value.Trim().ToLowerInvariant())
            {
                case "left":
                case "start":
                    return DocumentAlignment.Left;
                case "center":
                    return DocumentAlignment.Center;
                case "right":
                case "end":
                    return DocumentAlignment.Right;
                case "justify":
                    return DocumentAlignment.Justify;
                default:
                    return null;
            }
        }

        /// <summary>A CSS length in device-independent pixels (px, pt, em relative to 16px, or a bare number).</summary>
        private static double? ParseLength(string value)
        {
            var match = Regex.Match(value ?? string.Empty, @"^\s*(-?[0-9]*\.?[0-9]+)\s*(px|pt|em|rem|%)?", RegexOptions.IgnoreCase);
            if (!match.Success || !double.TryParse(match.Groups[1].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
            {
                return null;
            }

            switch (match.Groups[2].Value.ToLowerInvariant())
            {
                case "pt":
                    return number * 96.0 / 72.0;
                case "em":
                case "rem":
                    return number * 16.0;
                case "%":
                    return number * 16.0 / 100.0;
                default:
                    return number;
            }
        }

        private static string FirstFamily(string value)
        {
            var first = (value ?? string.Empty).Split(',')[0].Trim().Trim('\'', '"');
            return first.Length == 0 ? null : CultureInfo.InvariantCulture.TextInfo.ToTitleCase(first);
        }

        /// <summary>A CSS colour (#rgb, #rrggbb, rgb(), or one of the basic names) as 0xAARRGGBB.</summary>
        private static uint? ParseColor(string value)
        {
            value = (value ?? string.Empty).Trim().ToLowerInvariant();
            var rgb = Regex.Match(value, @"^rgba?\(\s*(\d+)\s*,\s*(\d+)\s*,\s*(\d+)");
            if (rgb.Success)
            {
                return 0xFF000000u | (Channel(rgb.Groups[1].Value) << 16) | (Channel(rgb.Groups[2].Value) << 8) | Channel(rgb.Groups[3].Value);
            }

            if (_namedColors.TryGetValue(value, out var named))
            {
                value = named;
            }

            var hex = Regex.Match(value, "^#([0-9a-f]{3}|[0-9a-f]{6})$");
            if (!hex.Success)
            {
                return null;
            }

            var digits = hex.Groups[1].Value;
            if (digits.Length == 3)
            {
                digits = string.Concat(digits[0], digits[0], digits[1], digits[1], digits[2], digits[2]);
            }

            return 0xFF000000u | uint.Parse(digits, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

        private static uint Channel(string value)
        {
            return (uint)Math.Min(255, int.Parse(value, CultureInfo.InvariantCulture));
        }

        private sealed class Frame
        {
            public Frame(string tag, DocumentRun run)
            {
                Tag = tag;
                Run = run;
            }

            public string Tag { get; }

            public DocumentRun Run { get; }
        }

        /// <summary>Collects paragraphs; whitespace is collapsed as a browser does.</summary>
        private sealed class ReaderState
        {
            private readonly RadDocument _document;

            public ReaderState(RadDocument document)
            {
                _document = document;
            }

            public DocumentParagraph Current { get; private set; }

            public void StartParagraph(DocumentListType listType)
            {
                Current = new DocumentParagraph { ListType = listType };
                _document.Paragraphs.Add(Current);
            }

            public void EndParagraph()
            {
                if (Current != null && Current.Runs.Count > 0)
                {
                    var last = Current.Runs[Current.Runs.Count - 1];
                    last.Text = last.Text.TrimEnd(' ');
                }

                Current = null;
            }

            public void AddText(string text, DocumentRun format)
            {
                text = Regex.Replace(text.Replace('\u00A0', '\u0001'), @"\s+", " ").Replace('\u0001', '\u00A0');
                if (Current == null)
                {
                    if (text.Trim().Length == 0)
                    {
                        return;
                    }

                    StartParagraph(DocumentListType.None);
                }

                var atStart = Current.Runs.Count == 0 || Current.Runs[Current.Runs.Count - 1].Text.EndsWith(" ", StringComparison.Ordinal)
                    || Current.Runs[Current.Runs.Count - 1].Text.EndsWith("\v", StringComparison.Ordinal);
                if (atStart)
                {
                    text = text.TrimStart(' ');
                }

                if (text.Length > 0)
                {
                    Current.Runs.Add(format.CloneFormat(text));
                }
            }

            public void AddLineBreak(DocumentRun format)
            {
                if (Current == null)
                {
                    StartParagraph(DocumentListType.None);
                }

                Current.Runs.Add(format.CloneFormat("\v"));
            }
        }
    }
}
