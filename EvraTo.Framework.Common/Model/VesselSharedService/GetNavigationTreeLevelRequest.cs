/*
 * Serializable request for one level of the navigation tree below a UserMenuItem, with a flag to
 * include vessels.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Model.VesselSharedService
{
    [DataContract]
    public class GetNavigationTreeLevelRequest
    {
        [DataMember]
        public UserMenuItem Item { get; set; }
        [DataMember]
        public bool ShowVessels { get; set; }
    }
}
