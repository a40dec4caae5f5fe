/*
 * Carries the filter a client sends to narrow a procurement landing page order list. It holds a
 * company, a vessel, an optional stage, priority and type, a run of boolean switches for order
 * states, a menu item type, an office identifier and an equipment category. A nullable enum can be
 * left null, while each boolean defaults to false when not sent. How these combine into a query is
 * decided by the code that reads the filter.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class ProcurementLandingPageOrderFilter
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public PurchaseOrderStage? OrderStage { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority? OrderPriority { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType? OrderType { get; set; }
        [DataMember]
        public bool IsConfirmedOrders { get; set; }
        [DataMember]
        public bool IsNonConfirmedOrders { get; set; }
        [DataMember]
        public bool IsOverdueOrders { get; set; }
        [DataMember]
        public bool IsCancelPOStageOrders { get; set; }
        [DataMember]
        public bool IsHoldPOStageOrders { get; set; }
        [DataMember]
        public bool IsAuthorisePendingOrders { get; set; }
        [DataMember]
        public bool IsOpenOrders { get; set; }
        [DataMember]
        public bool IsHoldOrders { get; set; }
        [DataMember]
        public bool IsCancelOrder { get; set; }
        [DataMember]
        public bool IsCloseOrders { get; set; }
        [DataMember]
        public UserMenuItemType? UserMenuItemType { get; set; }
        [DataMember]
        public string OfficeIdentifier { get; set; }
        [DataMember]
        public bool IsTrackedOrders { get; set; }
        /// <summary>
        /// Property names, spelled as they stand, are the wire names; renaming any of them breaks
        /// clients that send this filter.
        /// </summary>
        [DataMember]
        public bool IsAdditionaInfoRequestedOtrders { get; set; }
        [DataMember]
        public string EquipCategoryId { get; set; }
        [DataMember]
        public bool IsAccrualsAdjAuthPendingOrders { get; set; }
        [DataMember]
        public bool IsDryDockOrders { get; set; }
        /// <summary>
        /// A boolean switch like the others, despite the Count in its name.
        /// </summary>
        [DataMember]
        public bool IsProformaOrdCount { get; set; }
        [DataMember]
        public bool IsAuthPendingFreightOrders { get; set; }
    }
}
