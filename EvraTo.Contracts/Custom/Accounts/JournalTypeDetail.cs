/*
 * Data contract for one journal type, with its code, long and short descriptions and category, all
 * strings that may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class JournalTypeDetail
    {
        [DataMember]
        public string JrnType { get; set; }
        [DataMember]
        public string JrnDesc { get; set; }
        [DataMember]
        public string JrnShortDesc { get; set; }
        [DataMember]
        public string JrnCategory { get; set; }
    }
}
