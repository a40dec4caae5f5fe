/*
 * Serializable row describing one defect on a vessel, with number, title, status and a colour
 * string, priority, planned-for text, due and completion dates, and a requisition count.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.JSA
{
    [DataContract]
    public class LinkedJsaDefectDetailResponse
    {
        [DataMember]
        public string AccCode { get; set; }
        /// <summary>
        /// Both dates are nullable, so either can be absent.
        /// </summary>
        [DataMember]
        public DateTime? CurrentDueDate { get; set; }
        [DataMember]
        public DateTime? DateCompleted { get; set; }
        [DataMember]
        public string DefectId { get; set; }
        [DataMember]
        public string DefectNo { get; set; }
        [DataMember]
        public string DefectStatus { get; set; }
        [DataMember]
        public string DefectTitle { get; set; }
        [DataMember]
        public string PlannedFor { get; set; }
        [DataMember]
        public string Priority { get; set; }
        /// <summary>
        /// RequisitionCount is nullable, letting null stand apart from a count of 0.
        /// </summary>
        [DataMember]
        public int? RequisitionCount { get; set; }
        [DataMember]
        public string StatusColor { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
