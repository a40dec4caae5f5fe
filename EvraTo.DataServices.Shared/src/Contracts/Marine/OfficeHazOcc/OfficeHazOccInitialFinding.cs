/*
 * Records one finding for the record named by ImrId, with free-text Analysis and Risk. It has the
 * same shape as OfficeHazOccInvestigationFinding.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Marine.OfficeHazOcc
{
    [DataContract]
    public class OfficeHazOccInitialFinding
    {
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string Analysis { get; set; }
        [DataMember]
        public string Risk { get; set; }
    }
}
