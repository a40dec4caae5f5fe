/*
 * One e-permit as shown in a linked list: form, permit number, status id with name and colour,
 * dates, reporter, vessel, attribute and work location.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselEPermit
{
    [DataContract]
    public class LinkedEPermitDetails
    {
        [DataMember]
        public string EpmId { get; set; }
        [DataMember]
        public string EphId { get; set; }
        [DataMember]
        public string FormName { get; set; }
        [DataMember]
        public string MlaIdStatus { get; set; }
        /// <summary>
        /// All dates are nullable, so a permit without a range sends null for both ends.
        /// </summary>
        [DataMember]
        public DateTime? PermitFromDate { get; set; }
        [DataMember]
        public string PermitNo { get; set; }
        [DataMember]
        public DateTime? PermitToDate { get; set; }
        [DataMember]
        public DateTime? ReportDate { get; set; }
        [DataMember]
        public string ReportedBy { get; set; }
        /// <summary>
        /// StatusColor is a free string; its format is not checked here.
        /// </summary>
        [DataMember]
        public string StatusColor { get; set; }
        [DataMember]
        public string StatusName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VlkIdAttribute { get; set; }
        [DataMember]
        public string WorkLocationName { get; set; }
    }
}
