/*
 * Groups six optional decimal limits (vessel, office, three numbered levels and client) in one
 * data contract. A null limit means none was supplied, which differs from a limit of zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class VesselAndOfficeLimit
    {
        [DataMember]
        public decimal? VesselLimit { get; set; }
        [DataMember]
        public decimal? OfficeLimit { get; set; }
        [DataMember]
        public decimal? Level1Limit { get; set; }
        [DataMember]
        public decimal? Level2Limit { get; set; }
        [DataMember]
        public decimal? Level3Limit { get; set; }
        [DataMember]
        public decimal? ClientLimit { get; set; }
    }
}
