/*
 * One berth of a yard, whose berth type and dry-dock type each travel twice: as a VlkId code and
 * as a display name. It also carries dimensions and crane figures. Each numeric measurement comes
 * with its own unit string, so a number has no fixed unit by itself, and the two must be read and
 * written together.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Port
{
    [DataContract]
    public class YardBerthDetail
    {
        [DataMember]
        public string BerthTypeName { get; set; }
        [DataMember]
        public string CpoId { get; set; }
        [DataMember]
        public string DryDockTypeName { get; set; }
        [DataMember]
        public string VlkIdBerthType { get; set; }
        [DataMember]
        public string VlkIdDryDockType { get; set; }
        [DataMember]
        public string YbdBerthName { get; set; }
        [DataMember]
        public string YbdComment { get; set; }
        [DataMember]
        public string YbdCranesCapacity { get; set; }
        [DataMember]
        public bool YbdDeleted { get; set; }
        [DataMember]
        public string YbdId { get; set; }
        /// <summary>
        /// Nullable, so a berth with no recorded length sends nil rather than zero; the other
        /// decimal? and int? figures behave the same way.
        /// </summary>
        [DataMember]
        public decimal? YbdLength { get; set; }
        [DataMember]
        public string YbdLengthUnit { get; set; }
        [DataMember]
        public decimal? YbdLiftingCapacity { get; set; }
        [DataMember]
        public string YbdLiftingCapacityUnit { get; set; }
        [DataMember]
        public decimal? YbdMaxAllowedDraft { get; set; }
        [DataMember]
        public string YbdMaxAllowedDraftUnit { get; set; }
        [DataMember]
        public int? YbdNoOfCranes { get; set; }
        [DataMember]
        public decimal? YbdWidth { get; set; }
        [DataMember]
        public string YbdWidthUnit { get; set; }
        [DataMember]
        public string YrdId { get; set; }
    }
}
