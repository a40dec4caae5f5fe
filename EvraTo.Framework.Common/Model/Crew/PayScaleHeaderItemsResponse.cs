/*
 * Returns a header's item names as shared Lookup entries, together with item details and wage
 * elements and contributions. Each list deserializes as null, not empty, when absent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class PayScaleHeaderItemsResponse
    {
        [DataMember]
        public List<Lookup> PayScaleItemNames { get; set; }
        [DataMember]
        public List<PayScaleItemsDetails> PayScaleItemsDetails { get; set; }
        [DataMember]
        public List<WageElementsAndContributions> EarningsAndContribution { get; set; }
    }
}
