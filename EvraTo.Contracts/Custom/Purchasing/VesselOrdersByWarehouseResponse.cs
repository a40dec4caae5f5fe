/*
 * Returns per-vessel warehouse order counts alongside management identifiers and two nullable
 * leaving dates. The two counts are plain ints, so a vessel with no such orders sends 0. They are
 * held apart rather than summed here.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class VesselOrdersByWarehouseResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselManagementId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public DateTime? EstimateLeavingMgmtDate { get; set; }
        [DataMember]
        public DateTime? LeavingMgmtDate { get; set; }
        [DataMember]
        public int StoredAtWarehouseOrderCount { get; set; }
        [DataMember]
        public int DeliveryToWarehouseOrderCount { get; set; }
    }
}
