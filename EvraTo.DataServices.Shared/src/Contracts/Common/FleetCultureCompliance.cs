/*
 * Reports four compliance measures for one fleet, each as a group of four decimals: the actual
 * value, a minimum, a maximum and a target. Every figure is decimal?, so a measure without data
 * can be sent as null rather than 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class FleetCultureCompliance
    {
        [DataMember]
        public string FleetName { get; set; }
        /// <summary>
        /// Member names go on the wire exactly as written, casing included, so a client must match
        /// names such as HseqvisitsMaxValue exactly.
        /// </summary>
        [DataMember]
        public decimal? HseqvisitsMaxValue { get; set; }
        [DataMember]
        public decimal? HseqvisitsValue { get; set; }
        [DataMember]
        public decimal? HseqvisitsMinValue { get; set; }
        [DataMember]
        public decimal? HseqvisitsTargetValue { get; set; }
        [DataMember]
        public decimal? QseauditMaxValue { get; set; }
        [DataMember]
        public decimal? QseauditMinValue { get; set; }
        [DataMember]
        public decimal? QseauditTargetValue { get; set; }
        [DataMember]
        public decimal? QseauditValue { get; set; }
        [DataMember]
        public decimal? SailingNavAuditsMaxValue { get; set; }
        [DataMember]
        public decimal? SailingNavAuditsMinValue { get; set; }
        [DataMember]
        public decimal? SailingNavAuditsTargetValue { get; set; }
        [DataMember]
        public decimal? SailingNavAuditsValue { get; set; }
        [DataMember]
        public decimal? TechnicalInspectionMaxValue { get; set; }
        [DataMember]
        public decimal? TechnicalInspectionMinValue { get; set; }
        [DataMember]
        public decimal? TechnicalInspectionTargetValue { get; set; }
        [DataMember]
        public decimal? TechnicalInspectionValue { get; set; }
    }
}
