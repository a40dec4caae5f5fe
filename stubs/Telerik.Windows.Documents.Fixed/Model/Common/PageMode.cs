// Stand-in for Telerik's fixed-document library: how a PDF asks to be opened (which side panel shows).
namespace Telerik.Windows.Documents.Fixed.Model.Common
{
    public enum PageMode
    {
        UseNone,
        UseOutlines,
        UseThumbs,
        FullScreen,
        UseOC,
        UseAttachments
    }
}
