/*
 * A general-purpose lookup entry: an identifier with several text forms, display and hint text, an
 * accessibility flag and a sort key.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class Lookup
    {
        [DataMember]
        public string Identifier { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string LongDescription { get; set; }

        [DataMember]
        public string LookupCode { get; set; }

        [DataMember]
        public string ShortCode { get; set; }

        [DataMember]
        public string Display { get; set; }
        [DataMember]
        public bool IsAccessible { get; set; }
        [DataMember]
        public string LookupText { get; set; }
        [DataMember]
        public string Hint { get; set; }
        /// <summary>
        /// The sort key is a decimal, so a value such as 1.5 can place an entry between 1 and 2.
        /// </summary>
        [DataMember]
        public decimal SortOrder { get; set; }
    }
}
