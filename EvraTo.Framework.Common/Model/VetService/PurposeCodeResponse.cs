using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VetService
{
    [DataContract]
    public class PurposeCodeResponse
    {
        [DataMember]
        public string PurposeCodeId { get; set; }
    }
}
