/*
 * Names an EnhId and an IsSummaryView flag that is false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselENVMAN
{
    [DataContract]
    public class GetBallastingCleaningFuelTankDetailRequest
    {
        [DataMember]
        public string EnhId { get; set; }
        [DataMember]
        public bool IsSummaryView { get; set; }
    }
}
