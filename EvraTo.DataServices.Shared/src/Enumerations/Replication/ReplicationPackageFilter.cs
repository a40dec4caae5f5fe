/*
 * Conditions for picking out replication packages: by file size, by receipt state, by days without
 * an update, or by time since receipt.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Replication
{
    public enum ReplicationPackageFilter
    {
        File_Size_Greater_Than,
        Not_Received_File_with_Size,
        Not_Updated_Since_Days,
        Receivedcomplete,
        Time_Since_1st_Package_Received,
        Time_Since_Last_Package_Received,
    }
}
