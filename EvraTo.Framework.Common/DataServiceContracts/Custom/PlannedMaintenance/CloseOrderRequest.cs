/*
 * Request contract wrapping one CloseOrderDetail with a RefetchAfterSave flag. The flag is a plain
 * bool, so it is false when absent.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class CloseOrderRequest
    {
        [DataMember]
        public CloseOrderDetail Item { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
