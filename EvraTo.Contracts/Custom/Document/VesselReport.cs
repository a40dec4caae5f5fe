/*
 * Report file returned as an in-memory byte array with its file name and MIME type string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Document
{
    [DataContract]
    public class VesselReport
    {
        [DataMember]
        public byte[] ByteStream { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string MimeTypeString { get; set; }
    }
}
