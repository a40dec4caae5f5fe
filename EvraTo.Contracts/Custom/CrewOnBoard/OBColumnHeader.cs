/*
 * Describes one column header by id and display name, with a group name for grouping headers.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class OBColumnHeader
    {
        [DataMember]
        public string GroupName { get; set; }
        [DataMember]
        public string HeaderId { get; set; }
        [DataMember]
        public string HeaderName { get; set; }
    }
}
