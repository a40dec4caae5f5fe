/*
 * Pairs a coyId with a legalCmpId, both strings sent under their lowercase wire names.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CoyLegalCompanyRequestV2
    {
        [DataMember]
        public string coyId { get; set; }
        [DataMember]
        public string legalCmpId { get; set; }
    }
}
