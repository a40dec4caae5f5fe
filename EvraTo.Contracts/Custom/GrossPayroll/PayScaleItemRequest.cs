/*
 * Carries search criteria as a list of nullable int types plus code, name and formula strings, and
 * the list may itself contain null entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayScaleItemRequest
    {
        [DataMember]
        public List<int?> PsnType { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Formula { get; set; }
    }
}
