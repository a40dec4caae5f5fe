using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    [DataContract]
    public class DefectAttribute
    {
        public static string Impact { get; set; }
        public static string Priority { get; set; }
        public static string SiteType { get; set; }
        public static string StaffType { get; set; }
        public static string OffHirePeriod { get; set; }
        public static string Category { get; set; }
        public static string OwnerSpecific { get; set; }
        public static string DefectType { get; set; }
        public static string ACCESSORYWORK { get; set; }
        public static string AccessoryWork { get; set; }
        public static string IncidentImpact { get; set; }
        public static string OffHire { get; set; }
        public static string OffhirePeriod { get; set; }
        public static string Owner { get; set; }
        public static string UnavailableDuration { get; set; }
        public static string DefectCategory { get; set; }
        public static string DefectPriority { get; set; }
        public static string DefectStatus { get; set; }
        public static string PropulsionAvailability { get; set; }
        public static string ActivateCode { get; set; }
        public static string DefectWorkOrderCodeCause { get; set; }
        public static string DefectWorkOrderCodeNature { get; set; }
        public static string DurationOfWork { get; set; }
        public static string DurationOfWorkShoreStaff { get; set; }
        public static string NumberOfManDaysRequired { get; set; }
    }
}
