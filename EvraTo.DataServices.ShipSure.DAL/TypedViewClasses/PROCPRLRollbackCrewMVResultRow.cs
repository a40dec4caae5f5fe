namespace EvraTo.DataServices.ShipSure.DAL.TypedViewClasses
{
    public class PROCPRLRollbackCrewMVResultRow
    {
        public string ErrorMessage { get; set; }

        /// <summary>
        /// A returned row is an error; callers show it as its message text.
        /// </summary>
        public static implicit operator string(PROCPRLRollbackCrewMVResultRow row)
        {
            return row?.ErrorMessage;
        }
    }
}
