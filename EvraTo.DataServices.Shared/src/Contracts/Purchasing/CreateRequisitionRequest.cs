using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Belvito;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Class is used to define the input parameters of Create a ORder  - CreateRequisition
    /// </summary>
    [DataContract]
    public class CreateRequisitionRequest
    {
        /// <summary>
        /// Gets or sets the vessel identifier
        /// </summary>
        /// <value>
        /// The vessel identifier.
        /// </value>
        [DataMember]
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets the accounting company identifier
        /// </summary>
        /// <value>
        /// The accounting company identifier.
        /// </value>
        [DataMember]
        public string AccountingCompanyId { get; set; }

        /// <summary>
        /// Gets or sets the title of the order
        /// </summary>
        [DataMember]
        public string OrderName { get; set; }
        /// <summary>
        /// Gets or sets the account identifier
        /// </summary>
        /// <value>
        /// The account identifier.
        /// </value>
        [DataMember]
        public string AccountId { get; set; }

        /// <summary>
        /// Gets or sets the Order Number
        /// </summary>
        [DataMember]
        public string OrderNumber { get; set; }

        /// <summary>
        /// Gets or sets Order Id
        /// </summary>
        [DataMember]
        public string OrderId { get; set; }

        /// <summary>
        /// Gets or sets the order type
        /// </summary>
        [DataMember]
        public PurchaseOrderType OrderType { get; set; }

        /// <summary>
        /// Gets or sets the order priority
        /// </summary>
        /// <value>
        /// The order priority.
        /// </value>
        [DataMember]
        public PurchaseOrderPriority OrderPriority { get; set; }

        /// <summary>
        /// Gets or sets the expected port identifier
        /// </summary>
        /// <value>
        /// The expected port identifier.
        /// </value>
        [DataMember]
        public string ExpectedPortId { get; set; }

        /// <summary>
        /// Gets or sets the expected Delivery date
        /// </summary>
        [DataMember]
        public DateTime ExpectedDeliveryDate { get; set; }

        /// <summary>
        /// Gets or sets the spare part type identifier.
        /// </summary>
        /// <value>
        /// The spare part type identifier.
        /// </value>
        [DataMember]
        public string SparePartTypeId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is hazardous material
        /// </summary>
        [DataMember]
        public bool IsHazardousMaterial { get; set; }

        /// <summary>
        /// Gets or sets the equipment identifier
        /// </summary>
        /// <value>
        /// The equipment identifier.
        /// </value>
        [DataMember]
        public string EquipmentId { get; set; }

        /// <summary>
        /// Gets or sets the order notes
        /// </summary>
        /// <value>
        /// The order notes.
        /// </value>
        [DataMember]
        public string OrderNotes { get; set; }

        /// <summary>
        /// Gets or sets the order line details
        /// </summary>
        [DataMember]
        public List<CreateRequisitionLineDetails> OrderLineDetails { get; set; }

        /// <summary>
        /// Gets or sets the auxiliaries
        /// </summary>
        /// <value>
        /// The auxiliaries.
        /// </value>
        [DataMember]
        public AuxiliaryDetail Auxiliaries { get; set; }

        /// <summary>
        /// Gets or sets the project identifier.
        /// </summary>
        /// <value>
        /// The project identifier.
        /// </value>
        [DataMember]
        public string ProjectId { get; set; }

        /// <summary>
        /// Gets or sets the department identifier
        /// </summary>
        /// <value>
        /// The department identifier.
        /// </value>
        [DataMember]
        public string DepartmentId { get; set; }

        /// <summary>
        /// Gets or sets the account code.
        /// </summary>
        /// <value>
        /// The account code.
        /// </value>
        [DataMember]
        public string AccountCode { get; set; }

        /// <summary>
        /// Gets or sets the project.
        /// </summary>
        /// <value>
        /// The project.
        /// </value>
        [DataMember]
        public string Project { get; set; }

        /// <summary>
        /// Gets or sets the name of the port i.e. the stock port. not the delivery port.
        /// </summary>
        /// <value>
        /// The name of the port.
        /// </value>
        [DataMember]
        public string PortName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is requisition authorised.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is requisition authorised; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool? IsRequisitionAuthorised { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether certificate is required.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [certificate required]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool? CertificateRequired { get; set; }

        /// <summary>
        /// Gets or sets the accessory work attribute value.
        /// </summary>
        /// <value>
        /// The accessory work attribute value.
        /// </value>
        [DataMember]
        public long AccessoryWorkAttributeValue { get; set; }

        /// <summary>
        /// Gets or sets the urgent order memo notes
        /// </summary>
        /// <value>
        /// The urgent order memo notes.
        /// </value>
        [DataMember]
        public string UrgentOrderMemoNotes { get; set; }

        /// <summary>
        /// Gets or sets the authorisation comment.
        /// </summary>
        /// <value>
        /// The authorisation comment.
        /// </value>
        [DataMember]
        public string AuthorisationComment { get; set; }

        /// <summary>
        /// Gets or sets the catalog identifier.
        /// </summary>
        /// <value>
        /// The catalog identifier.
        /// </value>
        [DataMember]
        public string CatalogId { get; set; }

        /// <summary>
        /// Gets or sets the vessel certificate log identifier
        /// </summary>
        [DataMember]
        public string VesselCertificateLogId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the rquisition is applicable for dry dock.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [applicable for dry dock]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool? ApplicableForDryDock { get; set; }

        /// <summary>
        /// Gets or sets the belvito suppliers.
        /// </summary>
        /// <value>
        /// The belvito suppliers.
        /// </value>
        [DataMember]
        public List<BelvitoSupplierDetail> BelvitoSuppliers { get; set; }

        /// <summary>
        /// Gets or sets the catalog source.
        /// </summary>
        /// <value>
        /// The catalog source.
        /// </value>
        [DataMember]
        public string CatalogueSource { get; set; }

        /// <summary>
        /// Gets or sets the catalogue source identifier.
        /// </summary>
        [DataMember]
        public string CatalogueSourceId { get; set; }

        /// <summary>
        /// Gets or sets the pat identifier priority reason.
        /// </summary>
        /// <value>
        /// The pat identifier priority reason.
        /// </value>
        [DataMember]
        public string PatIdPriorityReason { get; set; }

        /// <summary>
        /// Gets or sets the priority justification.
        /// </summary>
        /// <value>
        /// The priority justification.
        /// </value>
        [DataMember]
        public string PriorityJustification { get; set; }

        /// <summary>
        /// Gets or sets the order status
        /// </summary>
        [DataMember]
        public PurchaseOrderStatus OrderStatus { get; set; }

        /// <summary>
        /// Gets or sets the order stage
        /// </summary>
        /// <value>
        /// The order stage.
        /// </value>
        [DataMember]
        public PurchaseOrderStage OrderStage { get; set; }

        /// <summary>
        /// Gets or sets the position Id
        /// </summary>
        /// <value>
        /// The position Id.
        /// </value>
        [DataMember]
        public string PosId { get; set; }

        /// <summary>
        /// Gets or sets the defect requisition detail
        /// </summary>
        /// <value>
        /// The defect requisition detail.
        /// </value>
        [DataMember]
        public List<LinkedDefectRequisitionRequest> LinkDefects { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a defect work order is linked
        /// </summary>
        [DataMember]
        public bool? DefectWorkOrderLinked { get; set; }

        /// <summary>
        /// Gets or sets the reason for order lines not from catalog.
        /// </summary>
        [DataMember]
        public string OrderLinesNotFromCatalogReason { get; set; }

        /// <summary>
        /// Gets or sets the order copied from coy identifier
        /// </summary>
        [DataMember]
        public string OrderCopiedFromCoyId { get; set; }

        /// <summary>
        /// Gets or sets the order copied from order number
        /// </summary>
        [DataMember]
        public string OrderCopiedFromOrderNumber { get; set; }

        /// <summary>
        /// Gets or sets the number of market place offer available on CreateRequisitionOrder
        /// </summary>
        [DataMember]
        public int? NumberOfMarketPlaceOfferAvailable { get; set; }

        /// <summary>
        /// Gets or sets the is marketplace catalog available on CreateRequisitionOrder
        /// </summary>
        [DataMember]
        public bool IsMarketPlaceCatalogAvailable { get; set; }
    }
}
