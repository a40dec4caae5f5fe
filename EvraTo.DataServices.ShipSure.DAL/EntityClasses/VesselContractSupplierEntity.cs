/*
 * An LLBLGen entity linking a contract supplier to a company. Every scalar is nullable, and the
 * CompanyEntity and ContractSupplierTypeEntity references are optional.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class VesselContractSupplierEntity : EntityBase2
    {
        /// <summary>
        /// Nullable here, unlike the Rowguid of most entities in this folder, so a row may carry no
        /// GUID.
        /// </summary>
        public Guid? Rowguid { get; set; }
        public bool? VcsDeleted { get; set; }
        public DateTime? VcsEndDate { get; set; }
        public bool? VcsBelvito { get; set; }
        public DateTime? VcsStartDate { get; set; }
        public short? VcsStatus { get; set; }
        public byte? VcsTier { get; set; }
        public DateTime? VcsUpdatedOn { get; set; }
        public string CompanyId { get; set; }
        public string VcsCmpId { get; set; }
        public CompanyEntity Company { get; set; }
        public ContractSupplierTypeEntity ContractSupplierType { get; set; }
    }
}
