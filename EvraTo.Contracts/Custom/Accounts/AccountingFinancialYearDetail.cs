/*
 * Carries one financial-year record as a serializable data contract: start and end dates, AfyId,
 * an optional AfyPeriod, CoyId and the last-update stamp.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class AccountingFinancialYearDetail
    {
        /// <summary>
        /// Non-nullable, so an unset date is serialized as DateTime.MinValue rather than left out.
        /// </summary>
        [DataMember]
        public DateTime AfyStartDate { get; set; }
        [DataMember]
        public DateTime AfyEndDate { get; set; }
        [DataMember]
        public string AfyId { get; set; }
        [DataMember]
        public int? AfyPeriod { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string AfyUpdatedBy { get; set; }
        [DataMember]
        public DateTime AfyUpdatedOn { get; set; }
    }
}
