// Stand-in for Spire.PDF's PdfSecurity: sets a document's passwords, permissions and encryption through PDFsharp's security settings.
using PdfSharp.Pdf.Security;

namespace Spire.Pdf.Security
{
    public class PdfSecurity
    {
        private readonly PdfDocument _owner;

        internal PdfSecurity(PdfDocument owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Encrypts the document when it is next saved. An empty owner password keeps the password the document was
        /// opened with (<paramref name="originalOwnerPassword"/>) as the owner password. PDFsharp has no separate switch
        /// for accessibility copying, so AccessibilityCopyContent is not applied on its own.
        /// </summary>
        public void Encrypt(string userPassword, string ownerPassword, PdfPermissionsFlags permissions, PdfEncryptionKeySize keySize, string originalOwnerPassword)
        {
            PdfSecuritySettings settings = _owner.Document.SecuritySettings;
            settings.UserPassword = userPassword ?? string.Empty;
            settings.OwnerPassword = string.IsNullOrEmpty(ownerPassword) ? originalOwnerPassword ?? string.Empty : ownerPassword;
            settings.PermitPrint = permissions.HasFlag(PdfPermissionsFlags.Print);
            settings.PermitModifyDocument = permissions.HasFlag(PdfPermissionsFlags.EditContent);
            settings.PermitExtractContent = permissions.HasFlag(PdfPermissionsFlags.CopyContent);
            settings.PermitAnnotations = permissions.HasFlag(PdfPermissionsFlags.EditAnnotations);
            settings.PermitFormsFill = permissions.HasFlag(PdfPermissionsFlags.FillFields);
            settings.PermitFullQualityPrint = permissions.HasFlag(PdfPermissionsFlags.FullQualityPrint);

            PdfStandardSecurityHandler handler = _owner.Document.SecurityHandler;
            switch (keySize)
            {
                case PdfEncryptionKeySize.Key40Bit:
                    handler.SetEncryptionToV1();
                    break;
                case PdfEncryptionKeySize.Key128Bit:
                    handler.SetEncryptionToV2With128Bits();
                    break;
                default:
                    handler.SetEncryptionToV5();
                    break;
            }
        }
    }
}
