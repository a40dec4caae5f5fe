/*
 * Carries one dashboard row for a vessel. It has job number and title, status and work order
 * status, planned and due dates, job class, and risk factor with colour and description. A long
 * run of string members follows, named Operation, Task, Defect, Form, Inspection, Audit, Mail,
 * Survey and so on.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    /// <summary>
    /// No DataMember sets an Order, so DataContractSerializer writes these members alphabetically
    /// and declaration order has no effect on the serialized form.
    /// </summary>
    [DataContract]
    public class ControlOfWorkDashboardDetails
    {
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string JobNumber { get; set; }
        [DataMember]
        public string JobTitle { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        /// <summary>
        /// The DataMember sets no Name, so this exact underscored spelling is the serialized member
        /// name.
        /// </summary>
        [DataMember]
        public string MLAID_Source_type { get; set; }
        [DataMember]
        public string WorkOrderStatusId { get; set; }
        [DataMember]
        public string WorkOrderStatusCode { get; set; }
        /// <summary>
        /// PlannedDate and DueDate are nullable, so either may be null.
        /// </summary>
        [DataMember]
        public DateTime? PlannedDate { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string JobClassId { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string JobClassDescription { get; set; }
        [DataMember]
        public string RiskFactorId { get; set; }
        [DataMember]
        public string RiskFactorName { get; set; }
        /// <summary>
        /// The colour is a plain string next to the risk factor id and name, and the contract puts
        /// no constraint on its format.
        /// </summary>
        [DataMember]
        public string RiskColor { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string RiskDescription { get; set; }
        /// <summary>
        /// From here to the end, each member is an independent string that may be null, with no
        /// shared format imposed by the contract.
        /// </summary>
        [DataMember]
        public string Operation { get; set; }
        [DataMember]
        public string Statistics { get; set; }
        [DataMember]
        public string Masters { get; set; }
        [DataMember]
        public string Task { get; set; }
        [DataMember]
        public string Defect { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Approval { get; set; }
        [DataMember]
        public string Document { get; set; }
        [DataMember]
        public string FormVersion { get; set; }
        [DataMember]
        public string Form { get; set; }
        [DataMember]
        public string Permit { get; set; }
        [DataMember]
        public string FormConfiguration { get; set; }
        [DataMember]
        public string Supplier { get; set; }
        [DataMember]
        public string InspectionItem { get; set; }
        [DataMember]
        public string InspectionItemAnswer { get; set; }
        [DataMember]
        public string Inspection { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string InspectionItemTemplate { get; set; }
        [DataMember]
        public string SpecialSurvey { get; set; }
        [DataMember]
        public string WaveFFireFight { get; set; }
        [DataMember]
        public string WaveFFireFightCabinPurpose { get; set; }
        [DataMember]
        public string WaveFFireFightVesselCategory { get; set; }
        [DataMember]
        public string InspectionForm { get; set; }
        [DataMember]
        public string ServiceReport { get; set; }
        [DataMember]
        public string Workflow { get; set; }
        [DataMember]
        public string Observation { get; set; }
        [DataMember]
        public string Audit { get; set; }
        [DataMember]
        public string InspectionPlan { get; set; }
        [DataMember]
        public string FormPlan { get; set; }
        [DataMember]
        public string Noon { get; set; }
        [DataMember]
        public string Schedules { get; set; }
        [DataMember]
        public string InspectionSection { get; set; }
        [DataMember]
        public string ProductCatalog { get; set; }
        [DataMember]
        public string SyncChangeRecord { get; set; }
        [DataMember]
        public string SupplierMaster { get; set; }
        [DataMember]
        public string Mail { get; set; }
        [DataMember]
        public string SAL { get; set; }
        [DataMember]
        public string Template { get; set; }
        [DataMember]
        public string PendingMail { get; set; }
        [DataMember]
        public string Survey { get; set; }
        [DataMember]
        public string SpareItem { get; set; }
        /// <summary>
        /// Documents and Document above are distinct members with distinct serialized names, so a
        /// value set on one is not seen through the other.
        /// </summary>
        [DataMember]
        public string Documents { get; set; }
        [DataMember]
        public string ChangeOfManagement { get; set; }
        [DataMember]
        public string PublishingMaster { get; set; }
    }
}
