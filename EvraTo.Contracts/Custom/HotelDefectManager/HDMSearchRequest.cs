/*
 * Carries a search by VesselId, PassagerName and SuitId; each is serialized under its property
 * name, so renaming one changes the contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HDMSearchRequest
    {
        [DataMember]
        public string VesselId { get; set; }

        [DataMember]
        public string PassagerName { get; set; }

        [DataMember]
        public string SuitId { get; set; }
    }
}
