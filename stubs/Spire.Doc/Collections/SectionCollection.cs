// Stand-in for Spire.Doc's section collection: the sections of a document by 0-based index.
using System.Collections;
using System.Collections.Generic;

namespace Spire.Doc.Collections
{
    public class SectionCollection : IEnumerable<Section>
    {
        private readonly List<Section> _sections;

        internal SectionCollection(List<Section> sections)
        {
            _sections = sections;
        }

        public int Count
        {
            get { return _sections.Count; }
        }

        public Section this[int index]
        {
            get { return _sections[index]; }
        }

        public IEnumerator<Section> GetEnumerator()
        {
            return _sections.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
