/*
 * Describes one off-hire entry in a voyage activity for serialization, with the same activity,
 * vessel, event, work-order, defect and job identifiers as VoyageActivityDelay but without its
 * IsOffHire flag, Distance, BreakTime and PsfDelayDuration. No DataMember sets Order, so the
 * DataContractSerializer sorts members alphabetically and the declaration order, with the dates
 * last, does not decide the serialized order.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class VoyageActivityOffHire
    {
        [DataMember]
        public string ActivityId { get; set; }
        [DataMember]
        public string ActivityDescription { get; set; }
        /// <summary>
        /// IsSeaPassageEvent is the only non-nullable value member and defaults to false when
        /// unset.
        /// </summary>
        [DataMember]
        public bool IsSeaPassageEvent { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VoyageId { get; set; }
        [DataMember]
        public string EventDescription { get; set; }
        [DataMember]
        public string EventId { get; set; }
        [DataMember]
        public string OffHireTypeId { get; set; }
        [DataMember]
        public string OffHireType { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string WorkOrderName { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string DefectNumber { get; set; }
        [DataMember]
        public string EquipmentName { get; set; }
        [DataMember]
        public string WorkOrderHistoryId { get; set; }
        [DataMember]
        public string WorkOrderStatusId { get; set; }
        [DataMember]
        public string DefectStatusID { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string ImrShipRefNo { get; set; }
        [DataMember]
        public string SpbId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public DateTime? DateTo { get; set; }
        [DataMember]
        public DateTime? DateFrom { get; set; }
        /// <summary>
        /// DelayDuration is kept as given and is not computed from DateFrom and DateTo.
        /// </summary>
        [DataMember]
        public TimeSpan? DelayDuration { get; set; }
    }
}
