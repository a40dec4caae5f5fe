/*
 * LLBLGen Pro company entity with name, id, address, string flag columns, country id and an
 * optional Country navigation.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class CompanyEntity : EntityBase2
    {
        public string CmpName { get; set; }
        public string CmpId { get; set; }
        public string CmpBelvito { get; set; }
        public string CmpDeleted { get; set; }
        public string CmpIso9000 { get; set; }
        public string CmpRatingId { get; set; }
        public string CntId { get; set; }
        public string CmpAddr { get; set; }
        /// <summary>
        /// Null unless loaded; CntId still holds the key.
        /// </summary>
        public CountryEntity Country { get; set; }
    }
}
