/*
 * Generic activity template record holding identifiers, activity text, system area, reference
 * number, interval, update audit fields and a set of applicability flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class GenericActivityDetail
    {
        /// <summary>
        /// This date is non-nullable, so a missing value deserializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime RagUpdatedOn { get; set; }
        [DataMember]
        public string RagId { get; set; }
        [DataMember]
        public string RagActivity { get; set; }
        [DataMember]
        public string RagUpdatedSite { get; set; }
        [DataMember]
        public string RagUpdatedBy { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string SystemAreaDescription { get; set; }
        [DataMember]
        public string RalIdType { get; set; }
        /// <summary>
        /// RagRef and RagInterval are ints and default to 0 when absent.
        /// </summary>
        [DataMember]
        public int RagRef { get; set; }
        [DataMember]
        public int RagInterval { get; set; }
        /// <summary>
        /// The vessel-category flags are independent bools, and nothing here stops RagIsAllVessel
        /// from being true alongside RagIsCargoVessel or RagIsLeisureVessel.
        /// </summary>
        [DataMember]
        public bool RagIsCargoVessel { get; set; }
        [DataMember]
        public bool RagIsLeisureVessel { get; set; }
        [DataMember]
        public bool RagIsAllVessel { get; set; }
        [DataMember]
        public bool RagIsOffshore { get; set; }
        [DataMember]
        public bool RagIsOfficeTemplate { get; set; }
        [DataMember]
        public bool RagActive { get; set; }
        [DataMember]
        public bool RagApplicableForPMSReschedule { get; set; }
    }
}
