/*
 * Holds a DirId, a Description and an int SciId, which is zero when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class InvoiceDisputeReasonDetail
    {
        [DataMember]
        public string DirId { get; set; }
        [DataMember]
        public int SciId { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}
