/*
 * Request data contract for finding action reopen details, keyed by a finding id, a MacId and a
 * vessel id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Data.Common
{
    [DataContract]
    public class FindingActionReopenDetailRequest
    {
        [DataMember]
        public string FindingId { get; set; }
        [DataMember]
        public string MacId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
