/*
 * Requests tank details for one vessel and discharge, with three independent boolean flags for
 * slop, ballast and fuel tanks, each false unless set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class BallastTankDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool IsSlopTank { get; set; }
        [DataMember]
        public string DischargeId { get; set; }
        [DataMember]
        public bool IsBallastTank { get; set; }
        [DataMember]
        public bool IsFuelTankRequired { get; set; }
    }
}
