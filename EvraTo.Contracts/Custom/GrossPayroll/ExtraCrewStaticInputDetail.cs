/*
 * Holds a PECId, a PSNId and a nullable PPEValue that stays null when not supplied.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ExtraCrewStaticInputDetail
    {
        [DataMember]
        public string PECId { get; set; }
        [DataMember]
        public decimal? PPEValue { get; set; }
        [DataMember]
        public string PSNId { get; set; }
    }
}
