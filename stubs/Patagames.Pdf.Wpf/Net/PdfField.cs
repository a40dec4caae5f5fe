// Stand-in for Patagames' PdfField: one form field with its full name and value, read and written through PDFsharp.
using PdfSharp.Pdf;
using PdfSharp.Pdf.AcroForms;
using PdfSharp.Pdf.Advanced;

namespace Patagames.Pdf.Net
{
    public class PdfField
    {
        private const string ValueKey = "/V";

        private readonly PdfAcroField _field;

        internal PdfField(PdfAcroField field, string fullName)
        {
            _field = field;
            FullName = fullName;
        }

        public string FullName { get; }

        public string Value
        {
            get
            {
                PdfItem item = _field.Elements[ValueKey];
                if (item is PdfReference reference)
                {
                    item = reference.Value;
                }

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
                // The value is stored without drawing the field; the form asks viewers to draw it (NeedAppearances).
                _field.Elements.SetString(ValueKey, value ?? string.Empty);
            }
        }
    }
}
