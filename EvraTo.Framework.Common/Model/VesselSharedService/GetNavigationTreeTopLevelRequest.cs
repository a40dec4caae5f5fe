/*
 * Serializable request for the top level of the navigation tree: the menu item types to leave out,
 * plus flags for showing vessels and for preloading the user's fleet.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Model.VesselSharedService
{
    [DataContract]
    public class GetNavigationTreeTopLevelRequest
    {
        [DataMember]
        public List<UserMenuItemType> Exclusions { get; set; }
        [DataMember]
        public bool PreloadUserFleet { get; set; }
        [DataMember]
        public bool ShowVessels { get; set; }
    }
}
