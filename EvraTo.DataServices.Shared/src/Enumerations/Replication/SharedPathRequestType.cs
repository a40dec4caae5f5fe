/*
 * Kinds of shared path requests: DBBackup, Inbox, Export and Request, numbered 0 to 3.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Replication
{
    public enum SharedPathRequestType
    {
        DBBackup,
        Inbox,
        Export,
        Request,
    }
}
