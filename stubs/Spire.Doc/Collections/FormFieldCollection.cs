// Stand-in for Spire.Doc's form field collection: the form fields of a section's body, in document order.
using System.Collections;
using System.Collections.Generic;
using Spire.Doc.Fields;

namespace Spire.Doc.Collections
{
    public class FormFieldCollection : IEnumerable<FormField>
    {
        private readonly List<FormField> _fields;

        internal FormFieldCollection(List<FormField> fields)
        {
            _fields = fields;
        }

        public int Count
        {
            get { return _fields.Count; }
        }

        public IEnumerator<FormField> GetEnumerator()
        {
            return _fields.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
