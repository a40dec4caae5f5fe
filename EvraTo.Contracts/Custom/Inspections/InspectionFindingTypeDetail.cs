/*
 * Data contract pairing a DtpId with its DtpName, both strings and both null unless set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionFindingTypeDetail
    {
        [DataMember]
        public string DtpId { get; set; }
        [DataMember]
        public string DtpName { get; set; }
    }
}
