/*
 * Describes one vessel communication entry as a serializable contract. It holds ids, a number, a
 * provider, a description and names, plus a validity window of nullable start and expiry dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class VesselCommunicationDetails
    {
        /// <summary>
        /// This flag is nullable, unlike ComDeleted, so it can be left unset rather than forced to
        /// false.
        /// </summary>
        [DataMember]
        public bool? ComPrimaryContact { get; set; }
        [DataMember]
        public DateTime? ComExpiryDate { get; set; }
        [DataMember]
        public string ComId { get; set; }
        [DataMember]
        public string ComNumber { get; set; }
        [DataMember]
        public string ComProvider { get; set; }
        [DataMember]
        public DateTime? ComStartDate { get; set; }
        [DataMember]
        public bool ComDeleted { get; set; }
        [DataMember]
        public string ComDesc { get; set; }
        [DataMember]
        public string CtyId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string CmpName { get; set; }
        [DataMember]
        public string CtyName { get; set; }
    }
}
