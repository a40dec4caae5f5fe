/*
 * An LLBLGen entity holding a row GUID, a short code and an update time. It also holds start and
 * end dates for management, running management, summer and winter budgets, and summer and winter
 * seasons.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class VessaccompEntity : EntityBase2
    {
        public Guid Rowguid { get; set; }
        /// <summary>
        /// Each start and end date is a separate nullable property, and nothing here checks that a
        /// start precedes its end.
        /// </summary>
        public DateTime? VccMgmtEnd { get; set; }
        public DateTime? VccMgmtStart { get; set; }
        public DateTime? VccRunMgmtEnd { get; set; }
        public DateTime? VccRunMgmtStart { get; set; }
        public DateTime? VccSummerBudgetEnd { get; set; }
        public DateTime? VccSummerBudgetStart { get; set; }
        public DateTime? VccSummerSeasonEnd { get; set; }
        public DateTime? VccSummerSeasonStart { get; set; }
        /// <summary>
        /// Non-nullable, so it reads DateTime.MinValue until assigned.
        /// </summary>
        public DateTime VccUpdatedOn { get; set; }
        public DateTime? VccWinterBudgetEnd { get; set; }
        public DateTime? VccWinterBudgetStart { get; set; }
        public DateTime? VccWinterSeasonEnd { get; set; }
        public DateTime? VccWinterSeasonStart { get; set; }
        public string VccShortCode { get; set; }
    }
}
