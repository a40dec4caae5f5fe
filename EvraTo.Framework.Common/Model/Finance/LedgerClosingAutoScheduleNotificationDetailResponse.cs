/*
 * One ledger closing notification detail: company id and name, a nullable period, a description
 * and an LceId.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class LedgerClosingAutoScheduleNotificationDetailResponse
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        /// <summary>
        /// The period is carried as a full DateTime, so any day or time part is kept as sent.
        /// </summary>
        [DataMember]
        public DateTime? Period { get; set; }
        [DataMember]
        public string LcaDescription { get; set; }
        [DataMember]
        public string LceId { get; set; }
    }
}
