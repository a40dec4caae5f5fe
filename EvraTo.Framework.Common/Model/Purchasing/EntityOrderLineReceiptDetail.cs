/*
 * Carries the receipt, invoicing and pricing figures for one entity order line as a serializable
 * data contract. Every property is a DataMember, so its name is its serialized member name, and
 * renaming one changes what callers send and receive.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class EntityOrderLineReceiptDetail
    {
        [DataMember]
        public string AccDescription { get; set; }
        [DataMember]
        public string AccId { get; set; }
        /// <summary>
        /// A nested contract type from the accounts contracts namespace; it is serialized as a
        /// child object and stays null when not set.
        /// </summary>
        [DataMember]
        public AuxiliaryDetail AuxiliaryDetail { get; set; }
        [DataMember]
        public string Currency { get; set; }
        /// <summary>
        /// Nullable, like the other prices and the received value, so a missing price stays null
        /// rather than reading as zero.
        /// </summary>
        [DataMember]
        public decimal? DiscountPrice { get; set; }
        [DataMember]
        public string EolId { get; set; }
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public string GRNIVoucher { get; set; }
        /// <summary>
        /// Not nullable, so a line number that is never set serializes as 0.
        /// </summary>
        [DataMember]
        public int LineNumber { get; set; }
        [DataMember]
        public string LineStatusDesc { get; set; }
        [DataMember]
        public string LineStatusId { get; set; }
        [DataMember]
        public string MakerRefNumber { get; set; }
        [DataMember]
        public string MunId { get; set; }
        [DataMember]
        public int? OrderedQuantity { get; set; }
        [DataMember]
        public string PartName { get; set; }
        /// <summary>
        /// Not nullable, unlike OrderedQuantity and ReceivedQuantity, so "nothing invoiced" and
        /// "not supplied" both arrive as 0.
        /// </summary>
        [DataMember]
        public int QuantityAlreadyInvoiced { get; set; }
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
        [DataMember]
        public int? ReceivedQuantity { get; set; }
        [DataMember]
        public decimal? ReceivedValue { get; set; }
        [DataMember]
        public string RovId { get; set; }
        [DataMember]
        public decimal? UnitPrice { get; set; }
    }
}
