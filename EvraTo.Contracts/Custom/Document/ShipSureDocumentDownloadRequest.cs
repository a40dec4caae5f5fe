/*
 * Request naming, by identifier, the document to download.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Document
{
    [DataContract]
    public class ShipSureDocumentDownloadRequest
    {
        [DataMember]
        public string Identifier { get; set; }
    }
}
