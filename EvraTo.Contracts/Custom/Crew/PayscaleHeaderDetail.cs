/*
 * Describes a pay scale header: id, code, currency, optional start and end dates, agreement,
 * whether wages exist for it, whether it is active, a vessel map id, a PCMId and the
 * IsCBAAvailable flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class PayscaleHeaderDetail
    {
        [DataMember]
        public string PayScaleHeaderId { get; set; }
        [DataMember]
        public string PayScaleHeaderCode { get; set; }
        [DataMember]
        public string CurrencyCode { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string Agreement { get; set; }
        /// <summary>
        /// The plain bools default to false, so a flag the sender omits is read as false.
        /// </summary>
        [DataMember]
        public bool IsWageExistsForPayscaleHeader { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string PayscaleHeaderVesselMapId { get; set; }
        [DataMember]
        public string PCMId { get; set; }
        [DataMember]
        public bool IsCBAAvailable { get; set; }
    }
}
