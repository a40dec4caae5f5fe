// Stand-in for Telerik's fixed-document library: when a PDF's content is read.
namespace Telerik.Windows.Documents.Fixed.FormatProviders
{
    public enum ReadingMode
    {
        AllAtOnce,
        OnDemand
    }
}
