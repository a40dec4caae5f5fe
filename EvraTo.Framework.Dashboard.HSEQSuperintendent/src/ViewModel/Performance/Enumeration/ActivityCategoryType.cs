using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Performance.Enumeration
{
    /// <summary>
    /// ActivityDataIndex
    /// </summary>
    internal enum ActivityCategoryType
    {
        /// <summary>
        /// Off-Hire
        /// </summary>
        [EnumValueData(Name = "Off-Hire", KeyValue = "OffHire")]
        OffHire = 0,

        /// <summary>
        /// Charter UnderPerformance (Speed)
        /// </summary>
        [EnumValueData(Name = "Charter UnderPerformance (Speed)", KeyValue = "CharterUnderPerformanceSpeed")]
        CharterUnderPerformanceSpeed = 1,

        /// <summary>
        /// Charter UnderPerformance (Fuel)
        /// </summary>
        [EnumValueData(Name = "Charter UnderPerformance (Fuel)", KeyValue = "CharterUnderPerformanceFuel")]
        CharterUnderPerformanceFuel = 2,

        /// <summary>
        /// Offhire Others
        /// </summary>
        [EnumValueData(Name = "Off-Hire Others", KeyValue = "OffHireOthers")]
        OffHireOthers = 3
    }
}
