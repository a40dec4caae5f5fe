/*
 * Search for process log entries by process and text; numberOfRecord is an int, 0 when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class RunningProcessRequest
    {
        [DataMember]
        public int numberOfRecord { get; set; }
        [DataMember]
        public string processText { get; set; }
        [DataMember]
        public string searchText { get; set; }
    }
}
