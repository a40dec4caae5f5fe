// Stand-in for Patagames' PdfForms: the form-filling side of a loaded document, over the document's form fields.
namespace Patagames.Pdf.Net
{
    public class PdfForms
    {
        public PdfInteractiveForms InterForm { get; private set; }

        /// <summary>Ends editing of the focused field; the stand-in's viewer edits no fields, so values are always committed.</summary>
        public void ForceToKillFocus()
        {
        }

        internal void Attach(PdfSharp.Pdf.PdfDocument document)
        {
            InterForm = new PdfInteractiveForms(document);
        }
    }
}
