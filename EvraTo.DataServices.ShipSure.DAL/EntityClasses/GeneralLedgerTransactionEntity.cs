/*
 * LLBLGen Pro entity exposing seven string auxiliary analysis columns of a general ledger
 * transaction.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class GeneralLedgerTransactionEntity : EntityBase2
    {
        public string GltAuxGen1 { get; set; }
        public string GltAuxVessel { get; set; }
        public string GltAuxgen3 { get; set; }
        public string GltClaims { get; set; }
        public string GltNationality { get; set; }
        public string GltRank { get; set; }
        public string GltSeasonal { get; set; }
    }
}
