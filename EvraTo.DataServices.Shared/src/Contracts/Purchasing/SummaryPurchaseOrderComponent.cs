/*
 * Summary of one component tied to a purchase order: its id, name, maker, serial, type, designer
 * and equipment category, with flags for critical and marketplace components.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class SummaryPurchaseOrderComponent
    {
        [DataMember]
        public string ComponentId { get; set; }

        [DataMember]
        public string ComponentName { get; set; }

        [DataMember]
        public string Maker { get; set; }

        [DataMember]
        public string Serial { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string Designer { get; set; }

        /// <summary>
        /// A plain bool, so a value that is never set reads as false.
        /// </summary>
        [DataMember]
        public bool CriticalComponent { get; set; }

        [DataMember]
        public string EquipCategoryName { get; set; }

        [DataMember]
        public bool IsMarketPlace { get; set; }
    }
}
