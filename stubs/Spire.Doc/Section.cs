// Stand-in for Spire.Doc's Section: one section of a Word document.
namespace Spire.Doc
{
    public class Section
    {
        internal Section(Body body)
        {
            Body = body;
        }

        public Body Body { get; }
    }
}
