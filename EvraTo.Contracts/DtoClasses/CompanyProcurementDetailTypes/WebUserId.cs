/*
 * One B2B web user entry: its B2BuserId, a port flag, and five nullable per-feature flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.CompanyProcurementDetailTypes
{
    [DataContract]
    public class WebUserId
    {
        [DataMember]
        public string B2BuserId { get; set; }
        /// <summary>
        /// Plain bool, so it reads false when absent, while the IsUse flags below can also be null.
        /// </summary>
        [DataMember]
        public bool IsPortEnabled { get; set; }
        [DataMember]
        public bool? IsUseCatering { get; set; }
        [DataMember]
        public bool? IsUseFreight { get; set; }
        [DataMember]
        public bool? IsUseInvoice { get; set; }
        [DataMember]
        public bool? IsUsePoConfirm { get; set; }
        [DataMember]
        public bool? IsUseQuotes { get; set; }
    }
}
