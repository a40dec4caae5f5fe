/*
 * Describes one node of a vessel correction category tree as a data contract. Child nodes nest
 * through ChildCategories, so a whole tree travels in a single serialized object.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class PosVesselCorrectionCategoryMappingDetail
    {
        [DataMember]
        public string PlkId { get; set; }
        [DataMember]
        public string LookupCode { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int? SortIndex { get; set; }
        [DataMember]
        public bool? IsApplicableForVessel { get; set; }
        [DataMember]
        public string DetailsViewName { get; set; }
        [DataMember]
        public string Geometry { get; set; }
        [DataMember]
        public string ParentId { get; set; }
        /// <summary>
        /// ChildCategories makes the type recursive. A leaf may carry a null or an empty list, and
        /// code that walks the tree must allow for both.
        /// </summary>
        [DataMember]
        public List<PosVesselCorrectionCategoryMappingDetail> ChildCategories { get; set; }
    }
}
