using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.FormatProviders.OpenXml.Docx;
using Telerik.Windows.Documents.FormatProviders.Txt;

namespace EvraTo.Framework.Common.Helpers
{
    /// <summary>
    /// Sets up the rich-text editors of the application.
    /// </summary>
    public static class RichTextBoxHelper
    {
        /// <summary>
        /// Registers the document format providers the editors use (HTML, plain text, Word) by hand
        /// instead of letting the editor discover them.
        /// </summary>
        public static void LoadWithoutMEF()
        {
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());
            DocumentFormatProvidersManager.RegisterFormatProvider(new TxtFormatProvider());
            DocumentFormatProvidersManager.RegisterFormatProvider(new DocxFormatProvider());
        }
    }
}
