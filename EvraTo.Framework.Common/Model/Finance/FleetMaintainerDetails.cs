/*
 * Links a fleet to a maintainer message, giving the fleet id and description, the message id and
 * text, and an FMPId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FleetMaintainerDetails
    {
        [DataMember]
        public string FMMId { get; set; }
        [DataMember]
        public string FMMMsg { get; set; }
        [DataMember]
        public string FMPId { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public string FltDesc { get; set; }
    }
}
