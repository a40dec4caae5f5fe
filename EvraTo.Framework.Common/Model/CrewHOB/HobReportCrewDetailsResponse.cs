/*
 * Crew row within a HOB report: vessel and rank ids with names, Pcn, the crew id and name parts,
 * Gender, DOB, sign-on and due-relief dates, an IncludeInReport flag and a list of validation
 * comments.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewHOB
{
    [DataContract]
    public class HobReportCrewDetailsResponse
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesName { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string Pcn { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string Gender { get; set; }
        /// <summary>
        /// DOB, SignOnDate and DueRelief are nullable, so missing dates stay null rather than
        /// becoming DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? DOB { get; set; }
        [DataMember]
        public bool IncludeInReport { get; set; }
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        [DataMember]
        public DateTime? DueRelief { get; set; }
        /// <summary>
        /// ValidationComments arrives null, not empty, when absent, so check it before iterating.
        /// </summary>
        [DataMember]
        public List<HobCrewValidationComment> ValidationComments { get; set; }
    }
}
