// Stand-in for Patagames' PdfInteractiveForms: the document's form, listing its terminal fields by full name (read from the PDFsharp object tree).
using System.Collections.Generic;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;

namespace Patagames.Pdf.Net
{
    public class PdfInteractiveForms
    {
        private const string AcroFormKey = "/AcroForm";
        private readonly List<PdfField> _fields = new List<PdfField>();

        internal PdfInteractiveForms(PdfSharp.Pdf.PdfDocument document)
        {
            PdfDictionary form = Resolve(document.Internals.Catalog.Elements[AcroFormKey]) as PdfDictionary;
            if (form != null)
            {
                AddFields(Resolve(form.Elements["/Fields"]) as PdfArray, null);
            }
        }

        public IReadOnlyList<PdfField> Fields
        {
            get { return _fields; }
        }

        internal static PdfItem Resolve(PdfItem item)
        {
            PdfReference reference = item as PdfReference;
            return reference != null ? reference.Value : item;
        }

        // Fields are read from their dictionaries rather than PDFsharp's field classes, which need fonts to be set up.
        private void AddFields(PdfArray fields, string parentName)
        {
            if (fields == null)
            {
                return;
            }

            foreach (PdfItem item in fields.Elements)
            {
                PdfDictionary field = Resolve(item) as PdfDictionary;
                if (field == null)
                {
                    continue;
                }

                string name = field.Elements.GetString("/T");
                string fullName = string.IsNullOrEmpty(name)
                    ? parentName
                    : string.IsNullOrEmpty(parentName) ? name : parentName + "." + name;
                PdfArray kids = Resolve(field.Elements["/Kids"]) as PdfArray;
                if (HasNamedKids(kids))
                {
                    AddFields(kids, fullName);
                }
                else if (!string.IsNullOrEmpty(fullName))
                {
                    _fields.Add(new PdfField(field, fullName));
                }
            }
        }

        private static bool HasNamedKids(PdfArray kids)
        {
            if (kids == null)
            {
                return false;
            }

            foreach (PdfItem kid in kids.Elements)
            {
                PdfDictionary dictionary = Resolve(kid) as PdfDictionary;
                if (dictionary != null && !string.IsNullOrEmpty(dictionary.Elements.GetString("/T")))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
