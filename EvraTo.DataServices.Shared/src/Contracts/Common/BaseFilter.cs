/*
 * Carries a free-text search string and a flag, false by default, for searching with filters.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class BaseFilter
    {
        [DataMember]
        public string SearchString { get; set; }

        [DataMember]
        public bool SearchWithFilters { get; set; }
    }
}
