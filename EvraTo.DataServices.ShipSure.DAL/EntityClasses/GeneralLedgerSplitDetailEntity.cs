/*
 * Split detail for a general ledger transaction, with calculation method, type, date range, audit
 * fields and a navigation back to the transaction.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class GeneralLedgerSplitDetailEntity : EntityBase2
    {
        public string GltId { get; set; }
        public string GsdCalcMethod { get; set; }
        /// <summary>
        /// Either bound of the date range may be null.
        /// </summary>
        public DateTime? GsdEndDate { get; set; }
        public string GsdId { get; set; }
        public DateTime? GsdStartDate { get; set; }
        public string GsdType { get; set; }
        public string GsdUpdatedBy { get; set; }
        public DateTime GsdUpdatedOn { get; set; }
        public Guid Rowguid { get; set; }
        /// <summary>
        /// Null unless loaded; GltId carries the key.
        /// </summary>
        public GeneralLedgerTransactionEntity GeneralLedgerTransaction { get; set; }
        public bool ByPassAutoAuditing { get; set; }
    }
}
