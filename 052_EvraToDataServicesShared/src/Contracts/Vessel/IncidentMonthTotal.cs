using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class IncidentMonthTotal
    {
        [DataMember]
        public int Count { get; set; }
    }
}
