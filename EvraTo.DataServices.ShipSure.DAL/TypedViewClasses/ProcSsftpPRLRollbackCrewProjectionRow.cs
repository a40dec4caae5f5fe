namespace EvraTo.DataServices.ShipSure.DAL.TypedViewClasses
{
    public class ProcSsftpPRLRollbackCrewProjectionRow
    {
        public string ErrorMessage { get; set; }

        /// <summary>
        /// A returned row is an error; callers show it as its message text.
        /// </summary>
        public static implicit operator string(ProcSsftpPRLRollbackCrewProjectionRow row)
        {
            return row?.ErrorMessage;
        }
    }
}
