/*
 * An LLBLGen entity pairing details text and a type string with a VesparticularTypeEntity
 * reference, which may be null.
 */
using System.Collections.Generic;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class VesparticularEntity : EntityBase2
    {
        public string PtrDetails { get; set; }
        public VesparticularTypeEntity ParticularType { get; set; }
        public string PtrType { get; set; }
    }
}
