/*
 * One company link row; isDeleted and ccId are non-nullable, so missing values arrive as false and
 * 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CoyCompanyDetailsV2
    {
        [DataMember]
        public string legalCmpId { get; set; }
        [DataMember]
        public string cmpId { get; set; }
        [DataMember]
        public bool isDeleted { get; set; }
        [DataMember]
        public int ccId { get; set; }
    }
}
