/*
 * Describes one answer list library entry: ids, name, description, flags and counts. EllIdParent
 * lets an entry refer to another entry by its EllId. Sequence and TotalQuestionsMapped are
 * nullable, so they can be absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.EnvironmentalManagement
{
    [DataContract]
    public class EnvmanAdditionalDetailsAnswerListLibraryResponse
    {
        [DataMember]
        public string EllId { get; set; }
        [DataMember]
        public string EllDescription { get; set; }
        [DataMember]
        public string EllIdParent { get; set; }
        [DataMember]
        public string EllName { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public int? Sequence { get; set; }
        [DataMember]
        public int? TotalQuestionsMapped { get; set; }
    }
}
