// Stand-in for Spire.Doc's FileFormat: the format a document is saved in, as this tree asks for it.
namespace Spire.Doc
{
    public enum FileFormat
    {
        Docx,
        Docx2010,
        PDF
    }
}
