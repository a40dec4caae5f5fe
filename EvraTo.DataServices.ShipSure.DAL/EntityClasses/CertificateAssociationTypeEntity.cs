/*
 * Association type with id, name, nullable deleted flag and row guid.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class CertificateAssociationTypeEntity : EntityBase2
    {
        public bool? CatDeleted { get; set; }
        public string CatId { get; set; }
        public string CatTypeName { get; set; }
        public Guid Rowguid { get; set; }
    }
}
