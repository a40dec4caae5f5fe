// Stand-in for Telerik's HTML format provider: writes the document model as an HTML fragment.
using System.Globalization;
using System.Net;
using System.Text;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    internal static class HtmlWriter
    {
        public static string Write(RadDocument document)
        {
            var html = new StringBuilder();
            if (document == null)
            {
                return string.Empty;
            }

            var openList = DocumentListType.None;
            foreach (var paragraph in document.Paragraphs)
            {
                if (paragraph.ListType != openList)
                {
                    CloseList(html, openList);
                    openList = paragraph.ListType;
                    if (openList != DocumentListType.None)
                    {
                        html.Append(openList == DocumentListType.Numbered ? "<ol>" : "<ul>");
                    }
                }

                // Each paragraph becomes a bare p or li element with inline styles and no html or
                // head wrapper, while Telerik's provider by default writes a whole HTML document
                // and styles it with CSS classes.
                var tag = openList == DocumentListType.None ? "p" : "li";
                html.Append('<').Append(tag);
                var style = new StringBuilder();
                if (paragraph.Alignment != DocumentAlignment.Left)
                {
                    style.Append("text-align:").Append(paragraph.Alignment.ToString().ToLowerInvariant()).Append(';');
                }

                if (paragraph.LeftIndent > 0)
                {
                    style.Append("margin-left:").Append(paragraph.LeftIndent.ToString("0.##", CultureInfo.InvariantCulture)).Append("px;");
                }

                if (style.Length > 0)
                {
                    html.Append(" style=\"").Append(style).Append('"');
                }

                html.Append('>');
                foreach (var run in paragraph.Runs)
                {
                    WriteRun(html, run);
                }

                html.Append("</").Append(tag).Append('>');
            }

            CloseList(html, openList);
            return html.ToString();
        }

        private static void CloseList(StringBuilder html, DocumentListType listType)
        {
            if (listType != DocumentListType.None)
            {
                html.Append(listType == DocumentListType.Numbered ? "</ol>" : "</ul>");
            }
        }

        private static void WriteRun(StringBuilder html, DocumentRun run)
        {
            var text = WebUtility.HtmlEncode(run.Text).Replace("\v", "<br />");
            var style = new StringBuilder();
            if (!string.IsNullOrEmpty(run.FontFamily))
            {
                style.Append("font-family:'").Append(run.FontFamily.Replace("'", string.Empty)).Append("';");
            }

            if (run.FontSize != null)
            {
                style.Append("font-size:").Append(run.FontSize.Value.ToString("0.##", CultureInfo.InvariantCulture)).Append("px;");
            }

            if (run.ForeColor != null)
            {
                style.Append("color:#").Append((run.ForeColor.Value & 0xFFFFFF).ToString("X6")).Append(';');
            }

            if (run.IsBold)
            {
                style.Append("font-weight:bold;");
            }

            if (run.IsItalic)
            {
                style.Append("font-style:italic;");
            }

            if (run.IsUnderlined)
            {
                style.Append("text-decoration:underline;");
            }

            if (style.Length == 0)
            {
                html.Append(text);
            }
            else
            {
                html.Append("<span style=\"").Append(style).Append("\">").Append(text).Append("</span>");
            }
        }
    }
}
