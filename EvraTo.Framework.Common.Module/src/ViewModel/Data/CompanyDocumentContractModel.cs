/*
 * Shapes a vessel mapping request for XML serialization: a VesselGroupIds root element holding one
 * VesselGroupId element per item.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    [XmlRoot("VesselGroupIds", Namespace = "", IsNullable = true)]
    [XmlType(AnonymousType = true)]
    public class VesselMappingRequest
    {
        [XmlElement("VesselGroupId")]
        public List<VesselMappingRequestItem> Items { get; set; }
    }

    [XmlType(TypeName = "VesselGroupId", AnonymousType = true)]
    public class VesselMappingRequestItem
    {
        /// <summary>
        /// Serialized as GroupId, so the property name and the XML element name differ;
        /// SubCategoryId and SubGroupId differ in the same way.
        /// </summary>
        [XmlElement("GroupId")]
        public string CategoryId { get; set; }
        [XmlElement("SubGroupId")]
        public string SubCategoryId { get; set; }
    }
}
