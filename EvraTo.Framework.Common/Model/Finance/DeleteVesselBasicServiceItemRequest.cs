/*
 * Carries the VbsIds of the vessel basic service items to delete in a single request.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class DeleteVesselBasicServiceItemRequest
    {
        [DataMember]
        public List<string> VbsIds { get; set; }
    }
}
