// Stand-in for Patagames' SaveFlags: how a document is written; the tree always writes it whole.
namespace Patagames.Pdf.Enums
{
    public enum SaveFlags
    {
        Incremental = 1,
        NoIncremental = 2
    }
}
