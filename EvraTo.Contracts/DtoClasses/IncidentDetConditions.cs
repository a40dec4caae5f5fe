/*
 * Describes one condition entry linked to an incident through IncManDetConditionsImrId, with its
 * own id, parent, abbreviation, short and long descriptions, Order, deleted flag and an optional
 * value.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class IncidentDetConditions
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Parent { get; set; }
        [DataMember]
        public string StatusAnalysisId { get; set; }
        /// <summary>
        /// Value is nullable and stays null when unset, whereas Order is a plain int that reads as
        /// 0.
        /// </summary>
        [DataMember]
        public int? Value { get; set; }
        [DataMember]
        public string LongDescription { get; set; }
        [DataMember]
        public int Order { get; set; }
        [DataMember]
        public string Abbreviation { get; set; }
        [DataMember]
        public string Addit { get; set; }
        [DataMember]
        public bool Deleted { get; set; }
        [DataMember]
        public string Devision { get; set; }
        [DataMember]
        public string IncManDetConditionsIdcId { get; set; }
        [DataMember]
        public string IncManDetConditionsImrId { get; set; }
    }
}
