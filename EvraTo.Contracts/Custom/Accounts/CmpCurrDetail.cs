/*
 * Serializable record linking CurId with CmpId under CmcId, with the CmcDefault flag and
 * last-update audit fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class CmpCurrDetail
    {
        [DataMember]
        public string CurId { get; set; }
        /// <summary>
        /// Nullable, so null is a third state distinct from false.
        /// </summary>
        [DataMember]
        public bool? CmcDefault { get; set; }
        [DataMember]
        public string CmcId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public DateTime CmcUpdatedOn { get; set; }
        [DataMember]
        public string CmcUpdatedBy { get; set; }
    }
}
