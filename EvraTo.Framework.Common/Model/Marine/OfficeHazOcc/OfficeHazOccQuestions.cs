/*
 * One question entry with its ids, lookup code, short and long descriptions and an optional
 * integer answer; the questionnaire, direct-cause and root-cause types all hold lists of it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class OfficeHazOccQuestions
    {
        [DataMember]
        public string ParentIadId { get; set; }
        [DataMember]
        public string IadId { get; set; }
        [DataMember]
        public int? Value { get; set; }
        [DataMember]
        public string LookupCode { get; set; }
        [DataMember]
        public string LongDescription { get; set; }
        [DataMember]
        public string IdcId { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}
