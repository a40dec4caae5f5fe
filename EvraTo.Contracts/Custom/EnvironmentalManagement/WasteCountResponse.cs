/*
 * Carries two discharge counts, one for waste discharged at sea and one at port, as plain ints
 * that read 0 when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class WasteCountResponse
    {
        [DataMember]
        public int AtSeaDischargeCount { get; set; }
        [DataMember]
        public int AtPortDischargeCount { get; set; }
    }
}
