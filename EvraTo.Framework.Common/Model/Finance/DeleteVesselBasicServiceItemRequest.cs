using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class DeleteVesselBasicServiceItemRequest
    {
        [DataMember]
        public string VbsIds { get; set; }
    }
}
