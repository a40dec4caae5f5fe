/*
 * Account request record holding the request id, account fields, notes, reject reason, status,
 * creation and update details, and chart header data, all as plain serializable properties. Codes
 * and their descriptions travel as separate string pairs such as AcrAcctype and AcrAcctypeDesc,
 * and nothing here keeps the two in step.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class AccountRequestMain
    {
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string AcrAcccurrType { get; set; }
        [DataMember]
        public string AcrAccdescription { get; set; }
        [DataMember]
        public string AcrAccposting { get; set; }
        [DataMember]
        public string AcrAcctype { get; set; }
        [DataMember]
        public string AcrCurId { get; set; }
        [DataMember]
        public string AcrId { get; set; }
        [DataMember]
        public string AcrNotes { get; set; }
        [DataMember]
        public string AcrRejectReason { get; set; }
        [DataMember]
        public string ArsId { get; set; }
        [DataMember]
        public string ChartHeaderId { get; set; }
        /// <summary>
        /// Nullable DateTime, so a request without a creation or update time is null rather than
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? AcrCreatedOn { get; set; }
        [DataMember]
        public string AcrCreatedBy { get; set; }
        [DataMember]
        public string AcrAcctypeDesc { get; set; }
        [DataMember]
        public string AcrAccpostingDesc { get; set; }
        [DataMember]
        public string AcrAcccurrTypeDesc { get; set; }
        /// <summary>
        /// Kept exactly as spelled, because it is the serialized member name.
        /// </summary>
        [DataMember]
        public string AccountRequestStatuArsStatus { get; set; }
        [DataMember]
        public DateTime? AcrUpdatedOn { get; set; }
        [DataMember]
        public string ChartHeaderDesc { get; set; }
        [DataMember]
        public string ChartHeaderCoyType { get; set; }
        [DataMember]
        public string ChartHeaderChartType { get; set; }
    }
}
