// Stand-in for Spire.Doc's Body: the content of a section, here its form fields.
using Spire.Doc.Collections;

namespace Spire.Doc
{
    public class Body
    {
        internal Body(FormFieldCollection formFields)
        {
            FormFields = formFields;
        }

        public FormFieldCollection FormFields { get; }
    }
}
