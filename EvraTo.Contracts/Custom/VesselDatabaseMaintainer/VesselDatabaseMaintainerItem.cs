/*
 * Describes one entry in a vessel database maintainer list, pairing lookup ids with their display
 * text, such as DatabaseTypeId with DatabaseType and CreatedById with CreatedBy.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VesselDatabaseMaintainer
{
    [DataContract]
    public class VesselDatabaseMaintainerItem
    {
        /// <summary>
        /// No DataMember Name is set, so property names such as VDD_ID and Ves_Id are the
        /// serialized names, and renaming one changes the wire contract.
        /// </summary>
        [DataMember]
        public string VDD_ID { get; set; }
        [DataMember]
        public string Ves_Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string DatabaseTypeId { get; set; }
        [DataMember]
        public string DatabaseType { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string CreatedById { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        /// <summary>
        /// These dates are nullable, so an unknown date can be sent as absent.
        /// </summary>
        [DataMember]
        public DateTime? CreatedDate { get; set; }
        [DataMember]
        public DateTime? ManagementStartDate { get; set; }
        [DataMember]
        public string ManagementType { get; set; }
        [DataMember]
        public string LinkedSever { get; set; }
        [DataMember]
        public string SSVersion { get; set; }
        [DataMember]
        public string SSVersionId { get; set; }
    }
}
