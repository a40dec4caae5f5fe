namespace EvraTo.Framework.Common.ModuleNavigation.DatabaseReplication
{
    /// <summary>
    /// Opens the views of the DatabaseReplication area.
    /// </summary>
    public partial interface IDatabaseReplicationNavigation
    {
    }
}
