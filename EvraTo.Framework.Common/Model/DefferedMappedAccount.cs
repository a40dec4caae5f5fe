/*
 * One mapped account as a data contract: an account code with its description, plus a DcgId with
 * the DigDescription text.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class DefferedMappedAccount
    {
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string DcgId { get; set; }
        [DataMember]
        public string AccountCodeDescription { get; set; }
        [DataMember]
        public string DigDescription { get; set; }
    }
}
