/*
 * Requests lookup data by a status id and the VesOrOfficeFlag string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class LookupTableDataRequest
    {
        [DataMember]
        public int StatusId { get; set; }
        [DataMember]
        public string VesOrOfficeFlag { get; set; }
    }
}
