/*
 * A country description paired with its id, serialized as a data contract and nested in company
 * details.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class CountryEntityDetails
    {
        [DataMember]
        public string CntDesc { get; set; }
        [DataMember]
        public string CntId { get; set; }
    }
}
