/*
 * Two wage scale kinds, numbered 0 and 1, whose KeyValue strings are not those numbers, so the
 * text and integer forms of a member differ.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum WageScaleType
    {
        [EnumValueData(Name = "Published Wage Scale", KeyValue = "VGRP00000001")]
        PublishedWageScale = 0,

        [EnumValueData(Name = "Budget Assumption", KeyValue = "VGRP00000002")]
        BudgetAssumption = 1
    }
}
