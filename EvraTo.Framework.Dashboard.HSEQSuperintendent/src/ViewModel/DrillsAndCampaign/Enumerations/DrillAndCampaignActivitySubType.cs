using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.DrillsAndCampaign.Enumerations
{
    /// <summary>
    /// DrillAndCampaignActivitySubType
    /// </summary>
    internal enum DrillAndCampaignActivitySubType
    {
        /// <summary>
        /// The drill
        /// </summary>
        [EnumValueData(Name = "Drill", KeyValue = "GLAS00000001")] 
        Drill = 0,

        /// <summary>
        /// The campaign
        /// </summary>
        [EnumValueData(Name = "Campaign", KeyValue = "GLAS00000002")] 
        Campaign = 1,

        /// <summary>
        /// The test
        /// </summary>
        [EnumValueData(Name = "Test", KeyValue = "GLAS00000031")]
        Test = 2,

        /// <summary>
        /// The training
        /// </summary>
        [EnumValueData(Name = "Training", KeyValue = "GLAS00000032")]
        Training = 3,

        /// <summary>
        /// All
        /// </summary>
        [EnumValueData(Name = "All", KeyValue = "")]
        All = 4

    }
}
