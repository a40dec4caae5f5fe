/*
 * Request carrying a crew pool id and an integer CPLType, and CPLType reads 0 when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Reports
{
    [DataContract]
    public class OnBoardMissingChecklistDetailRequest
    {
        [DataMember]
        public int CPLType { get; set; }
        [DataMember]
        public string CrewPoolId { get; set; }
    }
}
