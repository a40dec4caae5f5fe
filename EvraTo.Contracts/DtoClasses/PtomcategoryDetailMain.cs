/*
 * One category entry with CatId, Name, a Status flag, the CatParentId of its parent and an int
 * Level, so categories link upward through parent ids.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class PtomcategoryDetailMain
    {
        [DataMember]
        public string CatId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public bool Status { get; set; }
        [DataMember]
        public string CatParentId { get; set; }
        [DataMember]
        public int Level { get; set; }
    }
}
