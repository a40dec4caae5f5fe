using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption
{
    /// <summary>
    /// Name and KeyValue both repeat the member name, so renaming a member should update both
    /// strings to match.
    /// </summary>
    public enum LubeOilConsumptionDashboardEnum
    {
        [EnumValueData(Name = "CurrentMonthRobLtr", KeyValue = "CurrentMonthRobLtr")]
        CurrentMonthRobLtr,

        [EnumValueData(Name = "CurrentMonthRobValue", KeyValue = "CurrentMonthRobValue" )]
        CurrentMonthRobValue,

        [EnumValueData(Name = "CurrentMonthReceivedQtyLtr", KeyValue = "CurrentMonthReceivedQtyLtr")]
        CurrentMonthReceivedQtyLtr,

        [EnumValueData(Name = "CurrentMonthReceivedQtyValue", KeyValue = "CurrentMonthReceivedQtyValue")]
        CurrentMonthReceivedQtyValue,

        [EnumValueData(Name = "CurrentMonthPendingOilConversations", KeyValue = "CurrentMonthPendingOilConversations")]
        CurrentMonthPendingOilConversations,

        [EnumValueData(Name = "LastMonthRobLtr", KeyValue = "LastMonthRobLtr")]
        LastMonthRobLtr,

        [EnumValueData(Name = "LastMonthRobValue", KeyValue = "LastMonthRobValue")]
        LastMonthRobValue,

        [EnumValueData(Name = "LastMonthReceivedQtyLtr", KeyValue = "LastMonthReceivedQtyLtr")]
        LastMonthReceivedQtyLtr,

        [EnumValueData(Name = "LastMonthReceivedQtyValue", KeyValue = "LastMonthReceivedQtyValue")]
        LastMonthReceivedQtyValue,

        [EnumValueData(Name = "MappedComponents", KeyValue = "MappedComponents")]
        MappedComponents
    }
}
