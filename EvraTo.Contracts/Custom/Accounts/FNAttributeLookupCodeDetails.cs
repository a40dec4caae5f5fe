/*
 * Carries one lookup code entry with its id, name, description, parameter and code, plus an
 * optional sort order.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class FNAttributeLookupCodeDetails
    {
        [DataMember]
        public string FlnId { get; set; }
        [DataMember]
        public string FlnDescription { get; set; }
        [DataMember]
        public string FlnParam { get; set; }
        [DataMember]
        public string FlnName { get; set; }
        [DataMember]
        public string FlnLookupCode { get; set; }
        /// <summary>
        /// Nullable, so entries without a sort order come through as null rather than zero.
        /// </summary>
        [DataMember]
        public int? FlnSortOrder { get; set; }
    }
}
