/*
 * An LLBLGen entity for an office type: id, description, sequence, delete and primary flags, and
 * who updated it and when.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class VesselOfficeTypeEntity : EntityBase2
    {
        public string VotUpdateBy { get; set; }
        public DateTime VotUpdatedOn { get; set; }
        public bool? VotDeleted { get; set; }
        public bool? VotPrimary { get; set; }
        public string VotDesc { get; set; }
        public string VotId { get; set; }
        public int? VotSequence { get; set; }
    }
}
