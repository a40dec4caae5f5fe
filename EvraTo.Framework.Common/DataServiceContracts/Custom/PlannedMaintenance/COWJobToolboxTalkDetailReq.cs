/*
 * Request contract naming the PpwId and vessel whose toolbox talk details are wanted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class COWJobToolboxTalkDetailReq
    {
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
