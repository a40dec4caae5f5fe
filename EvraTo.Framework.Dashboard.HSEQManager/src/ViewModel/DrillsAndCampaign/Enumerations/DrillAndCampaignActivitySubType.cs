/*
 * An internal enum of drill and campaign activity sub-types, each tagged through EnumValueData
 * with a display name and a key code. The numbers run 0 to 4 in declared order, with All last.
 */
using EvraTo.DataServices.Shared.DataAttributes;
namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.DrillsAndCampaign.Enumerations
{
    enum DrillAndCampaignActivitySubType
    {
        [EnumValueData(Name = "Drill", KeyValue = "GLAS00000001")]
        Drill = 0,
        [EnumValueData(Name = "Campaign", KeyValue = "GLAS00000002")]
        Campaign,
        [EnumValueData(Name = "Test", KeyValue = "GLAS00000031")]
        Test,
        [EnumValueData(Name = "Training", KeyValue = "GLAS00000032")]
        Training,
        [EnumValueData(Name = "All", KeyValue = "")]
        All
    }
}
