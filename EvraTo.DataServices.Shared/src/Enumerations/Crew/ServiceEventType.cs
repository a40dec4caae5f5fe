using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Service event type.
    /// </summary>
    public enum ServiceEventType
    {
        /// <summary>
        /// Service updater based on seminar records.
        /// </summary>
        [EnumValueData(Name = "Based on Seminar Records", KeyValue = "Seminar")]
        Seminar = 0,

        /// <summary>
        ///  Service updater based on service status.
        /// </summary>
        [EnumValueData(Name = "Based on Service Status", KeyValue = "Service_Related")]
        Service_Related
    }
}
