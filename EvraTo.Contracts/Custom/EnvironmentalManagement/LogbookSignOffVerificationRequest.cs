/*
 * Carries user, login and crew identifiers together with a password for verifying a logbook
 * sign-off; all five are plain string data members.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class LogbookSignOffVerificationRequest
    {
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string UserLoginId { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewIdTemp { get; set; }
    }
}
