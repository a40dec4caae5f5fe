/*
 * An LLBLGen entity tying a company, a VesselManagementDetailEntity and a VesselOfficeTypeEntity
 * together by id strings and optional references. It also holds a delete flag, a primary value, a
 * row GUID, an update stamp and an auditing bypass flag.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class VesselOfficeServiceEntity : EntityBase2
    {
        public string CmpId { get; set; }
        public string WelnerenId { get; set; }
        public string VosId { get; set; }
        public string VosUpdatedBy { get; set; }
        public string VotId { get; set; }
        public CompanyEntity Company { get; set; }
        public VesselManagementDetailEntity VesselManagementDetail { get; set; }
        public VesselOfficeTypeEntity VesselOfficeType { get; set; }
        public bool ByPassAutoAuditing { get; set; }
        public Guid Rowguid { get; set; }
        public bool? VosDeleted { get; set; }
        /// <summary>
        /// An int? here, while VotPrimary on the office type is a bool?, so the two cannot be
        /// compared directly.
        /// </summary>
        public int? VosPrimary { get; set; }
        public DateTime VosUpdatedOn { get; set; }
    }
}
