/*
 * Serializable component structure row: name and id, system area, position and maker, plus id/name
 * pairs for its parent and deck. CopyComponentAcrossCabinRequest carries lists of these, so
 * renaming a member changes the serialized shape of both contracts.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.HDM
{
    [DataContract]
    public class HDMComponentStructureResponse
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string SystemArea { get; set; }
        [DataMember]
        public string ParentPtrId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string ParentPtrName { get; set; }
        [DataMember]
        public string DeckPtrId { get; set; }
        [DataMember]
        public string DeckPtrName { get; set; }
        [DataMember]
        public string Maker { get; set; }
    }
}
