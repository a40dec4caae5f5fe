/*
 * Describes an allowance template header with pay scale, currency, date range and active flags,
 * serialized as a data contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayAllowanceTemplateHeader
    {
        [DataMember]
        public bool AllRanks { get; set; }
        [DataMember]
        public string AllowanceDescription { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string PayScaleId { get; set; }
        [DataMember]
        public string PayScaleName { get; set; }
        /// <summary>
        /// StartDate and EndDate are both nullable, so either end of the range may be open, and
        /// nothing here checks that StartDate precedes EndDate.
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string AllowanceHeaderId { get; set; }
        [DataMember]
        public string CurrencyDescription { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string Notes { get; set; }
    }
}
