/*
 * Asks for transaction mappings for the listed account type ids, and says whether entries without
 * a sort order are fetched.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CommonDTO
{
    [DataContract]
    public class OBAccountTransactionMappingRequest
    {
        [DataMember]
        public List<string> AccountTypeIds { get; set; }
        [DataMember]
        public bool FetchNullSortOrders { get; set; }
    }
}
