/*
 * Reports five safety measures for one fleet, each as an actual value with its minimum, maximum
 * and target. All are decimal?, so a missing figure arrives as null rather than 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class IncidentFleetSafety
    {
        [DataMember]
        public string FleetName { get; set; }
        [DataMember]
        public decimal? IncidentRatioMaxValue { get; set; }
        [DataMember]
        public decimal? IncidentRatioMinValue { get; set; }
        [DataMember]
        public decimal? IncidentRatioTargetValue { get; set; }
        [DataMember]
        public decimal? IncidentRatioValue { get; set; }
        /// <summary>
        /// The serialized names follow the property names exactly, including mixed casing such as
        /// LtifmaxValue and Ltifvalue; changing that casing changes the contract.
        /// </summary>
        [DataMember]
        public decimal? LtifmaxValue { get; set; }
        [DataMember]
        public decimal? LtifminValue { get; set; }
        [DataMember]
        public decimal? LtiftargetValue { get; set; }
        [DataMember]
        public decimal? Ltifvalue { get; set; }
        [DataMember]
        public decimal? NearMissPmmaxValue { get; set; }
        [DataMember]
        public decimal? NearMissPmminValue { get; set; }
        [DataMember]
        public decimal? NearMissPmtargetValue { get; set; }
        [DataMember]
        public decimal? NearMissPmvalue { get; set; }
        [DataMember]
        public decimal? TrcfmaxValue { get; set; }
        [DataMember]
        public decimal? TrcfminValue { get; set; }
        [DataMember]
        public decimal? TrcftargetValue { get; set; }
        [DataMember]
        public decimal? Trcfvalue { get; set; }
        /// <summary>
        /// In this group the target member is named UnsafeActsConditionsTargetValue, without the Pm
        /// part the other three members carry.
        /// </summary>
        [DataMember]
        public decimal? UnsafeActsConditionsPmmaxValue { get; set; }
        [DataMember]
        public decimal? UnsafeActsConditionsPmminValue { get; set; }
        [DataMember]
        public decimal? UnsafeActsConditionsPmvalue { get; set; }
        [DataMember]
        public decimal? UnsafeActsConditionsTargetValue { get; set; }
    }
}
