/*
 * Data contract for one management period of a vessel. StartDate and EndDate are nullable, so a
 * missing bound arrives as null rather than DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class VesselManagementDetailsResponse
    {
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ManagementType { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
    }
}
