using System.Runtime.Serialization;

namespace EvraTo.Contracts.Jobs
{
    [DataContract]
    public class TimeLineVisualizationState
    {
        [DataMember]
        public string Rounder { get; set; }
    }
}
