// Stand-in for Patagames' PdfInteractiveForms: the document's form, listing its terminal fields by full name (read through PDFsharp).
using System.Collections.Generic;
using PdfSharp.Pdf.AcroForms;

namespace Patagames.Pdf.Net
{
    public class PdfInteractiveForms
    {
        private readonly List<PdfField> _fields = new List<PdfField>();

        internal PdfInteractiveForms(PdfSharp.Pdf.PdfDocument document)
        {
            PdfAcroForm form = document.AcroForm;
            if (form != null)
            {
                AddFields(form.Fields, null);
            }
        }

        public IReadOnlyList<PdfField> Fields
        {
            get { return _fields; }
        }

        private void AddFields(PdfAcroField.PdfAcroFieldCollection fields, string parentName)
        {
            for (int i = 0; i < fields.Count; i++)
            {
                PdfAcroField field = fields[i];
                string fullName = string.IsNullOrEmpty(field.Name)
                    ? parentName
                    : string.IsNullOrEmpty(parentName) ? field.Name : parentName + "." + field.Name;
                if (HasNamedKids(field))
                {
                    AddFields(field.Fields, fullName);
                }
                else if (!string.IsNullOrEmpty(fullName))
                {
                    _fields.Add(new PdfField(field, fullName));
                }
            }
        }

        private static bool HasNamedKids(PdfAcroField field)
        {
            if (!field.HasKids)
            {
                return false;
            }

            PdfAcroField.PdfAcroFieldCollection kids = field.Fields;
            for (int i = 0; i < kids.Count; i++)
            {
                if (!string.IsNullOrEmpty(kids[i].Name))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
