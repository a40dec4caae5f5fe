using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.Superintendent
{
    [DataContract]
    public class VesselOffHireDetails
    {
        [DataMember]
        public DateTime? PositionFromDate { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public DateTime? PositionToDate { get; set; }
        [DataMember]
        public string PositionId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
