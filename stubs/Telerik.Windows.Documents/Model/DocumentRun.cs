// Stand-in for Telerik's flow-document library: a run of text with one character format (internal model).
namespace Telerik.Windows.Documents.Model
{
    internal sealed class DocumentRun
    {
        public string Text { get; set; } = string.Empty;

        public bool IsBold { get; set; }

        public bool IsItalic { get; set; }

        public bool IsUnderlined { get; set; }

        public string FontFamily { get; set; }

        /// <summary>Font size in device-independent pixels, or null for the default.</summary>
        public double? FontSize { get; set; }

        /// <summary>The text colour as 0xAARRGGBB, or null for the default.</summary>
        public uint? ForeColor { get; set; }

        public DocumentRun CloneFormat(string text)
        {
            var copy = (DocumentRun)MemberwiseClone();
            copy.Text = text;
            return copy;
        }
    }
}
