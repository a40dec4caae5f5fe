/*
 * Risk assessment keys, each tagged with an EnumValueData whose KeyValue is exactly the member
 * name, so a stored key and a renamed member drift apart unless both are edited. Values run 0 to
 * 25 by declaration order; an unset value reads as Average (0), not None (5) or Undefined (25).
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum RiskAssessment
    {
        [EnumValueData(KeyValue = "Average")]
        Average,
        [EnumValueData(KeyValue = "Low")]
        Low,
        [EnumValueData(KeyValue = "Total")]
        Total,
        [EnumValueData(KeyValue = "Medium")]
        Medium,
        [EnumValueData(KeyValue = "MediumOrHigher")]
        MediumOrHigher,
        [EnumValueData(KeyValue = "None")]
        None,
        [EnumValueData(KeyValue = "ReducedRisk")]
        ReducedRisk,
        [EnumValueData(KeyValue = "All")]
        All,
        [EnumValueData(KeyValue = "MediumAndAbove")]
        MediumAndAbove,
        [EnumValueData(KeyValue = "MediumAndAboveNoControl")]
        MediumAndAboveNoControl,
        /// <summary>
        /// MediumOrHigher (4), MediumAndAbove (8), MediumHigh (10) and MediumAndHigh (16) are four
        /// separate members with four separate keys; nothing here treats them as equal.
        /// </summary>
        [EnumValueData(KeyValue = "MediumHigh")]
        MediumHigh,
        [EnumValueData(KeyValue = "UpdatedInLast30Days")]
        UpdatedInLast30Days,
        [EnumValueData(KeyValue = "Void")]
        Void,
        [EnumValueData(KeyValue = "Green")]
        Green,
        [EnumValueData(KeyValue = "Handover")]
        Handover,
        [EnumValueData(KeyValue = "High")]
        High,
        [EnumValueData(KeyValue = "MediumAndHigh")]
        MediumAndHigh,
        [EnumValueData(KeyValue = "N")]
        N,
        [EnumValueData(KeyValue = "NEW")]
        NEW,
        [EnumValueData(KeyValue = "OLD")]
        OLD,
        [EnumValueData(KeyValue = "Outstanding")]
        Outstanding,
        /// <summary>
        /// OverDue (21) and Overdue (22) differ only in the case of the D, and so do their
        /// KeyValues; a lookup that ignores case cannot tell them apart.
        /// </summary>
        [EnumValueData(KeyValue = "OverDue")]
        OverDue,
        [EnumValueData(KeyValue = "Overdue")]
        Overdue,
        [EnumValueData(KeyValue = "Planning")]
        Planning,
        [EnumValueData(KeyValue = "Red")]
        Red,
        [EnumValueData(KeyValue = "Undefined")]
        Undefined,
    }
}
