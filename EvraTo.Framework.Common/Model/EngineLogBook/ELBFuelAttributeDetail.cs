/*
 * Holds one fuel consumption parameter value with its ids, names and flags as a data contract with
 * no logic.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.EngineLogBook
{
    [DataContract]
    public class ELBFuelAttributeDetail
    {
        [DataMember]
        public string ConsumptionId { get; set; }
        /// <summary>
        /// Nullable decimal, so a missing reading is null rather than 0.
        /// </summary>
        [DataMember]
        public decimal? ParameterValue { get; set; }
        [DataMember]
        public string FuelId { get; set; }
        [DataMember]
        public bool IsPreviousDayReading { get; set; }
        [DataMember]
        public string ConsumptionName { get; set; }
        [DataMember]
        public string EvpId { get; set; }
        [DataMember]
        public string ElbId { get; set; }
        [DataMember]
        public string EldId { get; set; }
        [DataMember]
        public string FuelName { get; set; }
        [DataMember]
        public bool IsAutoCalculated { get; set; }
        /// <summary>
        /// A string, so sorting on it orders by text, and "10" comes before "9".
        /// </summary>
        [DataMember]
        public string SortIndex { get; set; }
    }
}
