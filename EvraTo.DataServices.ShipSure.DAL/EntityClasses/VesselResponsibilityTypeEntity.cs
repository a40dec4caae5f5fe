/*
 * An LLBLGen entity for a responsibility type: id, description, department id, sequence, key
 * contact and delete flags, and update stamps.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class VesselResponsibilityTypeEntity : EntityBase2
    {
        public bool? VrtDeleted { get; set; }
        public bool? VrtKeyContact { get; set; }
        public int? VrtSequence { get; set; }
        public DateTime VrtUpdatedOn { get; set; }
        public string VrtUpdateBy { get; set; }
        public string VrtDesc { get; set; }
        public string VrtId { get; set; }
        public string DepId { get; set; }
    }
}
