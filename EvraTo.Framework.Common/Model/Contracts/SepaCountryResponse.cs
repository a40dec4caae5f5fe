/*
 * Describes a SEPA country by its description, id and ISO code, plus an SpcId, as a serializable
 * response.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Contracts
{
    [DataContract]
    public class SepaCountryResponse
    {
        [DataMember]
        public string CntDesc { get; set; }
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string CntIso { get; set; }
        [DataMember]
        public string SpcId { get; set; }
    }
}
