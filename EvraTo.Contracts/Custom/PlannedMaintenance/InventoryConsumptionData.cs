/*
 * Data contract holding one year's used and received quantities as whole numbers.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class InventoryConsumptionData
    {
        /// <summary>
        /// Plain int; no range check is applied.
        /// </summary>
        [DataMember]
        public int Year { get; set; }
        [DataMember]
        public int UsedQuantity { get; set; }
        [DataMember]
        public int ReceivedQuantity { get; set; }
    }
}
