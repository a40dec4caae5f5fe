/*
 * Carries one slopchest sale entry: transaction date, port and country, number of officials,
 * reason, gratuity id, item, and an input amount with its currency.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Module
{
    [DataContract]
    public class SlopchestSaleDetail
    {
        [DataMember]
        public string ObaId { get; set; }
        [DataMember]
        public DateTime? TransactionDate { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string CountryCode { get; set; }
        /// <summary>
        /// Nullable. Its spelling, NoOfOfficals, is also the serialized name.
        /// </summary>
        [DataMember]
        public int? NoOfOfficals { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public string GratuityId { get; set; }
        [DataMember]
        public string ItemDescription { get; set; }
        [DataMember]
        public decimal? InputAmount { get; set; }
        [DataMember]
        public string InputCurrency { get; set; }
        /// <summary>
        /// A plain Guid, so an unset value goes out as Guid.Empty, not null.
        /// </summary>
        [DataMember]
        public Guid RowGuiId { get; set; }
        [DataMember]
        public string PortIdentifier { get; set; }
    }
}
