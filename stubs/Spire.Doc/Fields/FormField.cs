// Stand-in for Spire.Doc's FormField: a legacy form field of a Word document, known by its name.
namespace Spire.Doc.Fields
{
    public class FormField
    {
        internal FormField(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
