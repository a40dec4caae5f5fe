/*
 * Lookup result row holding only a fixed asset project's short code and description.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class FixedAssetProjectLookupSearchResponse
    {
        [DataMember]
        public string ShortCode { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}
