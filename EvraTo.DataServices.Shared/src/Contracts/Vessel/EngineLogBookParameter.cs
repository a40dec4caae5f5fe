/*
 * One parameter reading in an engine log book: the value, ids tying it to the log book, detail,
 * component group, component, parameter and time slot, display names, unit, and the normal and
 * manufacturer limits.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class EngineLogBookParameter
    {
        /// <summary>
        /// A null value means no reading was sent, which differs from a reading of zero.
        /// </summary>
        [DataMember]
        public decimal? ParameterValue { get; set; }
        [DataMember]
        public string EngineLogBookParameterId { get; set; }
        [DataMember]
        public string ComponentGroupId { get; set; }
        [DataMember]
        public string ParameterId { get; set; }
        [DataMember]
        public string EngineLogBookId { get; set; }
        [DataMember]
        public bool IsPreviousDayReading { get; set; }
        [DataMember]
        public string EngineLogBookDetailId { get; set; }
        [DataMember]
        public bool IsAutoCalculated { get; set; }
        /// <summary>
        /// The limits are only carried. Nothing here checks ParameterValue against MinimumValue and
        /// MaximumValue or the manufacturer pair, so a value of 120 with a maximum of 100 passes
        /// through unchanged.
        /// </summary>
        [DataMember]
        public decimal? MaximumValue { get; set; }
        [DataMember]
        public decimal? MinimumValue { get; set; }
        [DataMember]
        public string ParameterName { get; set; }
        [DataMember]
        public string ComponentGroupName { get; set; }
        [DataMember]
        public string EngineLogBookDefaultRemarksId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string MeasurementUnit { get; set; }
        [DataMember]
        public decimal? ManufacturerMaximumValue { get; set; }
        [DataMember]
        public decimal? ManufacturerMinimumValue { get; set; }
        [DataMember]
        public string TimeSlotId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
    }
}
