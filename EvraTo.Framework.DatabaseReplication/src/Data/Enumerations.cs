/*
 * Two enums whose members carry a display name and a key value through EnumValueData attributes.
 * The nested one says where replication runs, and the top-level one picks how a table is synced.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.DatabaseReplication.Data
{
    public static class Enumerations
    {
        public enum ReplicationSiteName
        {
            [EnumValueData(Name = "On Vessel", KeyValue = "V")]
            Vessel = 0,

            [EnumValueData(Name = "On HUB", KeyValue = "C")]
            Hub = 1
        }
    }

    /// <summary>
    /// The stored key and the integer value differ for every member. For example, CommonTable is 2
    /// but has key "1", so converting between the two has to go through the attribute.
    /// </summary>
    public enum TablesyncType
    {
        [EnumValueData(Name = "Send to Specific Vessel with Ves Id", KeyValue = "2")]
        SendToSpecificVessel = 0,

        [EnumValueData(Name = "Send to group vessel", KeyValue = "3")]
        SendToGroupVessel = 1,

        [EnumValueData(Name = "Common table", KeyValue = "1")]
        CommonTable = 2,

        [EnumValueData(Name = "Common Table - Allow From Vessel", KeyValue = "4")]
        CommonTableAllowFromVessel = 3,

        [EnumValueData(Name = "Send to specific vessel with Query", KeyValue = "5")]
        SendToSpecificVesselWithQuery = 4
    }
}
