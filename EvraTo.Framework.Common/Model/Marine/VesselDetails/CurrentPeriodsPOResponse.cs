using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class CurrentPeriodsPOResponse
    {
        public static decimal? BaseAmount { get; set; }
        public static DateTime? OrderDate { get; set; }
        public static int? Pieces { get; set; }
        public static string Priority { get; set; }
        public static decimal? TotalCBM { get; set; }
        public static decimal? Weight { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string Status { get; set; }
    }
}
