// Stand-in for Spire.PDF's section collection: the document's sections; pages added later go to the last one.
using System.Collections.Generic;

namespace Spire.Pdf
{
    public class PdfSectionCollection
    {
        private readonly List<PdfSection> _sections = new List<PdfSection>();

        internal PdfSectionCollection()
        {
        }

        public int Count
        {
            get { return _sections.Count; }
        }

        public PdfSection Add()
        {
            var section = new PdfSection();
            _sections.Add(section);
            return section;
        }

        internal PdfSection Current
        {
            get { return _sections.Count == 0 ? Add() : _sections[_sections.Count - 1]; }
        }
    }
}
