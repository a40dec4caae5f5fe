/*
 * Header detail for a port call event: activity type name, id and type, start and end dates, event
 * and off-hire details, delay hours, distance, component, work order and other ids,
 * break-in-passage type, a linked defect work order, and an attribute list.
 * LinkedDefectWorkOrderDetail comes from the imported EvraTo.Contracts.Custom.Common namespace,
 * and the list element type is fully qualified from EvraTo.Contracts.Custom.VoyageReporting.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class PortcallHeaderDetailResponse
    {
        [DataMember]
        public string ActivityTypeName { get; set; }
        /// <summary>
        /// StartDate and EndDate are non-nullable, so an unset value serializes as
        /// DateTime.MinValue rather than null, and a reader cannot tell a missing date from that
        /// value.
        /// </summary>
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string PsfId { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string EventName { get; set; }
        [DataMember]
        public string OffHireType { get; set; }
        /// <summary>
        /// DelayHrs and Distance are plain decimals that read as 0 when unset.
        /// </summary>
        [DataMember]
        public decimal DelayHrs { get; set; }
        [DataMember]
        public string EventViewName { get; set; }
        [DataMember]
        public string OffHireTypeId { get; set; }
        [DataMember]
        public string VmaId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public decimal Distance { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string PpfId { get; set; }
        [DataMember]
        public string PpbId { get; set; }
        [DataMember]
        public string ActivityTypeNameId { get; set; }
        [DataMember]
        public string ActivityTypeNameType { get; set; }
        [DataMember]
        public string BreakInPassageTypeId { get; set; }
        [DataMember]
        public string BreakInPassageType { get; set; }
        [DataMember]
        public LinkedDefectWorkOrderDetail LinkedDefectWorkOrderDetail { get; set; }
        /// <summary>
        /// Same element type as BreakInPassageAttributes on GetOffHireVoyageReportRespose; null and
        /// empty lists are distinct on the wire.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<EvraTo.Contracts.Custom.VoyageReporting.POSSeaBreakAttributeData> Attributes { get; set; }
    }
}
