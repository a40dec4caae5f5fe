// Stand-in for Spire.PDF's PdfEncryptionKeySize: the strength of a document's encryption.
namespace Spire.Pdf.Security
{
    public enum PdfEncryptionKeySize
    {
        Key40Bit,
        Key128Bit,
        Key256Bit
    }
}
