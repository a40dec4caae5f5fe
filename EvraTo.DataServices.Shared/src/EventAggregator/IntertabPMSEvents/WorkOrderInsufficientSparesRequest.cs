/*
 * Filter for a query on work orders with insufficient spares: a vessel id, a from and to date, and
 * lists of job type and work order status ids. Both dates are nullable, so either bound can be
 * unset.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.EventAggregator.IntertabPMSEvents
{
    [DataContract]
    public class WorkOrderInsufficientSparesRequest
    {
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public List<string> JobTypeIds { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public List<string> WorkOrderStatusIds { get; set; }
    }
}
