/*
 * Holds a day count for one payscale, keyed by PCD_ID, PSNCode and PSN_ID.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ZENNOZA
{
    [DataContract]
    public class CrewAllowanceTrackerPayscaleDays
    {
        /// <summary>
        /// PCD_Days is a non-nullable decimal: fractional values such as 2.5 fit, and an unset
        /// value reads 0.
        /// </summary>
        [DataMember]
        public decimal PCD_Days { get; set; }
        [DataMember]
        public string PCD_ID { get; set; }
        [DataMember]
        public string PSNCode { get; set; }
        [DataMember]
        public string PSN_ID { get; set; }
    }
}
