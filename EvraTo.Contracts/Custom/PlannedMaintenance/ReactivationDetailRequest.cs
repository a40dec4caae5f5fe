/*
 * Request carrying the work orders to reactivate, as PostponementDetail items, with a vessel id
 * and an optional reactivation date that is null when not sent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ReactivationDetailRequest
    {
        [DataMember]
        public List<PostponementDetail> ReactivateWorkOrders { get; set; }
        [DataMember]
        public DateTime? ReactivationDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
