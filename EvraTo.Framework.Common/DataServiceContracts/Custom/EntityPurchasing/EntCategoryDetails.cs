/*
 * Pairs an EppId with its EppName as a simple id and label row.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntCategoryDetails
    {
        [DataMember]
        public string EppId { get; set; }
        [DataMember]
        public string EppName { get; set; }
    }
}
