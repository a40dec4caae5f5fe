/*
 * Wraps a CertificateReceivedRequest item with a RefetchAfterSave flag. The flag is non-nullable
 * and defaults to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class ReceiveCertificateForOrderLineRequest
    {
        [DataMember]
        public CertificateReceivedRequest Item { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
