/*
 * Serializable company search criteria: company id, company name and vessel name as text, plus the
 * FetInActvCoy and IsQuckSer flags, which are both false unless set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AccCompanySearchRequest
    {
        [DataMember]
        public string AccCmpId { get; set; }
        [DataMember]
        public string AccCmpName { get; set; }
        [DataMember]
        public bool FetInActvCoy { get; set; }
        [DataMember]
        public bool IsQuckSer { get; set; }
        [DataMember]
        public string VessName { get; set; }
    }
}
