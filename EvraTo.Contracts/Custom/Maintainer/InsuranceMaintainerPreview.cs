/*
 * A preview of insurance for a vessel (VesId, PviId), naming the broker with its CmpIdBroker and
 * the party in InsuredBy, with HM and PI start and end dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class InsuranceMaintainerPreview
    {
        [DataMember]
        public string BrokerName { get; set; }
        [DataMember]
        public string InsuredBy { get; set; }
        [DataMember]
        public string PviId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        /// <summary>
        /// Each date is nullable, and the class does not check that a start date precedes its end
        /// date.
        /// </summary>
        [DataMember]
        public DateTime? HMEndDate { get; set; }
        [DataMember]
        public DateTime? HMStartDate { get; set; }
        [DataMember]
        public DateTime? PIEndDate { get; set; }
        [DataMember]
        public DateTime? PIStartDate { get; set; }
        [DataMember]
        public string CmpIdBroker { get; set; }
    }
}
