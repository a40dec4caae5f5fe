// Stand-in for Patagames' PdfField: one form field with its full name and value, read and written through PDFsharp.
using PdfSharp.Pdf;

namespace Patagames.Pdf.Net
{
    public class PdfField
    {
        private const string ValueKey = "/V";

        private readonly PdfDictionary _field;

        internal PdfField(PdfDictionary field, string fullName)
        {
            _field = field;
            FullName = fullName;
        }

        public string FullName { get; }

        public string Value
        {
            get
            {
                // Only this field's own /V entry is read, so a value that PDF lets a field inherit
                // from its parent reads here as empty.
                PdfItem item = PdfInteractiveForms.Resolve(_field.Elements[ValueKey]);

                if (item == null)
                {
                    return string.Empty;
                }

                if (item is PdfString text)
                {
                    return text.Value;
                }

                if (item is PdfName name)
                {
                    return name.Value.TrimStart('/');
                }

                return item.ToString();
            }

            set
            {
                _field.Elements.SetString(ValueKey, value ?? string.Empty);
            }
        }
    }
}
