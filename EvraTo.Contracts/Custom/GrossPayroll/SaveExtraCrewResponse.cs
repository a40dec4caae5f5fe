/*
 * Returns the outcome of saving an extra crew entry: an ErrorMessage and the PecId and PpcId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class SaveExtraCrewResponse
    {
        [DataMember]
        public string ErrorMessage { get; set; }
        [DataMember]
        public string PecId { get; set; }
        [DataMember]
        public string PpcId { get; set; }
    }
}
