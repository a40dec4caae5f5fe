/*
 * Financial year with non-nullable start and end dates, which default to DateTime.MinValue when
 * unset.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class AccountingFinancialYearEntity : EntityBase2
    {
        public DateTime AfyStartDate { get; set; }
        public DateTime AfyEndDate { get; set; }
    }
}
