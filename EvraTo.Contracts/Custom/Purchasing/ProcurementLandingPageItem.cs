/*
 * Holds one summary entry on the procurement landing page: counts of orders by stage, type,
 * priority and state, contract and invoice counts, equipment-category counts, management dates and
 * the vessel's next position. It is a data contract in which every count is a non-nullable int. An
 * entry that never sets a count therefore sends 0, which a client cannot tell apart from a real
 * zero. SummaryListType records which kind of summary list the entry belongs to, using the shared
 * UserMenuItemType enumeration.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class ProcurementLandingPageItem
    {
        [DataMember]
        public string VesTypeDesc { get; set; }
        /// <summary>
        /// No member sets Order, so DataContractSerializer writes members alphabetically. Moving
        /// properties around in source does not change the XML, but renaming one changes both its
        /// name and its place.
        /// </summary>
        [DataMember]
        public int AuthEnquiryStageOrderCount { get; set; }
        [DataMember]
        public int CancelOrderCount { get; set; }
        [DataMember]
        public int ConsumablesTypeOrderCount { get; set; }
        [DataMember]
        public int EnquiryStageOrderCount { get; set; }
        [DataMember]
        public int FreightOrderStageOrderCount { get; set; }
        [DataMember]
        public int HoldOrderCount { get; set; }
        [DataMember]
        public int MaterialsTypeOrderCount { get; set; }
        [DataMember]
        public int OpenOrderCount { get; set; }
        [DataMember]
        public int PurchaseOrderStageOrderCount { get; set; }
        [DataMember]
        public int RequisitionStageOrderCount { get; set; }
        [DataMember]
        public int ServicesTypeOrderCount { get; set; }
        [DataMember]
        public int SparesTypeOrderCount { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public int AccrualsAdjAuthPendingOrderCount { get; set; }
        [DataMember]
        public int AdditionalInfoReqOrderCount { get; set; }
        [DataMember]
        public int AllContractsCount { get; set; }
        [DataMember]
        public int AuthorisePendingOrderCount { get; set; }
        [DataMember]
        public int CloseOrderCount { get; set; }
        [DataMember]
        public int ConfirmedOrderCount { get; set; }
        [DataMember]
        public int DefectiveOrdersCount { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int DisputedInvoiceCount { get; set; }
        [DataMember]
        public int DryDockOrderCount { get; set; }
        [DataMember]
        public int DueEndDateContractsCount { get; set; }
        [DataMember]
        public int EquipCategoryBusinessCriticalSysCount { get; set; }
        [DataMember]
        public int EquipCategoryEnvCriticalSysCount { get; set; }
        [DataMember]
        public int EquipCategoryIsmCriticalSysCount { get; set; }
        [DataMember]
        public int EquipCategoryOthersCount { get; set; }
        [DataMember]
        public int EquipCategorySafetyCriticalSysCount { get; set; }
        [DataMember]
        public int FOPendingAuthCount { get; set; }
        [DataMember]
        public int FastTrackPriorityOrderCount { get; set; }
        /// <summary>
        /// A stored flag that is not derived from ManagementEndDate, so it can disagree with the
        /// dates if a producer sets them separately.
        /// </summary>
        [DataMember]
        public bool HasVesselLeftManagement { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public int InvoiceCount { get; set; }
        /// <summary>
        /// Set independently of VesselNextPosition, so a consumer should consult this flag rather
        /// than infer availability from the position value.
        /// </summary>
        [DataMember]
        public bool IsNextPositionAvailable { get; set; }
        [DataMember]
        public int LocalPriorityOrderCount { get; set; }
        /// <summary>
        /// The three management dates are nullable, so an entry may carry none, some or all of
        /// them.
        /// </summary>
        [DataMember]
        public DateTime? ManagementEndDate { get; set; }
        [DataMember]
        public DateTime? ManagementEstEndDate { get; set; }
        [DataMember]
        public DateTime? ManagementStartDate { get; set; }
        [DataMember]
        public int NonConfirmedOrderCount { get; set; }
        [DataMember]
        public int NormalPriorityOrderCount { get; set; }
        [DataMember]
        public int OrderCount { get; set; }
        [DataMember]
        public int OverDueOrderCount { get; set; }
        [DataMember]
        public int PendingAuthContractCount { get; set; }
        [DataMember]
        public int ProformaAuthCount { get; set; }
        /// <summary>
        /// Not nullable, so it holds the enum's zero value if never assigned.
        /// </summary>
        [DataMember]
        public UserMenuItemType SummaryListType { get; set; }
        [DataMember]
        public int TrackedOrderCount { get; set; }
        [DataMember]
        public int UrgentPriorityOrderCount { get; set; }
        /// <summary>
        /// VesselPosition comes from the shared vessel contracts and must itself be serializable by
        /// DataContractSerializer for this member to serialize.
        /// </summary>
        [DataMember]
        public VesselPosition VesselNextPosition { get; set; }
        [DataMember]
        public string WelnerenId { get; set; }
    }
}
