/*
 * A CII cargo discharge setup entry with its category, type and equipment count, plus the
 * attribute rows and nested entries below it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class CIICargoDischargeSetupDetail
    {
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public string CdsId { get; set; }
        [DataMember]
        public string DefaultPgrId { get; set; }
        [DataMember]
        public int? EquipmentCount { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public string PlkIdCategory { get; set; }
        [DataMember]
        public string PlkIdType { get; set; }
        [DataMember]
        public string TypeName { get; set; }
        [DataMember]
        public string VesId { get; set; }
        /// <summary>
        /// Each attribute row carries its own CdsId, which nothing here checks against this entry's
        /// CdsId. The list may be null.
        /// </summary>
        [DataMember]
        public List<CIICargoDischargeSetupAttributeDetail> AttributeDetails { get; set; }
        /// <summary>
        /// Holds this same type, so entries can nest to any depth. The DataContract is declared
        /// without IsReference, so the entries must form a tree: an entry reachable from its own
        /// TypeList makes serialization fail.
        /// </summary>
        [DataMember]
        public List<CIICargoDischargeSetupDetail> TypeList { get; set; }
    }
}
