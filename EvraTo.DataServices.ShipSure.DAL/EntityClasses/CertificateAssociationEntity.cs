/*
 * Links a certificate to an association type, with number, audit fields, row guid and navigation
 * properties to the type and certificate master.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class CertificateAssociationEntity : EntityBase2
    {
        /// <summary>
        /// Nullable bool, so deleted can be true, false or unknown.
        /// </summary>
        public bool? CraDeleted { get; set; }
        public DateTime CraUpdatedOn { get; set; }
        public Guid Rowguid { get; set; }
        public string CatId { get; set; }
        public string CraId { get; set; }
        public string CraNumber { get; set; }
        public string CraUpdatedBy { get; set; }
        public string CrtId { get; set; }
        /// <summary>
        /// The navigation properties stay null unless filled in; CatId and CrtId hold the keys.
        /// </summary>
        public CertificateAssociationTypeEntity CertificateAssociationType { get; set; }
        public VescertmasterEntity Vescertmaster { get; set; }
    }
}
