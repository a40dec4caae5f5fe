using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.Custom.Common
{
    /// <summary>
    /// A responsibility a user holds for a vessel: the kind, the user and the user's office.
    /// </summary>
    [DataContract]
    public class UserResponsibilityDetail
    {
        [DataMember]
        public VesselResponsibilityType VesselResponsibilityType { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string OfficeName { get; set; }
    }
}
