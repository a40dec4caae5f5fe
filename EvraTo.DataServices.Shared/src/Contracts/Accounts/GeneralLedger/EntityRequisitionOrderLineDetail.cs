/*
 * Data contract for one requisition order line. It holds part identity and references, and
 * quantities on board, requested and recommended. It adds hazardous-material and certificate
 * flags, counts of mapped components and pending orders, nested equipment and auxiliary details,
 * and the account, short code and auxiliary text.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Accounts.GeneralLedger
{
    [DataContract]
    public class EntityRequisitionOrderLineDetail
    {
        [DataMember]
        public string EolId { get; set; }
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
        public int RemainingOnBoard { get; set; }
        /// <summary>
        /// ReqestedQuantity is nullable, unlike RemainingOnBoard and RecommendedQuantity, so a
        /// missing request reads as null rather than 0. The serialized name uses this exact
        /// spelling.
        /// </summary>
        [DataMember]
        public int? ReqestedQuantity { get; set; }
        [DataMember]
        public bool IsHazardousMaterial { get; set; }
        [DataMember]
        public bool IsCertificateRequired { get; set; }
        [DataMember]
        public int RecommendedQuantity { get; set; }
        [DataMember]
        public int MappedComponentCount { get; set; }
        [DataMember]
        public int PendingOrdersCount { get; set; }
        [DataMember]
        public EntityOrderLineEquipmentDetail EquipmentDetail { get; set; }
        [DataMember]
        public string AccId { get; set; }
        /// <summary>
        /// AuxiliaryDetail is a nested object while Auxiliary is a plain string, and each is set on
        /// its own.
        /// </summary>
        [DataMember]
        public AuxiliaryDetail AuxiliaryDetail { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
        [DataMember]
        public string Auxiliary { get; set; }
    }
}
