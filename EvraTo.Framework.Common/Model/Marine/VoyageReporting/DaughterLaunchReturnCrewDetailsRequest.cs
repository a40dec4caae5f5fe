/*
 * One crew entry attached to a daughter craft launch or return, linked by PdlId. It carries ship's
 * crew fields (id, name parts, rank, department) and third-party fields (company, identity number,
 * name, position) side by side, and nothing here says which set is filled.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class DaughterLaunchReturnCrewDetailsRequest
    {
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewIdTp { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        /// <summary>
        /// CrewName sits beside the separate name parts, and nothing here builds one from the
        /// others.
        /// </summary>
        [DataMember]
        public string CrewName { get; set; }
        /// <summary>
        /// The casing is CrewSurName here but CrewSurname in DaughterCraftLaunchReturnLogResponse.
        /// With no DataMember Name set, the wire names differ too.
        /// </summary>
        [DataMember]
        public string CrewSurName { get; set; }
        [DataMember]
        public string CrewTypeId { get; set; }
        [DataMember]
        public string DaughterVesselId { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        /// <summary>
        /// A plain bool, so it reads as false when omitted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Each crew row carries both the mother and the daughter vessel ids.
        /// </summary>
        [DataMember]
        public string MotherVesselId { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string PdcId { get; set; }
        [DataMember]
        public string PdlId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string ThirdPartyCompany { get; set; }
        [DataMember]
        public string ThirdPartyIdentityNo { get; set; }
        [DataMember]
        public string ThirdPartyName { get; set; }
        [DataMember]
        public string ThirdPartyPosition { get; set; }
    }
}
