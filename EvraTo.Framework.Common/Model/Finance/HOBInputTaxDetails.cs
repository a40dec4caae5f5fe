/*
 * Tax code row holding a tax code with GLR, GLT, HBI, IDR and RAT ids, all plain strings that this
 * type never requires.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class HOBInputTaxDetails
    {
        [DataMember]
        public string GLRId { get; set; }
        [DataMember]
        public string GLTId { get; set; }
        [DataMember]
        public string HBIId { get; set; }
        [DataMember]
        public string IDRId { get; set; }
        [DataMember]
        public string RATId { get; set; }
        [DataMember]
        public string TaxCode { get; set; }
    }
}
