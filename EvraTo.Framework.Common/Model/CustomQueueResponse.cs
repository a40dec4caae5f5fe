using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class CustomQueueResponse
    {
        [DataMember]
        public string ResponseId { get; set; }
        [DataMember]
        public bool IsSuccess { get; set; }
        [DataMember]
        public string FilePath { get; set; }
        [DataMember]
        public string MessageContent { get; set; }
        [DataMember]
        public string AdditionalInformation { get; set; }
    }
}
