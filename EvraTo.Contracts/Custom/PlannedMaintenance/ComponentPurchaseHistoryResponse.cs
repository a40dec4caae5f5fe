/*
 * Returns one entry of a component's purchase history: the component's tree position and
 * identifiers plus one order's fields. It carries exactly the 33 members of
 * ComponentHierarchyResponse. The shared shape exists only because the members are repeated, with
 * no common base type, so a member change made in one of these contracts does not reach the others
 * unless it is made in each of them.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ComponentPurchaseHistoryResponse
    {
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string TopSystemAreaId { get; set; }
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// ParentId is a nullable string, so an entry can carry null here whatever IsRoot says, and
        /// nothing ties the two together.
        /// </summary>
        [DataMember]
        public string ParentId { get; set; }
        [DataMember]
        public bool IsRoot { get; set; }
        [DataMember]
        public int Index { get; set; }
        [DataMember]
        public bool IsDualFuelTypesApplicable { get; set; }
        [DataMember]
        public bool IsCOCRequired { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public bool RetrieveAllOrders { get; set; }
        [DataMember]
        public bool RetrieveChildComponentOrders { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType OrderType { get; set; }
        [DataMember]
        public string COYId { get; set; }
        [DataMember]
        public string SpareAccountCode { get; set; }
        [DataMember]
        public string SpareAccountCodeDescription { get; set; }
        [DataMember]
        public string ServiceAccountCode { get; set; }
        [DataMember]
        public string ServiceAccountCodeDescription { get; set; }
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        /// <summary>
        /// OrderNumber and RequisitionNumber are text, so leading zeros or letters survive
        /// unchanged.
        /// </summary>
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus OrderStatus { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public DateTime? RequesitionDate { get; set; }
        [DataMember]
        public string OrderName { get; set; }
        /// <summary>
        /// Nullable enum, so an order without a priority is sent as nil rather than as the zero
        /// member.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority? OrderPriority { get; set; }
        [DataMember]
        public string PortReceivedId { get; set; }
        [DataMember]
        public string PortReceivedName { get; set; }
        [DataMember]
        public DateTime? OrderDeliveryDate { get; set; }
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
        /// <summary>
        /// IsPartial holds text, not a bool, and can be null.
        /// </summary>
        [DataMember]
        public string IsPartial { get; set; }
        [DataMember]
        public string RequisitionNumber { get; set; }
    }
}
