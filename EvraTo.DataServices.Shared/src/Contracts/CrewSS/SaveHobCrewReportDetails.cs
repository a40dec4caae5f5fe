/*
 * Carries one crew member's row for saving a report: identity, names, rank, vessel and key dates,
 * plus attached comments. HrpId has the same name as the member in CrewHobCrewReportRequest.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.CrewSS
{
    [DataContract]
    public class SaveHobCrewReportDetails
    {
        /// <summary>
        /// Each HobCrewDataComment has its own active flag. Both a null list and an empty list can
        /// be sent.
        /// </summary>
        [DataMember]
        public List<HobCrewDataComment> HobCrewDataComments { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string CrwPid { get; set; }
        /// <summary>
        /// DOB, DueRelief and SignOnDate are nullable, so an unknown date is sent as null instead
        /// of DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? DOB { get; set; }
        [DataMember]
        public DateTime? DueRelief { get; set; }
        [DataMember]
        public string Gender { get; set; }
        [DataMember]
        public string HcsId { get; set; }
        [DataMember]
        public string HdsId { get; set; }
        [DataMember]
        public string HrpId { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
