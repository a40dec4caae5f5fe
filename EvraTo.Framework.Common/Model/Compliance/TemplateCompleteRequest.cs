using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Compliance
{
    [DataContract]
    public class TemplateCompleteRequest
    {
        [DataMember]
        public string TemplateId { get; set; }
    }
}
