/*
 * Links a catalogue, through CatId, to one vessel and carries that vessel's descriptive fields:
 * name, flag, type, owner and VesselImonumber.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Catalogue
{
    [DataContract]
    public class CatalogueVesselDetail
    {
        [DataMember]
        public string CatId { get; set; }
        [DataMember]
        public string CvId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselImonumber { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselVesFlag { get; set; }
        /// <summary>
        /// The vessel type travels as two separate members, VesselVtyId for the id and VestypeDesc
        /// for the text.
        /// </summary>
        [DataMember]
        public string VesselVtyId { get; set; }
        [DataMember]
        public string VestypeDesc { get; set; }
        [DataMember]
        public string VesselOwner { get; set; }
    }
}
