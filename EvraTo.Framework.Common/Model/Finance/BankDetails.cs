/*
 * Serializable pair of an abgId string and a bankName string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class BankDetails
    {
        [DataMember]
        public string abgId { get; set; }
        [DataMember]
        public string bankName { get; set; }
    }
}
