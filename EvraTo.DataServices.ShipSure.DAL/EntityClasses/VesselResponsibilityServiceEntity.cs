/*
 * An LLBLGen entity assigning a user and a responsibility type to a VesselManagementDetailEntity.
 * It holds id strings, optional references, a key contact flag, a validity window, a delete flag
 * and update stamps.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class VesselResponsibilityServiceEntity : EntityBase2
    {
        public string RoleIdentifier { get; set; }
        public Guid Rowguid { get; set; }
        public string UsrId { get; set; }
        public string WelnerenId { get; set; }
        public bool? VrsDeleted { get; set; }
        public string VrsId { get; set; }
        public bool? VrsKeyContact { get; set; }
        public string VrsUpdatedBy { get; set; }
        public DateTime VrsUpdatedOn { get; set; }
        /// <summary>
        /// Either end of the validity window may be null, and nothing here checks that VrsValidFrom
        /// precedes VrsValidTo.
        /// </summary>
        public DateTime? VrsValidFrom { get; set; }
        public DateTime? VrsValidTo { get; set; }
        public string VrtId { get; set; }
        public UserDetailEntity UserDetail { get; set; }
        public VesselManagementDetailEntity VesselManagementDetail { get; set; }
        public VesselResponsibilityTypeEntity VesselResponsibilityType { get; set; }
        public bool ByPassAutoAuditing { get; set; }
    }
}
