/*
 * Describes one office key stakeholder mapped to a company, with department, role and position,
 * and the user's id and name. It also carries the mapping's nullable start and end dates and a
 * deleted flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.OfficeStakeholdersSetup
{
    [DataContract]
    public class OfficeKeyStakeholderDetail
    {
        [DataMember]
        public string Department { get; set; }
        [DataMember]
        public string Role { get; set; }
        [DataMember]
        public string UsrId { get; set; }
        [DataMember]
        public string UsrName { get; set; }
        [DataMember]
        public string VlkIdPosition { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string OkuId { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public DateTime? OkuStartDate { get; set; }
        [DataMember]
        public DateTime? OkuEndDate { get; set; }
        /// <summary>
        /// This is non-nullable, so a record sent without the flag reads as not deleted.
        /// </summary>
        [DataMember]
        public bool OkuDeleted { get; set; }
    }
}
