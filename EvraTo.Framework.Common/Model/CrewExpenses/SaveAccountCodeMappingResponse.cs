/*
 * Outcome of saving an account-code mapping: an IsSavedSuccessfully flag, an ErrorMessage string
 * and an EacId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewExpenses
{
    [DataContract]
    public class SaveAccountCodeMappingResponse
    {
        [DataMember]
        public string ErrorMessage { get; set; }
        [DataMember]
        public int EacId { get; set; }
        [DataMember]
        public bool IsSavedSuccessfully { get; set; }
    }
}
