/*
 * Request contract for a paged list of catalogue items on one vessel. It filters by catalogue ids,
 * section, drawing position, maker reference number and part name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class CatalogueItemDetailRequest
    {
        [DataMember]
        public List<string> CatlogueIds { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        /// <summary>
        /// Plain ints, so zero arrives when the sender leaves paging unset.
        /// </summary>
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string SectionId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
