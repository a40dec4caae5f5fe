/*
 * Names three position log tables: voyage events, port stays, sea passages.
 */
namespace EvraTo.DataServices.Shared.Enumerations.VoyageReporting
{
    public enum PosLogTableName
    {
        VoyageEvents,
        PortStayLog,
        SeaPassageActivityTable,
    }
}
