/*
 * Response that describes one inspection type, mixing nullable numbers and flags with plain
 * booleans and strings. Each property is a data member with no explicit Name, so the property name
 * is the wire name, and renaming one changes the contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionTypeDetailResponse
    {
        /// <summary>
        /// The lowercase "t" in InspectiontypeId is part of the wire name, which differs from the
        /// InspectionTypeId spelling used in other contracts.
        /// </summary>
        [DataMember]
        public string InspectiontypeId { get; set; }
        /// <summary>
        /// Being nullable, DefaultInterval separates "not supplied" (null) from a real interval of
        /// 0.
        /// </summary>
        [DataMember]
        public int? DefaultInterval { get; set; }
        [DataMember]
        public bool? IsInternalType { get; set; }
        [DataMember]
        public string InspectionType { get; set; }
        [DataMember]
        public bool ApplicableForOffice { get; set; }
        [DataMember]
        public bool ApplicableForShipStaff { get; set; }
        [DataMember]
        public bool ApplicableForThirdParty { get; set; }
        [DataMember]
        public bool HasMappedQuestions { get; set; }
        [DataMember]
        public string IalIdDefInterval { get; set; }
        /// <summary>
        /// VrpOther1 and VrpOther2 are nullable ints here but plain ints in
        /// InspectionTypeMaintainerDetail and InspectionTypeSearchResponse, so copying from this
        /// type into those needs a choice for null.
        /// </summary>
        [DataMember]
        public int? VrpOther1 { get; set; }
        [DataMember]
        public bool HasOverallSummary { get; set; }
        [DataMember]
        public bool? IsLocationRequired { get; set; }
        [DataMember]
        public bool IsNextDueDateEditable { get; set; }
        [DataMember]
        public bool IsRequiredNextDueDate { get; set; }
        /// <summary>
        /// VrpAbbr and VRP_Abbr are two separate members, because the names differ in case and
        /// underscore, and each travels independently.
        /// </summary>
        [DataMember]
        public string VrpAbbr { get; set; }
        [DataMember]
        public int? VrpOther2 { get; set; }
        [DataMember]
        public string VstAttributes { get; set; }
        [DataMember]
        public string IalIdInitialInterval { get; set; }
        [DataMember]
        public string VRP_Abbr { get; set; }
        [DataMember]
        public string VrpApplicableFor { get; set; }
        /// <summary>
        /// VrpOther3 is a string while VrpOther1 and VrpOther2 are numbers.
        /// </summary>
        [DataMember]
        public string VrpOther3 { get; set; }
        [DataMember]
        public int? VrpType2 { get; set; }
        [DataMember]
        public string VrpType3 { get; set; }
        [DataMember]
        public int? InitialInterval { get; set; }
        [DataMember]
        public int? SortOrder { get; set; }
    }
}
