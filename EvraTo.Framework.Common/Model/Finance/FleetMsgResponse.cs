/*
 * Returns one fleet message as an FMMId and its FMMMessage text.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FleetMsgResponse
    {
        [DataMember]
        public string FMMId { get; set; }
        [DataMember]
        public string FMMMessage { get; set; }
    }
}
