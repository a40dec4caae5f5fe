/*
 * Links a catalogue id to CsaId and PgrId and carries a component name and deleted flag, with no
 * logic.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CatalogueSystemareaDetail
    {
        [DataMember]
        public string CatId { get; set; }
        [DataMember]
        public string CsaId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public bool VesselComponentPvcDeleted { get; set; }
        [DataMember]
        public string VesselComponentPvcName { get; set; }
    }
}
