/*
 * Describes one inspection type for lookup lists, with optional scheduling and display settings;
 * every nullable member, such as DefaultInterval, can arrive as null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class InspectionTypeLookup
    {
        [DataMember]
        public int? DefaultInterval { get; set; }
        [DataMember]
        public string InspectionType { get; set; }
        [DataMember]
        public string InspectiontypeId { get; set; }
        [DataMember]
        public bool? IsInternalType { get; set; }
        [DataMember]
        public string VrpAbbr { get; set; }
        [DataMember]
        public string VrpApplicableFor { get; set; }
        [DataMember]
        public bool? VrpNextDueDateEditable { get; set; }
        [DataMember]
        public int? VrpOther1 { get; set; }
        [DataMember]
        public int? VrpOther2 { get; set; }
        [DataMember]
        public string VrpOther3 { get; set; }
        [DataMember]
        public bool? VrpRequiredNextDueDate { get; set; }
        [DataMember]
        public int? VrpType2 { get; set; }
        [DataMember]
        public string VrpType3 { get; set; }
        /// <summary>
        /// VRP_Abbr and VrpAbbr are two independent members with distinct serialized names, so
        /// setting one leaves the other unchanged.
        /// </summary>
        [DataMember]
        public string VRP_Abbr { get; set; }
        /// <summary>
        /// HasMappedQuestions is a plain bool, so an omitted value reads as false rather than null.
        /// </summary>
        [DataMember]
        public bool HasMappedQuestions { get; set; }
    }
}
