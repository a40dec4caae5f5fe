/*
 * Paged request for the location QR details of one vessel; PageNumber and PageSize default to 0
 * when omitted, while TotalRecords may stay null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class LocationQRDetailRequest
    {
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public int? TotalRecords { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
