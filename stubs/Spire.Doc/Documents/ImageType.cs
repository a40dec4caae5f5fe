// Stand-in for Spire.Doc's ImageType: the kind of image a page is rendered to.
namespace Spire.Doc.Documents
{
    public enum ImageType
    {
        Bitmap,
        Metafile
    }
}
