/*
 * Barcode generation request carrying raw bytes plus VesId and VivId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Requisition
{
    [DataContract]
    public class BarcodeGenerationRequest
    {
        /// <summary>
        /// In XML the byte array travels base64-encoded, and it is null if unset.
        /// </summary>
        [DataMember]
        public byte[] ByteStream { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VivId { get; set; }
    }
}
