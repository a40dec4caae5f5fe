/*
 * One inventory item to move, split into new, reconditioned and used counts; plain ints, so an
 * omitted count arrives as 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class MoveSpareListRequest
    {
        [DataMember]
        public int NewStockCount { get; set; }
        [DataMember]
        public int ReconditionedStockCount { get; set; }
        [DataMember]
        public int UsedStockCount { get; set; }
        [DataMember]
        public string VivId { get; set; }
    }
}
