/*
 * Describes one vessel service item: ids, currency, account, description, reference, quantity,
 * rate, unit of measure, a favourite flag, who updated it, and currency type.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class VesselBasicServiceItemDetail
    {
        [DataMember]
        public string VbsId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string ItemDescription { get; set; }
        [DataMember]
        public string ItemReference { get; set; }
        /// <summary>
        /// ItemQuantity is double? while Rate is decimal?, so C# needs an explicit cast to multiply
        /// them; for example, (decimal)2.5 * 10.00m gives 25.000m.
        /// </summary>
        [DataMember]
        public double? ItemQuantity { get; set; }
        [DataMember]
        public decimal? Rate { get; set; }
        [DataMember]
        public string UnitOfMeasure { get; set; }
        /// <summary>
        /// IsFavourite is a plain bool, so it reads as false when not supplied.
        /// </summary>
        [DataMember]
        public bool IsFavourite { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string CurrencyType { get; set; }
    }
}
