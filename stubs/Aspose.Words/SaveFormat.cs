// Stand-in for Aspose.Words' SaveFormat: the format a document is saved in; the tree saves DOCX only.
namespace Aspose.Words
{
    public enum SaveFormat
    {
        Docx = 20
    }
}
