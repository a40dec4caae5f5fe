/*
 * Returns one Torvalix job row: its type, port, joining date, reference number and risk factor,
 * and its status as text, id, short code and color, plus the list of approver entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeSafetyAnalysis
{
    [DataContract]
    public class TorvalixJobDetailResponse
    {
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public DateTime? JoiningDate { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public int RefNumber { get; set; }
        [DataMember]
        public string RiskColorCode { get; set; }
        /// <summary>
        /// Plain int, so an unset risk factor arrives as 0.
        /// </summary>
        [DataMember]
        public int RiskFactor { get; set; }
        [DataMember]
        public string RiskFactorDescription { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusColorCode { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string UpdatedSite { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// Each entry is a TorvalixJobApproverDetails, which repeats many of these job fields per
        /// approver; an omitted list deserializes as null.
        /// </summary>
        [DataMember]
        public List<TorvalixJobApproverDetails> JobApprovers { get; set; }
    }
}
