// Stand-in for Spire.PDF's PdfPermissionsFlags: what a reader of an encrypted document may do.
using System;

namespace Spire.Pdf.Security
{
    [Flags]
    public enum PdfPermissionsFlags
    {
        Print = 4,
        EditContent = 8,
        CopyContent = 16,
        EditAnnotations = 32,
        FillFields = 256,
        AccessibilityCopyContent = 512,
        FullQualityPrint = 2048
    }
}
