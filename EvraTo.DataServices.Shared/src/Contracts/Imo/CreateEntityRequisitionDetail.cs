/*
 * Carries everything needed to create one requisition: company and order ids, title, account,
 * project, priority, order type, department, delivery date and notes, plus nested auxiliary and
 * supplier details. CreateEntityRequisitionRequest wraps it as Item.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Imo
{
    [DataContract]
    public class CreateEntityRequisitionDetail
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string EpoId { get; set; }
        [DataMember]
        public string OrderTitle { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string ProjectId { get; set; }
        [DataMember]
        public string EosId { get; set; }
        [DataMember]
        public string PsoId { get; set; }
        /// <summary>
        /// PatIdPriority and PatIdOrderType are two separate id strings that share the same prefix.
        /// </summary>
        [DataMember]
        public string PatIdPriority { get; set; }
        [DataMember]
        public string PatIdOrderType { get; set; }
        [DataMember]
        public string SparePartTypeId { get; set; }
        [DataMember]
        public string DepId { get; set; }
        /// <summary>
        /// ExpectedDeliveryDate is nullable, so a requisition can be sent without a delivery date.
        /// </summary>
        [DataMember]
        public DateTime? ExpectedDeliveryDate { get; set; }
        [DataMember]
        public string EppId { get; set; }
        [DataMember]
        public string OrderNotes { get; set; }
        /// <summary>
        /// AuxiliaryDetail and SupplierDetail are nested contracts from other namespaces and are
        /// serialized with their own members.
        /// </summary>
        [DataMember]
        public AuxiliaryDetail AuxiliaryDetail { get; set; }
        [DataMember]
        public EntitySupplierOrderDetail SupplierDetail { get; set; }
        [DataMember]
        public string CatlogueId { get; set; }
        /// <summary>
        /// SopId, CoyIdSo and OrderNoSo form a group of ids separate from AccountingCompanyId and
        /// OrderNumber, and nothing here ties the two groups together.
        /// </summary>
        [DataMember]
        public string SopId { get; set; }
        [DataMember]
        public string CoyIdSo { get; set; }
        [DataMember]
        public string OrderNoSo { get; set; }
        /// <summary>
        /// IsHazardous is a plain bool and is false when omitted.
        /// </summary>
        [DataMember]
        public bool IsHazardous { get; set; }
    }
}
