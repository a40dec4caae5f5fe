/*
 * Returns one SEEMP header: vessel, period, next evaluation date, status as an SalIdStatus plus
 * short code and description, comment and reason text, originator and creator role, and a voyage
 * count. The period dates are required values, while NextEvaluationDate is nullable.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP
{
    [DataContract]
    public class SeempHeaderResponse
    {
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string SalIdStatus { get; set; }
        [DataMember]
        public string SphId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public DateTime? NextEvaluationDate { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string Originator { get; set; }
        /// <summary>
        /// Non-nullable int, so an absent reference number reads as 0.
        /// </summary>
        [DataMember]
        public int ReferenceNumber { get; set; }
        [DataMember]
        public string CreatorRoleIdentifier { get; set; }
        [DataMember]
        public int NoOfVoyages { get; set; }
        [DataMember]
        public string Reason { get; set; }
    }
}
