/*
 * Sends crew identifiers, a vessel id, Password and Pin strings and an IsPassword flag for
 * authenticating a crew login.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class AuthenticateCrewLoginPinRequest
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewTempId { get; set; }
        /// <summary>
        /// IsPassword is a non-nullable bool, so an omitted value reads as false.
        /// </summary>
        [DataMember]
        public bool IsPassword { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public string Pin { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
