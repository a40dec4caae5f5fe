using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Documents
{
    [DataContract]
    public class SaveTransferLetterResponse
    {
        [DataMember]
        public bool IsSaveSuccesful { get; set; }
    }
}
