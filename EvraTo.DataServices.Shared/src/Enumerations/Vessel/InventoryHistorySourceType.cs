using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// Lists the sources an inventory history entry can come from, each with a caption and a coded
    /// key value. The enum numbers run 0 to 7 with no gaps, but the key values do not follow them,
    /// so converting between the two has to go through the attribute.
    /// </summary>
    public enum InventoryHistorySourceType
    {
        [EnumValueData(Name = "Opening Entry", KeyValue = "SYST00000030")]
        OpeningEntry = 0,
        [EnumValueData(Name = "Report Work Done", KeyValue = "SYST00000031")]
        ReportWorkDone = 1,
        [EnumValueData(Name = "Defect - Report Work Done", KeyValue = "SYST00000032")]
        DefectReportWorkDone = 2,
        [EnumValueData(Name = "Goods Received", KeyValue = "SYST00000033")]
        GoodsReceived = 3,
        [EnumValueData(Name = "Inventory Update", KeyValue = "SYST00000034")]
        InventoryUpdate = 4,
        /// <summary>
        /// EnvironmentODS uses its member name unchanged as its caption, unlike the spaced captions
        /// of the other members.
        /// </summary>
        [EnumValueData(Name = "EnvironmentODS", KeyValue = "SYST00000196")]
        EnvironmentODS = 5,
        [EnumValueData(Name = "Landing Form", KeyValue = "SYST00000219")]
        LandingForm = 6,
        [EnumValueData(Name = "Reject Report Work Done", KeyValue = "SYST00000269")]
        RejectReportWorkDone = 7,
    }
}
