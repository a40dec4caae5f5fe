/*
 * Describes one order line as a data contract. It covers part identity, quantities, receipt and
 * quality flags, account, unit price, a list of GRNI voucher strings, and nested equipment and
 * auxiliary objects. The quantities are nullable ints except RemainingOnBoard, which is a plain
 * int defaulting to 0.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityOrderLineDetail
    {
        [DataMember]
        public string EolId { get; set; }
        [DataMember]
        public int LineNumber { get; set; }
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string PartNotes { get; set; }
        [DataMember]
        public string MakerRefNumber { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string MunId { get; set; }
        [DataMember]
        public int? MinOrderLevel { get; set; }
        [DataMember]
        public int RemainingOnBoard { get; set; }
        [DataMember]
        public int? EnquiredQuantity { get; set; }
        /// <summary>
        /// Property names double as serialized element names. Renaming ReqestedQuantity,
        /// IsPoortQuality or any other member therefore changes the contract that existing senders
        /// and receivers use.
        /// </summary>
        [DataMember]
        public int? ReqestedQuantity { get; set; }
        [DataMember]
        public string PsoId { get; set; }
        [DataMember]
        public string PsoDescription { get; set; }
        [DataMember]
        public bool IsHazardousMaterial { get; set; }
        [DataMember]
        public bool IsCertificateRequired { get; set; }
        [DataMember]
        public bool IsCertificateReceived { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string AccDescription { get; set; }
        [DataMember]
        public int? OrderedQuantity { get; set; }
        [DataMember]
        public int? ReceivedQuantity { get; set; }
        [DataMember]
        public int? DamagedQuantity { get; set; }
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
        [DataMember]
        public bool IsIncorrectItem { get; set; }
        [DataMember]
        public bool IsPoortQuality { get; set; }
        [DataMember]
        public bool IsPoorPackaging { get; set; }
        /// <summary>
        /// EquipmentDetail and AuxiliaryDetail are nested contract objects and stay null until
        /// assigned.
        /// </summary>
        [DataMember]
        public EntityOrderLineEquipmentDetail EquipmentDetail { get; set; }
        [DataMember]
        public string OrderLineNotes { get; set; }
        /// <summary>
        /// AttachmentCount is a decimal here, while EntityOrderSummaryDetail.AttachmentCount is an
        /// int. Moving a value into the int needs an explicit cast, which truncates any fraction,
        /// so 2.9 becomes 2.
        /// </summary>
        [DataMember]
        public decimal AttachmentCount { get; set; }
        [DataMember]
        public decimal? UnitPrice { get; set; }
        [DataMember]
        public AuxiliaryDetail AuxiliaryDetail { get; set; }
        /// <summary>
        /// Null until assigned. A line can list several GRNI voucher strings, whereas
        /// EntityOrderGoodsReceipt holds a single GRNIVoucher.
        /// </summary>
        [DataMember]
        public List<string> GRNIVouchers { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
        [DataMember]
        public string Auxiliary { get; set; }
    }
}
