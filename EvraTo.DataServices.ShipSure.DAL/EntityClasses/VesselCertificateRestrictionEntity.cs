/*
 * An LLBLGen entity for a certificate restriction. Its string ids sit beside optional
 * VescertmasterEntity, VesselGeneralTypeEntity and VestypeEntity references, plus a date, a delete
 * flag, units and an operator string.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class VesselCertificateRestrictionEntity : EntityBase2
    {
        public DateTime? CrtrestDate { get; set; }
        public bool? CrtRestDelete { get; set; }
        public Guid Rowguid { get; set; }
        public decimal? Units { get; set; }
        public string CrtId { get; set; }
        public string CrtRestId { get; set; }
        public string CrtRstId { get; set; }
        public string Operator { get; set; }
        public string VgtId { get; set; }
        public string VtyId { get; set; }
        /// <summary>
        /// These references are plain properties apart from the id strings above, so setting one
        /// here does not change the other.
        /// </summary>
        public VescertmasterEntity Vescertmaster { get; set; }
        public VesselGeneralTypeEntity VesselGeneralType { get; set; }
        public VestypeEntity Vestype { get; set; }
    }
}
