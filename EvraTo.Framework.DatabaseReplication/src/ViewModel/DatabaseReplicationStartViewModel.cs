namespace EvraTo.Framework.DatabaseReplication.ViewModel
{
    /// <summary>
    /// DatabaseReplicationStartViewModel
    /// </summary>
    public class DatabaseReplicationStartViewModel
    {
        /// <summary>
        /// DatabaseReplicationStartViewModel
        /// </summary>
        public DatabaseReplicationStartViewModel()
        {
        }
    }
}
