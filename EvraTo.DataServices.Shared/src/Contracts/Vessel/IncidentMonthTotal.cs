using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    /// <summary>
    /// The number of reports of one month in a monthly summary.
    /// </summary>
    [DataContract]
    public class IncidentMonthTotal
    {
        [DataMember]
        public int Count { get; set; }
    }
}
