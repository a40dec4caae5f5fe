/*
 * Describes one MOC entry linked to a work planning job: category and type names, change name and
 * object, originator, request, proposed and estimated start dates, reference number, risk factor
 * and status.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class LinkedWorkPlanningMocResponse
    {
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public DateTime? EstimatedStartDate { get; set; }
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string NameOfChange { get; set; }
        [DataMember]
        public string ObjectOfChange { get; set; }
        [DataMember]
        public string Originator { get; set; }
        [DataMember]
        public DateTime? ProposedStartDate { get; set; }
        /// <summary>
        /// ReferenceNumber and RiskFactor are non-nullable int and read as 0 when omitted.
        /// </summary>
        [DataMember]
        public int ReferenceNumber { get; set; }
        /// <summary>
        /// RequestDate is a non-nullable DateTime, unlike the two start dates, so when omitted it
        /// deserializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime RequestDate { get; set; }
        [DataMember]
        public int RiskFactor { get; set; }
        [DataMember]
        public string RiskFactorDescription { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string TypeName { get; set; }
        [DataMember]
        public string VmaId { get; set; }
    }
}
