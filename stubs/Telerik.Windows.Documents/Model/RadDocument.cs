// Stand-in for Telerik's flow-document library: a flow document: paragraphs of formatted runs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.Documents.Model
{
    public class RadDocument
    {
        internal List<DocumentParagraph> Paragraphs { get; } = new List<DocumentParagraph>();

        /// <summary>The document's text, paragraphs separated by new lines.</summary>
        internal string GetPlainText()
        {
            return string.Join(Environment.NewLine, Paragraphs.Select(p => p.Text.Replace("\v", Environment.NewLine)));
        }

        /// <summary>A document with one paragraph per line of the text.</summary>
        internal static RadDocument FromPlainText(string text)
        {
            var document = new RadDocument();
            var lines = (text ?? string.Empty).Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            foreach (var line in lines)
            {
                var paragraph = new DocumentParagraph();
                if (line.Length > 0)
                {
                    paragraph.Runs.Add(new DocumentRun { Text = line });
                }

                document.Paragraphs.Add(paragraph);
            }

            return document;
        }
    }
}
