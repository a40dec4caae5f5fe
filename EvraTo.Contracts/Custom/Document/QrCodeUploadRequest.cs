/*
 * Upload request carrying raw bytes with their size, a MIME type string, a QR type, a title, an
 * identifier and a vessel id.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Contracts.Custom.Document
{
    [DataContract]
    public class QrCodeUploadRequest
    {
        [DataMember]
        public byte[] ByteStream { get; set; }
        /// <summary>
        /// FileSize is sent separately from ByteStream, and nothing in this type ties it to the
        /// array's length.
        /// </summary>
        [DataMember]
        public int FileSize { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string Mimetypestring { get; set; }
        [DataMember]
        public QrCodeType QrType { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
