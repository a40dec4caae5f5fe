/*
 * Carries one risk-assessment work activity as a data contract. Its Interval is a plain int that
 * reads back as 0 when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class WorkActivityDetail
    {
        [DataMember]
        public string ActivityDescription { get; set; }
        [DataMember]
        public string ActivityId { get; set; }
        [DataMember]
        public int Interval { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
    }
}
