/*
 * Single-field request contract that passes one order line identifier as a string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class OrderLineSerialNumberDetailRequest
    {
        [DataMember]
        public string OrderLineId { get; set; }
    }
}
