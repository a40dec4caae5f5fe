/*
 * Request contract carrying two string keys, PosId and VesId, both null unless set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SeaPassageHeaderRequest
    {
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
