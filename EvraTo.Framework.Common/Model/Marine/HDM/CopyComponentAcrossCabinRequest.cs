/*
 * Serializable request naming a vessel, a SourcePtrId and a list of components to copy, reusing
 * HDMComponentStructureResponse as the list's element type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.HDM
{
    [DataContract]
    public class CopyComponentAcrossCabinRequest
    {
        [DataMember]
        public List<HDMComponentStructureResponse> ComponentList { get; set; }
        [DataMember]
        public string SourcePtrId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
