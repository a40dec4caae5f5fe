using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.TechnicalManager
{
    [DataContract]
    public class PMSTechAndInspOverdueDefectsDetails
    {
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string DefectId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
