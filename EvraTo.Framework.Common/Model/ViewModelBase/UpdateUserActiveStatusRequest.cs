using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ViewModelBase
{
    [DataContract]
    public class UpdateUserActiveStatusRequest
    {
        [DataMember]
        public bool ActiveStatus { get; set; }
        [DataMember]
        public string UserId { get; set; }
    }
}
