/*
 * Carries one contract-value entry as a data contract: an amount, a year, period text, from and to
 * dates, ids and a delete flag. Only the [DataMember] properties are serialized.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class VesselContractValueDetails
    {
        [DataMember]
        public decimal? VpvAmount { get; set; }
        [DataMember]
        public string VpvId { get; set; }
        [DataMember]
        public int? VpvYear { get; set; }
        [DataMember]
        public DateTime? VpvToDate { get; set; }
        [DataMember]
        public string ContractValuePeriod { get; set; }
        [DataMember]
        public bool? IsVpvDelete { get; set; }
        /// <summary>
        /// Unlike VpvToDate, this DateTime is not nullable, so it can never be null and holds
        /// DateTime.MinValue when unset.
        /// </summary>
        [DataMember]
        public DateTime VpvFromDate { get; set; }
        [DataMember]
        public string VpvCoyId { get; set; }
        [DataMember]
        public string VpvOrderNo { get; set; }
    }
}
