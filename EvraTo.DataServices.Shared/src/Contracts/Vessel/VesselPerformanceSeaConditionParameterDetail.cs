/*
 * One sea condition parameter for a load point: name and id, a lookup value string and a nullable
 * numeric value, with an optional sort order.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselPerformanceSeaConditionParameterDetail
    {
        [DataMember]
        public string SeaConditionNameId { get; set; }
        [DataMember]
        public string SeaConditionLoadPointId { get; set; }
        [DataMember]
        public string SeaConditionLookupValue { get; set; }
        [DataMember]
        public decimal? SeaConditionValue { get; set; }
        /// <summary>
        /// The wire name follows this property's own spelling, so clients must match it exactly.
        /// </summary>
        [DataMember]
        public int? SeaConditionParamterSortOrder { get; set; }
        [DataMember]
        public string SeaConditionName { get; set; }
    }
}
