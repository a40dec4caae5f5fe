using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselPMS
{
    [DataContract]
    public class PMSTechnicalDetails
    {
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public int? OverdueMaintenanceCount { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
    }
}
