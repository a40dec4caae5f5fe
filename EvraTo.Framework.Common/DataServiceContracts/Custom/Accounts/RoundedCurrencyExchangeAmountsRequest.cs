/*
 * A serializable request carrying AmountConversionDetail items and the number of decimal places to
 * round to.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts
{
    [DataContract]
    public class RoundedCurrencyExchangeAmountsRequest
    {
        [DataMember]
        public List<AmountConversionDetail> CurrencyDetails { get; set; }
        /// <summary>
        /// This is a non-nullable int, so it is 0 when omitted.
        /// </summary>
        [DataMember]
        public int DecimalPoint { get; set; }
    }
}
