/*
 * Defines the keys for the lube oil consumption dashboard. Each member's EnumValueData attribute
 * sets Name and KeyValue to the member's own identifier, so text lookups by either property return
 * that identifier. The members fall into groups: previous month totals by grade category, then
 * mapped components, then current and last month Rob and received quantity figures, each split
 * into Ltr and Value, and last the previous month totals without the grade category suffix.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption
{
    /// <summary>
    /// No member has an explicit value, so the underlying integers run from 0 in declaration order.
    /// Inserting or reordering a member shifts the numbers of every later member, which matters
    /// wherever the integer rather than the name is kept.
    /// </summary>
    public enum LubeOilConsumptionDashboardEnum
    {
       
        /// <summary>
        /// This is a static value for PreviousMonthTotalGradesInUseByGradeCategory.
        /// </summary>
        [EnumValueData(Name = "PreviousMonthTotalGradesInUseByGradeCategory", KeyValue = "PreviousMonthTotalGradesInUseByGradeCategory")]
        PreviousMonthTotalGradesInUseByGradeCategory,
        
        /// <summary>
        /// This is a static value for PreviousMonthTotalSupplyByGradeCategory.
        /// </summary>
        [EnumValueData(Name = "PreviousMonthTotalSupplyByGradeCategory", KeyValue = "PreviousMonthTotalSupplyByGradeCategory")]
        PreviousMonthTotalSupplyByGradeCategory,

        /// <summary>
        /// This is a static value for PreviousMonthTotalAdjustmentByGradeCategory.
        /// </summary>
        [EnumValueData(Name = "PreviousMonthTotalAdjustmentByGradeCategory", KeyValue = "PreviousMonthTotalAdjustmentByGradeCategory")]
        PreviousMonthTotalAdjustmentByGradeCategory,

        /// <summary>
        /// This is a static value for PreviousMonthTotalConsumptionByGradeCategory.
        /// </summary>
        [EnumValueData(Name = "PreviousMonthTotalConsumptionByGradeCategory", KeyValue = "PreviousMonthTotalConsumptionByGradeCategory")]
        PreviousMonthTotalConsumptionByGradeCategory,


        /// <summary>
        /// This is a static value for MappedComponents.
        /// </summary>
        [EnumValueData(Name = "MappedComponents", KeyValue = "MappedComponents")]
        MappedComponents,
        
          
        /// <summary>
        /// This is a static value for PreviousMonthTotalClosingStockByGradeCategory.
        /// </summary>
        [EnumValueData(Name = "PreviousMonthTotalClosingStockByGradeCategory", KeyValue = "PreviousMonthTotalClosingStockByGradeCategory")]
        PreviousMonthTotalClosingStockByGradeCategory,
        /// <summary>
        /// From here on, members carry no XML summary, but their attribute strings still match
        /// their names exactly.
        /// </summary>
        [EnumValueData(Name = "CurrentMonthRobLtr", KeyValue = "CurrentMonthRobLtr")]
        CurrentMonthRobLtr,

        /// <summary>
        /// KeyValue equals Name here too; the extra space before the closing parenthesis does not
        /// change either string.
        /// </summary>
        [EnumValueData(Name = "CurrentMonthRobValue", KeyValue = "CurrentMonthRobValue" )]
        CurrentMonthRobValue,

        [EnumValueData(Name = "CurrentMonthReceivedQtyLtr", KeyValue = "CurrentMonthReceivedQtyLtr")]
        CurrentMonthReceivedQtyLtr,

        [EnumValueData(Name = "CurrentMonthReceivedQtyValue", KeyValue = "CurrentMonthReceivedQtyValue")]
        CurrentMonthReceivedQtyValue,

        /// <summary>
        /// The current month has this pending count, but the last month group below has no matching
        /// member.
        /// </summary>
        [EnumValueData(Name = "CurrentMonthPendingOilConversations", KeyValue = "CurrentMonthPendingOilConversations")]
        CurrentMonthPendingOilConversations,

        /// <summary>
        /// These four last month members mirror the current month Rob and received quantity
        /// members, with the same Ltr and Value split.
        /// </summary>
        [EnumValueData(Name = "LastMonthRobLtr", KeyValue = "LastMonthRobLtr")]
        LastMonthRobLtr,

        [EnumValueData(Name = "LastMonthRobValue", KeyValue = "LastMonthRobValue")]
        LastMonthRobValue,

        [EnumValueData(Name = "LastMonthReceivedQtyLtr", KeyValue = "LastMonthReceivedQtyLtr")]
        LastMonthReceivedQtyLtr,

        [EnumValueData(Name = "LastMonthReceivedQtyValue", KeyValue = "LastMonthReceivedQtyValue")]
        LastMonthReceivedQtyValue,

        /// <summary>
        /// These four repeat the by-grade-category totals without that suffix, and closing stock
        /// comes first here rather than last.
        /// </summary>
        [EnumValueData(Name = "PreviousMonthTotalClosingStock", KeyValue = "PreviousMonthTotalClosingStock")]
        PreviousMonthTotalClosingStock,

        [EnumValueData(Name = "PreviousMonthTotalSupply", KeyValue = "PreviousMonthTotalSupply")]
        PreviousMonthTotalSupply,

        [EnumValueData(Name = "PreviousMonthTotalAdjustment", KeyValue = "PreviousMonthTotalAdjustment")]
        PreviousMonthTotalAdjustment,

        /// <summary>
        /// This is the final member, the nineteenth, so its underlying value is 18.
        /// </summary>
        [EnumValueData(Name = "PreviousMonthTotalConsumption", KeyValue = "PreviousMonthTotalConsumption")]
        PreviousMonthTotalConsumption,
    }
}
