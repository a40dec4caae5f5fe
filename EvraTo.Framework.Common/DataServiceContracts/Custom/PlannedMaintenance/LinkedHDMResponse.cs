/*
 * Response row for a linked HDM record: crew names and ids, cabin, equipment, defect description
 * and number, site type, status and due date. Status and site type each arrive as an id plus a
 * description, and status also carries a short code.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class LinkedHDMResponse
    {
        [DataMember]
        public string CabinName { get; set; }
        /// <summary>
        /// First, middle and last names arrive as three separate strings, so the consumer assembles
        /// any display form.
        /// </summary>
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewIdTp { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string DefectDescription { get; set; }
        /// <summary>
        /// Nullable, so a record without a due date arrives as null rather than DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string EquipmentName { get; set; }
        [DataMember]
        public string HdwId { get; set; }
        [DataMember]
        public string HotelDefectNumber { get; set; }
        [DataMember]
        public string ReferenceHdwId { get; set; }
        [DataMember]
        public string SiteTypeDescription { get; set; }
        [DataMember]
        public string SiteTypeId { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string VmaId { get; set; }
    }
}
