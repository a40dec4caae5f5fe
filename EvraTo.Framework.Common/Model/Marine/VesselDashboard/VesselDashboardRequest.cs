/*
 * Asks for one vessel's dashboard from a start date. FromDate is non-nullable, so an omitted value
 * becomes DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDashboard
{
    [DataContract]
    public class VesselDashboardRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime FromDate { get; set; }
    }
}
