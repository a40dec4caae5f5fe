/*
 * Download result carrying the document content as a stream, its identifier, a MIME type string
 * and a success flag.
 */
using System.IO;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Document
{
    [DataContract]
    public class ShipSureDocumentDownloadResponse
    {
        [DataMember]
        public Stream ByteStream { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string Mimetypestring { get; set; }
        [DataMember]
        public bool OperationSuccess { get; set; }
    }
}
