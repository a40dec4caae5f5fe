using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ViewModelBase
{
    [DataContract]
    public class ResetUserPinRequest
    {
        [DataMember]
        public string UserId { get; set; }
    }
}
