/*
 * Serializable request for one job's approval: IsApprove carries the decision and Remark any
 * accompanying text.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselJSA
{
    [DataContract]
    public class ApproveJSARequest
    {
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public bool IsApprove { get; set; }
        [DataMember]
        public string Remark { get; set; }
    }
}
