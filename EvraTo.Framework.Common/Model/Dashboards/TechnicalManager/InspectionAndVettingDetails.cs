using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.TechnicalManager
{
    [DataContract]
    public class InspectionAndVettingDetails
    {
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
