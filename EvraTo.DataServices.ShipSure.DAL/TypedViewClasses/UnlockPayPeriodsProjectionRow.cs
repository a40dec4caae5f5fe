/*
 * One result row of a pay period unlock: a nullable decimal error type, a message, a pay id and
 * PpcId.
 */
namespace EvraTo.DataServices.ShipSure.DAL.TypedViewClasses
{
    public class UnlockPayPeriodsProjectionRow
    {
        public decimal? ErrorType { get; set; }
        public string ErrorMessage { get; set; }
        public string Payid { get; set; }
        public string PpcId { get; set; }
    }
}
