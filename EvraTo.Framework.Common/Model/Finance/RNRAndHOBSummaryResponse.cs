/*
 * Serializable summary row per customer. It holds RNR and HOB line counts, an error text, a
 * schedule date, a HOB cut-off date, and customer and company identifiers and names.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class RNRAndHOBSummaryResponse
    {
        [DataMember]
        public string HbsId { get; set; }
        [DataMember]
        public string CustomerCompanyId { get; set; }
        [DataMember]
        public string CustomerCoyId { get; set; }
        [DataMember]
        public string CustomerCmpName { get; set; }
        /// <summary>
        /// Both line counts are nullable, so a null count is distinct from zero lines.
        /// </summary>
        [DataMember]
        public int? RnrlineCount { get; set; }
        [DataMember]
        public int? HoblineCount { get; set; }
        [DataMember]
        public string Errors { get; set; }
        [DataMember]
        public DateTime? ScheduleDate { get; set; }
        [DataMember]
        public string CustomerType { get; set; }
        [DataMember]
        public DateTime? HOBCutOffDate { get; set; }
        /// <summary>
        /// bool?, so IsDefaultCustomer can also be null, not only true or false.
        /// </summary>
        [DataMember]
        public bool? IsDefaultCustomer { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
    }
}
