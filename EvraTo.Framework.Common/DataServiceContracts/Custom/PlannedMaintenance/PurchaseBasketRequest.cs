/*
 * Request contract that sends a list of component identifiers for one vessel; the list is null
 * unless a caller sets it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PurchaseBasketRequest
    {
        [DataMember]
        public List<string> ComponentIds { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
