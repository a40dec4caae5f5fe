using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Enumerations.VoyageReporting
{
    [DataContract]
    public class PositionListDateStatus
    {
        public static string Actual { get; set; }
        public static string Estimated { get; set; }
        public static string BTHD { get; set; }
        public static string ETB { get; set; }
        public static string Estimate { get; set; }
        public static string Planned { get; set; }
        public static string Attained { get; set; }
        public static string Scheduled { get; set; }
        public static string NotProvided { get; set; }
        public static string Provided { get; set; }
        [DataMember]
        public bool HasValue { get; set; }
        [DataMember]
        public decimal? Value { get; set; }
    }
}
