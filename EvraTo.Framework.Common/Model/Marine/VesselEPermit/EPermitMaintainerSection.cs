using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselEPermit
{
    [DataContract]
    public class EPermitMaintainerSection
    {
        public static string Acceptance { get; set; }
        public static string Master { get; set; }
        public static string Offsite { get; set; }
        public static string Crew { get; set; }
        public static string COMPLETED { get; set; }
        public static string Office { get; set; }
        public static DateTime? OfficeUpdate { get; set; }
        public static string Permit { get; set; }
        public static string SHORESIDE { get; set; }
        public static string VESSEL { get; set; }
    }
}
