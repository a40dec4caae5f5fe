/*
 * Two nullable flags saying whether lube oil and fresh water types are required; null differs from
 * false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class LuboilAndFreshWaterType
    {
        [DataMember]
        public bool? IsLuboilTypeRequired { get; set; }
        [DataMember]
        public bool? IsFreshWaterTypeRequired { get; set; }
    }
}
