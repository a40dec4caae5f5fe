/*
 * Search criteria for spare parts under a client: part name, maker reference, drawing position,
 * plate sheet number, part types, a RobGreaterThanZero flag, a SearchCriteria code and paging.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel.Marine.PMS
{
    [DataContract]
    public class GlobalSpareSearchRequest
    {
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public List<string> PartTypes { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public bool RobGreaterThanZero { get; set; }
        /// <summary>
        /// A plain int with no enum here, so the consumer decides what each value selects.
        /// </summary>
        [DataMember]
        public int SearchCriteria { get; set; }
    }
}
