using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    [DataContract]
    public class WorkOrderSymptom
    {
        public static string Other { get; set; }
        public static string OTHER { get; set; }
        public static string Others { get; set; }
        public static string OtherSymptoms { get; set; }
        public static string None { get; set; }
    }
}
