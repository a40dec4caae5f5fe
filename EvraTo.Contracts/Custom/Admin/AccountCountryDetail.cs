/*
 * Describes one country record: its id, description, update time and user, fax and telex prefixes,
 * a flag certification flag, and an active flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Admin
{
    [DataContract]
    public class AccountCountryDetail
    {
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string CntDesc { get; set; }
        /// <summary>
        /// CntUpdatedOn is non-nullable, so when it is omitted it becomes DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime CntUpdatedOn { get; set; }
        [DataMember]
        public string CntUpdatedBy { get; set; }
        [DataMember]
        public string CntFaxPrefix { get; set; }
        [DataMember]
        public string CntTelexPrefix { get; set; }
        [DataMember]
        public string CntTelexCom { get; set; }
        [DataMember]
        public string CntTelexStd { get; set; }
        /// <summary>
        /// CntRequiresflagcertification and CntActive are plain bools, so each reads as false when
        /// not supplied.
        /// </summary>
        [DataMember]
        public bool CntRequiresflagcertification { get; set; }
        [DataMember]
        public bool CntActive { get; set; }
    }
}
