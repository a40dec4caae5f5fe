// Stand-in for Spire.PDF's FileFormat: the format a document is saved in; the tree saves PDF only.
namespace Spire.Pdf
{
    public enum FileFormat
    {
        PDF
    }
}
