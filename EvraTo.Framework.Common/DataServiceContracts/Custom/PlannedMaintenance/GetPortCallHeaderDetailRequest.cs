/*
 * Request for a port call header, keyed by PosId and PsfId, which stay null if omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GetPortCallHeaderDetailRequest
    {
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string PsfId { get; set; }
    }
}
