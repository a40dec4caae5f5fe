/*
 * Bundles a WasteDischargeDetail, an OilRecord, a list of WasteROBTankDetailResponse items, a
 * discharge type named by its full Vessel namespace, and an auto-approval flag that defaults to
 * false.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class VoyageWeeklyROBReportDetail
    {
        [DataMember]
        public WasteDischargeDetail WasteDischargeDetail { get; set; }
        [DataMember]
        public OilRecord OilRecord { get; set; }
        [DataMember]
        public bool IsAutoApproved { get; set; }
        [DataMember]
        public EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType DischargeType { get; set; }
        [DataMember]
        public List<WasteROBTankDetailResponse> WasteROBDetail { get; set; }
    }
}
