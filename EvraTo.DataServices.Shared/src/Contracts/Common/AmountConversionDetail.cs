/*
 * Holds the figures of one currency conversion: source and target currency with their amounts, the
 * rate, the date and two identifier strings. It has no logic, so nothing here checks that the
 * amounts and the rate agree.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    public class AmountConversionDetail
    {
        [DataMember]
        public DateTime ConversionDate { get; set; }
        [DataMember]
        public string FromCurrency { get; set; }
        [DataMember]
        public decimal FromCurrencyAmount { get; set; }
        [DataMember]
        public string ToCurrency { get; set; }
        [DataMember]
        public decimal ToCurrencyAmount { get; set; }
        [DataMember]
        public string EntityIdentifier { get; set; }
        [DataMember]
        public string FieldIdentifier { get; set; }
        [DataMember]
        public decimal ConversionRate { get; set; }
    }
}
