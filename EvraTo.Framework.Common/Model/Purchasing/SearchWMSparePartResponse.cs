/*
 * Describes one spare part row, giving component, location, maker reference, part, unit, remark
 * and VesId strings, four quantity counts and a VivCritical flag. Each member serializes under its
 * property name, including ROB.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class SearchWMSparePartResponse
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string LocationDesc { get; set; }
        [DataMember]
        public string LocationId { get; set; }
        [DataMember]
        public string MakersRefNo { get; set; }
        [DataMember]
        public string PartId { get; set; }
        [DataMember]
        public string PartName { get; set; }
        /// <summary>
        /// The quantity members are nullable ints, so null marks a quantity that was not supplied,
        /// which is distinct from 0.
        /// </summary>
        [DataMember]
        public int? PendingOrderQty { get; set; }
        [DataMember]
        public int? ROB { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public int? RequestedOrderQty { get; set; }
        [DataMember]
        public int? TotalAllocatedQty { get; set; }
        [DataMember]
        public string Unit { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public bool? VivCritical { get; set; }
    }
}
