using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class TrackBallInfoEventArgs
    {
        [DataMember]
        public string Context { get; set; }
    }
}
