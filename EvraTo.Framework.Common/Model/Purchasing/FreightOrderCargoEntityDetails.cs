/*
 * Describes one freight order's cargo, with order, vessel, account and company data, as a
 * serializable contract. Amounts, pieces, volume and weight are nullable, so missing figures stay
 * null instead of becoming zero. Two members are nested contracts that serialize as child objects.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class FreightOrderCargoEntityDetails
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public DateTime? OrdOrderDate { get; set; }
        [DataMember]
        public string OrdOrderNo { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string BaseCurrency { get; set; }
        /// <summary>
        /// Nullable decimal; no conversion against BaseCurrency happens in this type.
        /// </summary>
        [DataMember]
        public decimal? OrdAmountBase { get; set; }
        [DataMember]
        public string OrdOrderName { get; set; }
        [DataMember]
        public int? OrdPieces { get; set; }
        [DataMember]
        public decimal? OrdTotalCbm { get; set; }
        [DataMember]
        public decimal? OrdWeight { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        /// <summary>
        /// Nested contract that is serialized as a child object and stays null when not set.
        /// </summary>
        [DataMember]
        public VesparticularDetails Vesparticular { get; set; }
        [DataMember]
        public string AccountCodeDescription { get; set; }
        /// <summary>
        /// Nested company contract, serialized the same way and null when not set.
        /// </summary>
        [DataMember]
        public CompanyInfoDetail Company { get; set; }
    }
}
