/*
 * Bundles a list of JSACrewDetail items with a job id, a bool option, and an optional
 * acknowledgment time and user id for one save request.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;

namespace EvraTo.Contracts.DTO.Request
{
    [DataContract]
    public class SaveJsaCrewDetailRequest
    {
        /// <summary>
        /// Null when the member is absent from the payload, so readers must check it before
        /// iterating.
        /// </summary>
        [DataMember]
        public List<JSACrewDetail> CrewDetails { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public DateTime? ResponsibilityUserAcknowledgedOn { get; set; }
        [DataMember]
        public string ResponsibilityUserCrwId { get; set; }
    }
}
