/*
 * Request contract with two string keys, VES_ID and VIV_ID, whose underscore names are also their
 * wire names.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class OrderLineHistoryRequest
    {
        [DataMember]
        public string VES_ID { get; set; }
        [DataMember]
        public string VIV_ID { get; set; }
    }
}
