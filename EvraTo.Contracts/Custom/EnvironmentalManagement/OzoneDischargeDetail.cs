/*
 * Describes one ozone-depleting substance discharge as serialisable data. It records where the
 * substance went (atmosphere, shore or onboard) with a mass for each, the duty officer, the
 * equipment, the shore facility and a nested waste discharge record.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class OzoneDischargeDetail
    {
        [DataMember]
        public decimal? Capacity { get; set; }
        /// <summary>
        /// Each nullable flag has three states: true, false and not answered.
        /// </summary>
        [DataMember]
        public bool? Rechargefull { get; set; }
        [DataMember]
        public decimal? Mass { get; set; }
        [DataMember]
        public bool? DischargeAtmos { get; set; }
        [DataMember]
        public bool? DischargeShore { get; set; }
        [DataMember]
        public bool? DischargeOnboard { get; set; }
        [DataMember]
        public bool? Deliberate { get; set; }
        /// <summary>
        /// The per-destination masses are nullable and are not checked against Mass here.
        /// </summary>
        [DataMember]
        public decimal? AtmosMass { get; set; }
        [DataMember]
        public decimal? ShoreMass { get; set; }
        /// <summary>
        /// Non-nullable, unlike OnboardMass, so an unset date reads as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime OnboardDate { get; set; }
        [DataMember]
        public decimal? OnboardMass { get; set; }
        [DataMember]
        public string DutyOfficeRank { get; set; }
        [DataMember]
        public string DutyOfficer { get; set; }
        [DataMember]
        public string DutyOfficerId { get; set; }
        [DataMember]
        public string CrwIdTp { get; set; }
        [DataMember]
        public string OdsId { get; set; }
        [DataMember]
        public string EquipmentId { get; set; }
        [DataMember]
        public string FacilityName { get; set; }
        [DataMember]
        public string Address { get; set; }
        /// <summary>
        /// Nested record. It stays null unless it is assigned.
        /// </summary>
        [DataMember]
        public WasteDischargeDetail WasteDischargeDetail { get; set; }
        [DataMember]
        public string EquipmentName { get; set; }
        [DataMember]
        public string OdsName { get; set; }
    }
}
