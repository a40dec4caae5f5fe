/*
 * Shows one currency with its description, an optional rate and effective date, who created the
 * entry and when, and a daily-update flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class CurrencyPreview
    {
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public string CurDesc { get; set; }
        [DataMember]
        public decimal? Rate { get; set; }
        [DataMember]
        public DateTime? EffectiveDate { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        /// <summary>
        /// Being bool?, DailyUpdate can be true, false or unset.
        /// </summary>
        [DataMember]
        public bool? DailyUpdate { get; set; }
    }
}
