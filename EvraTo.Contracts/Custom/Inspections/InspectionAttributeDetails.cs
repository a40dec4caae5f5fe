/*
 * Data contract of one attribute record: two bool flags and nine string fields, all serialized
 * under their property names.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionAttributeDetails
    {
        /// <summary>
        /// BitValue and IndDeleted are plain bools, so a missing value arrives as false and there
        /// is no separate unknown state.
        /// </summary>
        [DataMember]
        public bool BitValue { get; set; }
        [DataMember]
        public bool IndDeleted { get; set; }
        [DataMember]
        public string IalParam1 { get; set; }
        [DataMember]
        public string IalId { get; set; }
        [DataMember]
        public string IalIdSourceType { get; set; }
        [DataMember]
        public string IndSourceId { get; set; }
        [DataMember]
        public string IndText { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VstId { get; set; }
        [DataMember]
        public string IalDescription { get; set; }
        [DataMember]
        public string IndId { get; set; }
    }
}
