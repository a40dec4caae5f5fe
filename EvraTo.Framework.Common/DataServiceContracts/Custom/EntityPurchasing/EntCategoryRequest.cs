/*
 * Carries a list of EppId strings for a category lookup; the list is null until assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntCategoryRequest
    {
        [DataMember]
        public List<string> EppIds { get; set; }
    }
}
