/*
 * Request carrying an int CloudStatus, a FileType string and an IndId; an unset status is sent as
 * zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class CloudStatusForInvoiceDocumentRequest
    {
        [DataMember]
        public int CloudStatus { get; set; }
        [DataMember]
        public string FileType { get; set; }
        [DataMember]
        public string IndId { get; set; }
    }
}
