/*
 * Describes a machinery discharge: the waste discharge detail, an internal discharge part, the OWS
 * flag, voyage, an internal flag, the oil record and an approval flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class MachineryDischargeDetail
    {
        [DataMember]
        public WasteDischargeDetail WasteDischargeDetail { get; set; }
        [DataMember]
        public InternalWasteDischarge InternalWasteDischarge { get; set; }
        /// <summary>
        /// IsOws is nullable here, unlike the plain bool in MachineryWasteTypeRequest, so null
        /// means it was not set.
        /// </summary>
        [DataMember]
        public bool? IsOws { get; set; }
        [DataMember]
        public string VoyId { get; set; }
        [DataMember]
        public bool IsInternal { get; set; }
        [DataMember]
        public OilRecord OilRecord { get; set; }
        [DataMember]
        public bool IsAutoApproved { get; set; }
    }
}
