/*
 * Describes one JSA linked to a work planning job with its id, name, type, estimated start and
 * end, reference number, risk factor, status and update site.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class LinkedWorkPlanningJsaResponse
    {
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public DateTime? EstimatedEndDate { get; set; }
        [DataMember]
        public DateTime? EstimatedStartDate { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        /// <summary>
        /// RefNumber and RiskFactor are non-nullable int, so missing values deserialize as 0, which
        /// cannot be told apart from a real zero.
        /// </summary>
        [DataMember]
        public int RefNumber { get; set; }
        [DataMember]
        public int RiskFactor { get; set; }
        [DataMember]
        public string RiskFactorDescription { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string UpdatedSite { get; set; }
        [DataMember]
        public string VmaId { get; set; }
    }
}
