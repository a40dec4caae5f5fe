/*
 * Carries a save outcome as a data contract: a success flag, the saved id and a message;
 * IsSaveSuccesful reads false when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Documents
{
    [DataContract]
    public class SaveTransferLetterResponse
    {
        [DataMember]
        public bool IsSaveSuccesful { get; set; }
        [DataMember]
        public string CrewSalaryTransferId { get; set; }
        [DataMember]
        public string Message { get; set; }
    }
}
