using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Enumerations
{
    [DataContract]
    public class UserLoginLogDetail
    {
        [DataMember]
        public string UserId { get; set; }
    }
}
