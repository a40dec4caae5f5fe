/*
 * Describes a management type with its id, name, sequence, elevated-access and generating-company
 * flags, and which client and technical details are mandatory.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class VesselManagementType
    {
        [DataMember]
        public string ManagementType { get; set; }
        [DataMember]
        public string ManagementTypeId { get; set; }
        [DataMember]
        public bool ApplicableForGeneratingCompany { get; set; }
        [DataMember]
        public bool NeedElevatedAccess { get; set; }
        [DataMember]
        public int? Sequence { get; set; }
        /// <summary>
        /// The three mandatory flags are bool? and may be null, unlike the two plain bool flags
        /// above.
        /// </summary>
        [DataMember]
        public bool? ClientDetailsMandatory { get; set; }
        [DataMember]
        public bool? TechOffMandatory { get; set; }
        [DataMember]
        public bool? TechFleetMandatory { get; set; }
    }
}
