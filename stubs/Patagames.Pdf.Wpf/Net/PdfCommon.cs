// Stand-in for Patagames' PdfCommon: the library's start-up call; the stand-in needs no engine, so the call does nothing.
namespace Patagames.Pdf.Net
{
    public static class PdfCommon
    {
        public static void Initialize(string licenseKey, string libraryPath, string resourcePath)
        {
        }
    }
}
