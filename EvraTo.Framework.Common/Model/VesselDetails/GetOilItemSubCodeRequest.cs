/*
 * Pairs an EnoCode string with an int EnoType; EnoType reads zero when it is not set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetOilItemSubCodeRequest
    {
        [DataMember]
        public string EnoCode { get; set; }
        [DataMember]
        public int EnoType { get; set; }
    }
}
