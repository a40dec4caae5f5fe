/*
 * An LLBLGen entity with the string VesPiclub and an optional insurance CompanyEntity reference.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class VesselEntity : EntityBase2
    {
        public string VesPiclub { get; set; }
        public CompanyEntity InsuranceCompany { get; set; }
    }
}
