/*
 * Holds one communication type row: CtcId and CtyId identifiers, name, type and satcom strings,
 * and CtyPreferredSeq. CtyPreferredSeq is a nullable int and may be absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class CommunicationTypeDetail
    {
        [DataMember]
        public string CtcId { get; set; }
        [DataMember]
        public string CtyId { get; set; }
        [DataMember]
        public string CtyName { get; set; }
        [DataMember]
        public int? CtyPreferredSeq { get; set; }
        [DataMember]
        public string CtySatcom { get; set; }
        [DataMember]
        public string CtyType { get; set; }
    }
}
