/*
 * Request contract for job history on one vessel, filtered by optional from and to dates and a
 * list of status ids.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class COWJobHistoryDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public List<string> StatusIds { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
    }
}
