/*
 * Describes one extraordinary item by its description and FeiId, with a nullable IsDeleted flag
 * that can arrive as null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ExtraordinaryItemDetails
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string FeiId { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
    }
}
