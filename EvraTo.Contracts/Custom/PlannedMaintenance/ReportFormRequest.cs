/*
 * Filter for report forms by name, system area and vessel; each is a string that may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ReportFormRequest
    {
        [DataMember]
        public string FormName { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
