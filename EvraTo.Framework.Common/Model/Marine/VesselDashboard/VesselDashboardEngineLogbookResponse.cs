/*
 * Carries a vessel's engine logbook dates for the dashboard as a data contract. Each date is
 * nullable, so a missing submitted, approved or active date arrives as null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDashboard
{
    [DataContract]
    public class VesselDashboardEngineLogbookResponse
    {
        [DataMember]
        public DateTime? LastSubmittedDate { get; set; }
        [DataMember]
        public DateTime? LastApprovedDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? ActiveLogbookDate { get; set; }
    }
}
