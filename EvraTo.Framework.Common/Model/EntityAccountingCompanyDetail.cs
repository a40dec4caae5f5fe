/*
 * Serializable pair of an accounting company name and a flag that marks the company inactive.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class EntityAccountingCompanyDetail
    {
        [DataMember]
        public string AccountingCompanyName { get; set; }
        [DataMember]
        public bool IsInactive { get; set; }
    }
}
