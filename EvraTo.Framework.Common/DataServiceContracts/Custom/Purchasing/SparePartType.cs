/*
 * Pairs a spare part type's id and name with a list of order type ids. The list is null, not
 * empty, when the message leaves it out.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing
{
    [DataContract]
    public class SparePartType
    {
        [DataMember]
        public string SptId { get; set; }
        [DataMember]
        public string SptName { get; set; }
        [DataMember]
        public List<string> OrderTypes { get; set; }
    }
}
